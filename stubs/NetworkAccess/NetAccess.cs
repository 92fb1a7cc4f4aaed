// Stand-in for NetworkAccess.NetAccess.LogonUser, the Windows logon to a \\server\share (a Windows
// host): there is no Windows logon here. It checks the user name and password against the accounts
// of the sign-in stand-in (stubs/LoginVerification, its accounts file) and answers true only for a
// match; it logs nobody on, so the share path is then read as it is.
using System;
using LoginVerification;

namespace NetworkAccess
{
    public static class NetAccess
    {
        public static bool LogonUser(string domainOrLocation, string userName, string password, ref IntPtr token)
        {
            return LoginValidation.VerifyLocalUserLogin(userName, password) == "Authenticated User";
        }
    }
}
