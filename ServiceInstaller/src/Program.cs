using System;
using System.Windows.Forms;

namespace ServiceInstaller
{
    internal static class Program
    {
        /// <summary>
        /// Installs ("i") or uninstalls ("u") the GarreriaPro service, as the setup runs it.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new ServiceIntallerUI(args.Length > 0 ? args[0] : null));
        }
    }
}
