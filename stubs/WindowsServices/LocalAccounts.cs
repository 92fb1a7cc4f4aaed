// Stand-in for the Windows local accounts as ChangeAdministrator looks a user up: WMI's Win32_Group
// query (SelectQuery, answered by ManagementObjectSearcher in Management.cs) and the ADSI WinNT
// provider (DirectoryEntry). There are no Windows accounts here: the one local group, "Users",
// holds the accounts of the sign-in stand-in's file (stubs/LoginVerification: the lines
// "<user> <password>" of DataManagerPro/accounts.txt in the common application data folder).
using System;
using System.IO;
using System.Linq;

namespace WindowsServices
{
    internal class SelectQuery
    {
        internal readonly string ClassName;

        public SelectQuery(string className, string condition)
        {
            ClassName = className;
        }
    }

    internal class DirectoryEntry
    {
        static readonly string AccountsFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataManagerPro", "accounts.txt");

        public DirectoryEntry(string path)
        {
            Name = path;
        }

        /// <summary>A member of a group, as Invoke("members") hands it out: its user name.</summary>
        public DirectoryEntry(object member)
        {
            Name = (string)member;
        }

        public string Name { get; }

        /// <summary>WinNT://machine's children: Find(name, "group") is the group of that name.</summary>
        public DirectoryEntry Children => this;

        public DirectoryEntry Find(string name, string schemaClassName) => new DirectoryEntry(name);

        /// <summary>"members" of the group: the user names of the accounts file, without "domain\".</summary>
        public object Invoke(string methodName, object[] args) => !File.Exists(AccountsFile)
            ? new string[0]
            : File.ReadAllLines(AccountsFile).Select(line => line.Trim().Split(' ')[0]).Where(user => user.Length > 0)
                .Select(user => user.Substring(user.IndexOf('\\') + 1)).ToArray();
    }
}
