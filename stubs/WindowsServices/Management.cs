// Stand-in for WMI (System.Management) as the service tools use it: the query
// "select * from Win32_Service where name = '<name>'" finds the one service here, GarreriaPro (also
// named "ftspro"), and its ChangeStartMode keeps the mode ("Manual", "Automatic", ...) in
// /tmp/GarreriaPro.startmode, which the object's ["StartMode"] reads back ("Manual", the default of
// a service installer, until one is set). A Win32_Group query (SelectQuery, LocalAccounts.cs) finds
// the one local group here, "Users", by its ["Name"].
using System.IO;

namespace WindowsServices
{
    internal class ManagementObjectSearcher
    {
        readonly string name;
        readonly bool groups;

        public ManagementObjectSearcher(string query)
        {
            name = query.Substring(query.IndexOf('\'') + 1).TrimEnd('\'');
        }

        public ManagementObjectSearcher(SelectQuery query)
        {
            groups = query.ClassName == "Win32_Group";
        }

        public ManagementObject[] Get() => groups ? new[] { new ManagementObject { group = "Users" } }
            : ServiceController.IsGarreria(name) ? new[] { new ManagementObject() } : new ManagementObject[0];
    }

    internal class ManagementObject
    {
        internal const string StartModeFile = "/tmp/GarreriaPro.startmode";

        internal string group;

        /// <summary>StartMode is the one property kept of the service; Name of a group.</summary>
        public object this[string property] => group != null ? (property == "Name" ? group : null) : property != "StartMode" ? null : File.Exists(StartModeFile) ? File.ReadAllText(StartModeFile) : "Manual";

        /// <summary>ChangeStartMode (the only method called): keeps the mode and answers 0, success.</summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            File.WriteAllText(StartModeFile, (string)args[0]);
            return 0u;
        }
    }
}
