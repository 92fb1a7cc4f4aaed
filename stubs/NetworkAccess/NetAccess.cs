// Stand-in for NetworkAccess.NetAccess.LogonUser, the Windows logon to a \\server\share (a Windows
// host): there is no Windows logon here, so it logs nobody on, says so on the console and reports
// success; the share path is then read as it is.
using System;

namespace NetworkAccess
{
    public static class NetAccess
    {
        public static bool LogonUser(string domainOrLocation, string userName, string password, ref IntPtr token)
        {
            Console.WriteLine("NetAccess.LogonUser stand-in: no Windows logon for " + userName + " at " + domainOrLocation);
            return true;
        }
    }
}
