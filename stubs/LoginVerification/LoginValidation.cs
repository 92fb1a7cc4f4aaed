// Stand-in for LoginVerification.LoginValidation, the Windows logon check of a domain or local
// account (a Windows host). There are no Windows accounts here: the accounts are the lines
// "<user> <password>" of the file DataManagerPro/accounts.txt in the common application data
// folder (/usr/share/DataManagerPro/accounts.txt under Mono). A user name matches without regard
// to case or to a "domain\" prefix. A match answers "Authenticated User", what the callers compare
// with; anything else answers "Invalid User".
using System;
using System.IO;

namespace LoginVerification
{
    public static class LoginValidation
    {
        public static readonly string AccountsFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataManagerPro", "accounts.txt");

        public static string VerifyDomainLogin(string userName, string password) => Verify(userName, password);

        public static string VerifyLocalUserLogin(string userName, string password) => Verify(userName, password);

        static string Verify(string userName, string password)
        {
            if (File.Exists(AccountsFile))
                foreach (string line in File.ReadAllLines(AccountsFile))
                {
                    string[] account = line.Trim().Split(new[] { ' ' }, 2);
                    if (account.Length == 2 && string.Equals(Bare(account[0]), Bare(userName), StringComparison.OrdinalIgnoreCase) && account[1] == password)
                        return "Authenticated User";
                }
            return "Invalid User";
        }

        static string Bare(string userName) => userName.Substring(userName.IndexOf('\\') + 1);
    }
}
