// Stand-in for LoginVerification.LoginValidation, the Windows domain and local account logon that
// checks a user name and password (a Windows host): there is no Windows account database here, so
// no user can be verified and both checks answer that the user is not authenticated.
namespace LoginVerification
{
    public static class LoginValidation
    {
        public static string VerifyDomainLogin(string userName, string password)
        {
            return "Not Authenticated";
        }

        public static string VerifyLocalUserLogin(string userName, string password)
        {
            return "Not Authenticated";
        }
    }
}
