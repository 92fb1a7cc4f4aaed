/*
 * Shows error text in a modal box with only an OK button and the error icon.
 */
using System.Windows.Forms;

namespace DataManagerPro.DataAccess.Utility
{
    public static class UserMessages
    {
        public static void ErrorMessageBox(string errorMessage)
        {
            // LanguageStringManager.resourceManager must be set first, or the caption lookup
            // throws a null reference.
            ErrorMessageBox(errorMessage, LanguageStringManager.GetNlsString("error"));
        }

        public static void ErrorMessageBox(string errorMessage, string caption)
        {
            MessageBox.Show(errorMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
