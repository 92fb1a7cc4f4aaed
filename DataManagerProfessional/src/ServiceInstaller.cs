/*
 * Installer component picked up through RunInstaller(true). After a commit, it shows a localized
 * notice and then the executable path built from the assemblypath context parameter.
 */
#region USING_DIRECTIVES

using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;

#endregion

// ReSharper disable once CheckNamespace
namespace DataManagerProfessional
{
    [RunInstaller(true)]
    public class ServiceInstaller : Installer
    {
        public ServiceInstaller()
        {
            Committed += ServiceInstallerCommitted;
        }

        /// <summary>
        /// Runs when the Committed event fires. GetParameter turns a missing assemblypath into an
        /// empty string, and the shown path is then just the file name. Only IOException is caught
        /// here.
        /// </summary>
        public void ServiceInstallerCommitted(object sender, InstallEventArgs e)
        {
            try
            {
                const string commitMessage = "entered_commit";
                var message = LanguageStringManager.GetNlsString(commitMessage);
                MessageBox.Show(message);

                var path = GetParameter("assemblypath");

                var pathVariable = Path.Combine(path, "DataManagerProfessional.exe");
                MessageBox.Show(pathVariable);
            }
            catch (IOException exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private string GetParameter(string parameterKey)
        {
            return Context.Parameters[parameterKey] == null ? string.Empty : Context.Parameters[parameterKey].Trim();
        }

        public override void Install(IDictionary savedState)
        {
            base.Install(savedState);
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }
    }
}
