// Stand-in for SHGetFileInfo of shell32.dll (the Windows shell), which the file list of
// FileImportEx asks for a file's type name (SHGFI_TYPENAME) and small icon (SHGFI_ICON). It answers
// as the shell does for a type with no registered name: the extension in capitals and " File"
// ("D01 File"), "File" without extension, "File folder" for a folder; the icon is the system's
// generic one. The answer is written into the caller's SHFILEINFO as the shell lays it out: hIcon,
// iIcon, dwAttributes, szDisplayName[260], szTypeName[80] (ANSI).
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Shell32
{
    public static class Shell
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_TYPENAME = 0x400;
        private const int MAX_PATH = 260;
        private const int TypeNameLength = 80;

        public static IntPtr SHGetFileInfo<T>(string pszPath, uint dwFileAttributes, ref T psfi, uint cbSizeFileInfo, uint uFlags)
            where T : struct
        {
            IntPtr info = Marshal.AllocHGlobal((int)cbSizeFileInfo);
            try
            {
                Marshal.StructureToPtr(psfi, info, false);
                if ((uFlags & SHGFI_ICON) != 0)
                    Marshal.WriteIntPtr(info, 0, SystemIcons.WinLogo.Handle);
                if ((uFlags & SHGFI_TYPENAME) != 0)
                {
                    byte[] typeName = new byte[TypeNameLength];
                    Encoding.Default.GetBytes(TypeName(pszPath)).CopyTo(typeName, 0);
                    Marshal.Copy(typeName, 0, info + IntPtr.Size + 8 + MAX_PATH, TypeNameLength - 1);
                }
                psfi = (T)Marshal.PtrToStructure(info, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(info);
            }
            return (IntPtr)1;
        }

        private static string TypeName(string path)
        {
            if (Directory.Exists(path))
                return "File folder";
            string extension = Path.GetExtension(path);
            return string.IsNullOrEmpty(extension) ? "File" : extension.Substring(1).ToUpperInvariant() + " File";
        }
    }
}
