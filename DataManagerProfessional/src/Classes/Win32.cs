/*
 * Calls the shell's SHGetFileInfo to get a file's small icon or type description, and caches icons
 * in a WinForms ImageList keyed by file extension. Win32 holds the flag constants and the call,
 * SHFILEINFO is the marshaled result buffer, and UtilityEx's static helpers normalize the path,
 * query the shell and read hIcon or szTypeName. The FTP helpers query a local Dummy file with the
 * remote file's extension in the application folder rather than the remote path itself.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
namespace DataManagerProfessional.Classes
{
    internal class Win32
    {
        /// <summary>
        /// SHGFI_ICON asks for an icon handle in hIcon; OR-ed with SHGFI_SMALLICON (1) it picks the
        /// small size, while SHGFI_LARGEICON is zero and is what applies when no size bit is set.
        /// </summary>
        public const uint SHGFI_ICON = 0x100;
        public const uint SHGFI_LARGEICON = 0x000000000; // 'Large icon
        public const uint SHGFI_SMALLICON = 0x000000001; // 'Small icon


        // shell32.dll (the Windows shell) is absent here: its stand-in, stubs/Shell32, answers.
        public static IntPtr
        SHGetFileInfo(string pszPath, uint dwFileAttributes,
        ref SHFILEINFO psfi,
        uint cbSizeFileInfo,
        uint uFlags) => Shell32.Shell.SHGetFileInfo(pszPath, dwFileAttributes, ref psfi, cbSizeFileInfo, uFlags);

        /// <summary>
        /// The private constructor keeps the class from being created; it is used only through its
        /// static members.
        /// </summary>
        private Win32()
        {
        }
    }
    
    /// <summary>
    /// Sequential layout keeps the field order for marshaling; the two strings are inline
    /// fixed-size character buffers of 260 and 80, and Marshal.SizeOf of this struct supplies the
    /// size argument in each call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    internal class UtilityEx
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UtilityEx"/> class.
        /// </summary>
        private UtilityEx()
        {
        }
        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="imageList">The image list.</param>
        /// <returns></returns>
        public static int GetIcon(string fileName, ImageList imageList)
        {
            // In the path normalization below, the characters \\srv\\dir\f.log become
            // \\srv\dir\f.log: the first backslash is set aside, the doubled ones in the rest
            // collapse, and it is put back in front.
            SHFILEINFO info = new SHFILEINFO();
            // Each doubled backslash after a leading network-share prefix is collapsed into one
            // before the path reaches the shell.
            fileName = fileName.StartsWith("\\\\") ? "\\" + fileName.Substring(1).Replace("\\\\", "\\") : fileName.Replace("\\\\", "\\");

            Icon ico = null;
            // The return value is ignored; success is judged only by whether hIcon was filled.
            Win32.SHGetFileInfo(fileName,
                                              0,
                                            ref info,
                                            (uint)Marshal.SizeOf(info),
                                            Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON);


            // Without a handle no Icon is created, and nothing is added to the list below.
            if (info.hIcon != IntPtr.Zero)
            {
                ico = Icon.FromHandle(info.hIcon);
            }


            // FileInfo.Extension includes the leading dot, e.g. ".csv", and is the cache key also
            // used by GetIconForFtp.
            System.IO.FileInfo fInfo = new System.IO.FileInfo(fileName);
            string fileExtention = fInfo.Extension;

            // An extension already cached returns its existing index without adding another image.
            int iIndex = imageList.Images.IndexOfKey(fileExtention);
            if (iIndex == -1)
            {
                try
                {
                    if (ico != null)
                    {
                        // A new extension has its icon stored under the extension key, and Count -
                        // 1 is then the position of the image just added.
                        imageList.Images.Add(fileExtention, ico);
                    }
                }
                catch (System.InvalidOperationException)
                {
                }
                return imageList.Images.Count - 1;
            }
            return iIndex;
        }

        /// <summary>
        /// Gets the type of the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static string GetFileType(string fileName)
        {
            SHFILEINFO info = new SHFILEINFO();
            // Same path normalization as in GetIcon.
            fileName = fileName.StartsWith("\\\\") ? "\\" + fileName.Substring(1).Replace("\\\\", "\\") : fileName.Replace("\\\\", "\\");

            // SHGFI_TYPENAME asks the shell to fill szTypeName with the file's type description;
            // no icon handle is requested.
            const uint SHGFI_TYPENAME = 0x000000400;
            Win32.SHGetFileInfo(fileName,
                                              0,
                                            ref info,
                                            (uint)Marshal.SizeOf(info),
                                            SHGFI_TYPENAME);
            return info.szTypeName;
        }

        /// <summary>
        /// Gets the type of the FTP file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static string GetFtpFileType(string fileName)
        {
            // The extension is the text after the last dot; for "data.csv" it is "csv", and a name
            // with no dot gives LastIndexOf -1, so the whole name is used.
            string fileExtention = fileName.Substring(fileName.LastIndexOf('.') + 1);
            SHFILEINFO info = new SHFILEINFO();
            // The remote file is described through a Dummy file with the same extension in the
            // application's startup folder.
            fileName = Application.StartupPath + @"\Dummy." + fileExtention;
            if (!System.IO.File.Exists(fileName))
            {
                // With no Dummy file for the extension, a fallback such as "csv File" is built
                // without calling the shell.
                return fileExtention + @" File";
            }
            const uint SHGFI_TYPENAME = 0x000000400;
            Win32.SHGetFileInfo(fileName,
                                              0,
                                            ref info,
                                            (uint)Marshal.SizeOf(info),
                                            SHGFI_TYPENAME);
            return info.szTypeName;
        }

       

        /// <summary>
        /// Gets the icon for FTP file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="imageList">The image list.</param>
        /// <returns></returns>
        public static int GetIconForFtp(string fileName, ImageList imageList)
        {
            string fileExtention;
            SHFILEINFO info = new SHFILEINFO();
            fileExtention = fileName.Substring(fileName.LastIndexOf('.') + 1);
            fileName = Application.StartupPath + @"\Dummy." + fileExtention;
            if (!System.IO.File.Exists(fileName))
            {
                // Index 0 is returned when no Dummy file exists or no icon handle comes back.
                return 0;
            }
            Win32.SHGetFileInfo(fileName, 0, ref info, (uint)Marshal.SizeOf(info), Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON);
            if (info.hIcon == IntPtr.Zero)
            {
                return 0;
            }
            Icon icon1 = Icon.FromHandle(info.hIcon);
            System.IO.FileInfo fileinfo = new System.IO.FileInfo(fileName);
            // The extension is taken again from the Dummy path so that it carries the dot and
            // matches the keys GetIcon uses.
            fileExtention = fileinfo.Extension;
            int index = imageList.Images.IndexOfKey(fileExtention);
            if (index == -1)
            {
                imageList.Images.Add(fileExtention, icon1);
                return imageList.Images.Count - 1;
            }
            return index;
        }
    }
}
