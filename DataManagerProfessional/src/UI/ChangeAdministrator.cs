using System;
using System.Configuration;
using System.Management;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using System.DirectoryServices;
using System.Collections;
using LightGraph;
using LogManager;
using LoginVerification;
using DirectoryEntry = WindowsServices.DirectoryEntry; // the local accounts stand-in (stubs/WindowsServices)

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Dialog Box Class for Changing Administrator
    /// </summary>
    public partial class ChangeAdministrator : Form
    {
        /// <summary>
        /// This holds the administrator read at load time. It is replaced after a successful
        /// change.
        /// </summary>
        string _currentAdministrator;

        /// <summary>
        /// Constructor
        /// </summary>
        public ChangeAdministrator()
        {
            InitializeComponent();
        }
        /// <summary>
        ///  Load Event For the Dialog Box
        /// </summary> 
        private void ChangeAdministrator_Load(object sender, EventArgs e)
        {   
            // 'Read the current administrator from global data and 
            // 'display it in the dialog box
            _currentAdministrator = string.IsNullOrEmpty(GlobalData.assignedAdmin)? ConfigurationManager.AppSettings["AdminUser"] : GlobalData.assignedAdmin;
            textBoxCurrentAdmin.Text = _currentAdministrator;

            // 'Set focus to the password field
            textBoxPassword.Focus();

            // 'Set labels
            SetLabels();
        }
        /// <summary>
        /// Set the Labels displayed on the Dialog Box
        /// </summary>
        private void SetLabels()
        {
            Text = LanguageStringManager.GetNlsString("change_administrator");
            labelCurrentAdministrator.Text = LanguageStringManager.GetNlsString("current_administrator");
            labelPassword.Text = LanguageStringManager.GetNlsString("password");
            labelNewAdministrator.Text = LanguageStringManager.GetNlsString("new_administrator");
            labelConfirmNewAdministrator.Text = LanguageStringManager.GetNlsString("confirm_new_administrator");
            buttonOk.Text = LanguageStringManager.GetNlsString("ok");
            buttonCancel.Text = LanguageStringManager.GetNlsString("cancel");
        }
        /// <summary>
        /// Get Local Groups for the System and Check the Members with local Groups
        /// </summary>
        /// <param name="userName">Name of the User</param>
        static bool IsWindowsUser(string userName)
        {
            // Only groups whose Domain equals the machine name are returned, so only local groups
            // are searched, never domain groups.
            SelectQuery query = new SelectQuery("Win32_Group", @"Domain='" + Environment.MachineName + "'");
            try
            {
                var searcher = new ManagementObjectSearcher(query);
                foreach (ManagementObject group in searcher.Get())
                {
                    var localGroupName = group["Name"].ToString();

                    // Each WMI group is looked up again through the ADSI WinNT provider, because
                    // only that provider exposes the group's member list.
                    DirectoryEntry localMachine = new DirectoryEntry("WinNT://" + Environment.MachineName);
                    DirectoryEntry admGroup = localMachine.Children.Find(localGroupName, "group");
                    // Invoking "members" returns a COM collection, which is walked below by
                    // casting it to IEnumerable.
                    object members = admGroup.Invoke("members", null);

                    foreach (object groupMember in (IEnumerable)members)
                    {
                        DirectoryEntry member = new DirectoryEntry(groupMember);
                        // Only the bare member name is compared, without its domain, so a domain
                        // account and a local account with the same name both match.
                        if (String.Compare(userName, member.Name, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // User has been found in local group. Nothing left to do but exit this method
                            return true;
                        }
                    }
                }
            }
            catch (Exception) { }
            // Any WMI or ADSI exception ends the whole search with false, even if a later group
            // would have matched. The caller then reports the account as not a member.
            return false;
        }

        /// <summary>
        /// Action on ok button click
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {

            Cursor = Cursors.WaitCursor;

            string message;
            string header;

            // 'Perform validation. First. make sure that all three string fields have values
            if (String.IsNullOrEmpty(textBoxCurrentAdmin.Text) || String.IsNullOrEmpty(textBoxPassword.Text))
            {
                message = LanguageStringManager.GetNlsString("please_enter_the_current_user_credentials");
                header = LanguageStringManager.GetNlsString("incomplete_credential");
                MessageBox.Show(message, header, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Cursor = Cursors.Default;
                // Resetting the result keeps the dialog open so the entries can be corrected.
                DialogResult = DialogResult.None;
                return;
            }
            if (String.IsNullOrEmpty(textBoxNewAdmin.Text))
            {
                message = LanguageStringManager.GetNlsString("please_enter_the_new_admin_name");
                header = LanguageStringManager.GetNlsString("incomplete_data");
                MessageBox.Show(message, header, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Cursor = Cursors.Default;
                DialogResult = DialogResult.None;
                return;
            }
            if (String.IsNullOrEmpty(textBoxConfirmNewAdmin.Text))
            {
                message = LanguageStringManager.GetNlsString("please_confirm_the_new_admin_name");
                header = LanguageStringManager.GetNlsString("confirm_new_admin");
                MessageBox.Show(message, header, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Cursor = Cursors.Default;
                DialogResult = DialogResult.None;
                return;
            }

            // 'Validate if the new admin and the confirm new admin both refer to the same login
            if (!(textBoxNewAdmin.Text).Equals(textBoxConfirmNewAdmin.Text))
            {
                message = LanguageStringManager.GetNlsString("new_admin_and_confirm_new_admin_does_not_match");
                header = LanguageStringManager.GetNlsString("user_name_mismatch");
                MessageBox.Show(message, header, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Cursor = Cursors.Default;
                DialogResult = DialogResult.None;
                return;
            }

            var userId = textBoxCurrentAdmin.Text;

            // 'Verify that the supplied admin is same as the current administrator. Since the 
            // 'administrator is stored as lowercase, do ordinal case insensitive comparision
            if (String.Compare(_currentAdministrator, userId, StringComparison.OrdinalIgnoreCase) != 0)
            {
                message = LanguageStringManager.GetNlsString("current_user_is_not_the_admin_user");
                header = LanguageStringManager.GetNlsString("not_an_admin_user");
                MessageBox.Show(message, header, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Cursor = Cursors.Default;
                DialogResult = DialogResult.None;
                return;
            }
            int domainCharacterPosition;
            var currentAdmin = textBoxCurrentAdmin.Text;
            // This strips a "DOMAIN\" prefix. For example, "CORP\jsmith" has its backslash at 4,
            // so the substring starts at 5 with length 11 - 4 - 1 = 6, giving "jsmith".
            var domainLessUser = currentAdmin.IndexOf("\\", StringComparison.Ordinal) == -1
                ? currentAdmin
                : currentAdmin.Substring((currentAdmin.IndexOf("\\", StringComparison.Ordinal) + 1), (currentAdmin.Length - currentAdmin.IndexOf("\\", StringComparison.Ordinal) - 1));
           
            // If the name also contains "@", the Utility result replaces the backslash-stripped
            // value.
            domainCharacterPosition = textBoxCurrentAdmin.Text.IndexOf("@", StringComparison.Ordinal);
            if (domainCharacterPosition != -1)
            {
                domainLessUser = Utility.GetDomainUserId(textBoxCurrentAdmin.Text.Trim());
            }
            
            // 'Verify that the password supplied is correct (so that we are sure that the user really is
            // 'the administrator. This verification is performed through the login object
            string loginStatus =
                LoginValidation.VerifyDomainLogin(domainLessUser, textBoxPassword.Text);

            // Only the exact, case-sensitive status "Authenticated User" is accepted. Every other
            // status string counts as a failed login.
            if (!loginStatus.Equals("Authenticated User"))
            {
                message = LanguageStringManager.GetNlsString("current_admin_cannot_be_validated");
                header = LanguageStringManager.GetNlsString("invalid_credential");
                MessageBox.Show(message, header, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Cursor = Cursors.Default;
                DialogResult = DialogResult.None;
                return;
            }

            // 'Strip the domain from the new administrator, if any,
            // 'and verify that the new administrator is a member of a local group
            domainCharacterPosition = textBoxNewAdmin.Text.IndexOf("\\", StringComparison.Ordinal);
            int dotCharacterPosition = textBoxNewAdmin.Text.IndexOf("@", StringComparison.Ordinal);
            var adUser = textBoxNewAdmin.Text;
            if (domainCharacterPosition != -1 )
            {
                var newAdmin = textBoxNewAdmin.Text;
                adUser = newAdmin.Substring((newAdmin.IndexOf("\\", StringComparison.Ordinal) + 1), (newAdmin.Length - newAdmin.IndexOf("\\", StringComparison.Ordinal) - 1));
            }
            if (dotCharacterPosition != -1)
            {
                adUser = Utility.GetDomainUserId(textBoxNewAdmin.Text.Trim());
            }
            if (!IsWindowsUser(adUser))
            {
                message = LanguageStringManager.GetNlsString("not_a_member_of_local_system");
                header = LanguageStringManager.GetNlsString("invalid_user");
                Utility.ErrorMessageBox(message,header);
                Cursor = Cursors.Default;
                return;
            }
            // 'Write the new administrator to the config file
            var newAdministrator = textBoxNewAdmin.Text.Trim().ToLower();
            // The setting is persisted before the in-memory value changes. Load reads GlobalData
            // first, so later dialogs in this session see the new value even if AppSettings is not
            // reloaded.
            AppConfigHandler.WriteConfigSetting("AdminUser", newAdministrator);
            _currentAdministrator = newAdministrator;

            DialogResult = DialogResult.OK;
            GlobalData.assignedAdmin = newAdministrator;

            message = LanguageStringManager.GetNlsString("application_administrator_changed_successfully");
            header = LanguageStringManager.GetNlsString("administrator_changed");
            Cursor = Cursors.Default;
            WriteToLog(message);
            Utility.ErrorMessageBox(message,header);
        }

        private static void WriteToLog(string message)
        {
           // The log file is closed after every write, so each entry is flushed on its own.
           LogManager.ApplicationLog.Write(message, true);
           LogManager.ApplicationLog.CloseLogFile();
        }
    }
}
