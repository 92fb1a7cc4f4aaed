// Stand-in for WMI (System.Management) as the service tools use it: the query
// "select * from Win32_Service where name = '<name>'" finds the one service here, GarreriaPro (also
// named "ftspro"), and its ChangeStartMode keeps the mode ("Manual", "Automatic", ...) in
// /tmp/GarreriaPro.startmode, which the object's ["StartMode"] reads back ("Manual", the default of
// a service installer, until one is set).
using System.IO;

namespace WindowsServices
{
    internal class ManagementObjectSearcher
    {
        readonly string name;

        public ManagementObjectSearcher(string query)
        {
            name = query.Substring(query.IndexOf('\'') + 1).TrimEnd('\'');
        }

        public ManagementObject[] Get() => ServiceController.IsGarreria(name) ? new[] { new ManagementObject() } : new ManagementObject[0];
    }

    internal class ManagementObject
    {
        internal const string StartModeFile = "/tmp/GarreriaPro.startmode";

        /// <summary>StartMode is the one property kept.</summary>
        public object this[string property] => property != "StartMode" ? null : File.Exists(StartModeFile) ? File.ReadAllText(StartModeFile) : "Manual";

        /// <summary>ChangeStartMode (the only method called): keeps the mode and answers 0, success.</summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            File.WriteAllText(StartModeFile, (string)args[0]);
            return 0u;
        }
    }
}
