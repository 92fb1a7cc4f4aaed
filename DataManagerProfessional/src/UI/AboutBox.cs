using System.Reflection;
using System.Windows.Forms;

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// The About box; a saved chart package records the program version from it.
    /// </summary>
    public class AboutBox : Form
    {
        public static string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
    }
}
