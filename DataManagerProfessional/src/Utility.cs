/*
 * A set of static helpers for the program's screens: turning mapped-drive paths into network
 * paths, driving the background service through a helper executable, date and size formatting, a
 * byte-level log decoder, string encryption, directory lookups, binary chart files, CSV-to-table
 * parsing, localized log column headings and daylight-saving regions for trace files. Utility
 * holds no state between calls; each method works on its arguments, configuration, the file
 * system, the OS or the user. Most failures become modal error boxes through ErrorMessageBox plus
 * a false, null or empty result, so callers must check results rather than catch exceptions. The
 * trace-list helpers expect each trace row to hold its file list at column 16.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Configuration;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Management;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.BusinessLogic.Classes;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro_Utility;
using DataManagerProfessional.Classes;
using LightGraph;
using ZedGraph;
using FileTransferProtocol;

namespace DataManagerProfessional
{
    /// <summary>
    /// Utility itself declares no fields, so callers can use any method at any time in any order;
    /// only the nested ChartFileBinder carries a static type list.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Win32 call that writes the remote name behind a redirected local device such as "Z:"
        /// into remoteName; length carries the buffer capacity in characters, and the return value
        /// is 0 on success or a Win32 error code otherwise.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int WNetGetConnection([MarshalAs(UnmanagedType.LPTStr)] string localName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName, ref int length);

        /// <summary>
        /// Rewrites a path on a mapped drive letter into the network form, for example
        /// "Z:\data\x.db" with Z mapped to \\server\share becomes \\server\share\data\x.db. Any
        /// path it cannot map comes back unchanged, so the result is always usable as a path.
        /// </summary>
        public static string GetUNCPath(string originalPath)
        {
            // 512-character buffer for the remote name; its capacity is passed by reference as the
            // size that WNetGetConnection may use.
            StringBuilder sb = new StringBuilder(512);
            int size = sb.Capacity;

            // look for the {LETTER}: combination ...
            if (originalPath.Length > 2 && originalPath[1] == ':')
            {
                // don't use char.IsLetter here - as that can be misleading
                // the only valid drive letters are a-z && A-Z.
                char c = originalPath[0];
                // Only a letter followed by ':' is treated as a drive, and the input must be
                // longer than two characters, so a bare "Z:" is returned unchanged.
                if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z')
                {
                    // Only the two-character device name, such as "Z:", is passed; the rest of the
                    // path is added back after the lookup.
                    int error = WNetGetConnection(originalPath.Substring(0, 2), sb, ref size);
                    // A non-zero result, such as for a local disk that is not redirected, falls
                    // through and the original path is returned.
                    if (error == 0)
                    {
                        string root = Path.GetPathRoot(originalPath);
                        if (root != null)
                        {
                            // GetFullPath resolves segments such as ".." before the root is cut
                            // off, so "Z:\a\..\b.db" leaves "b.db" to append to the share name.
                            string path = Path.GetFullPath(originalPath).Substring(root.Length);
                            // TrimEnd drops trailing whitespace from the returned remote name
                            // before Path.Combine inserts the separator.
                            return Path.Combine(sb.ToString().TrimEnd(), path);
                        }
                    }
                }
            }
            // Relative paths, network paths, unmapped drives and strings of two or fewer
            // characters all reach this line.
            return originalPath;
        }

        /// <summary>
        /// Scans every data block of an analog file and returns the smallest non-zero sample rate
        /// stored in the blocks. Example: block rates 1000, 0 and 500 give 500. If BlockCount is 0
        /// or every rate is 0, the result is 0, and callers must treat that as "no rate".
        /// </summary>
        public static int CalculateLowestSampleRateForFile(BinaryAnalogFileParser analogParser, bool isOpenPackage)
        {
            if (isOpenPackage)
            {
                // An opened package skips the scan and returns the fixed value 86400000;
                // analogParser is not dereferenced on this path.
                return 86400000;
            }

            // Stays 0 until the first non-zero rate is seen, which is why 0 is the result when
            // nothing usable is found.
            int minSampleRate = 0;
            // Despite its name, this flag becomes true once the first non-zero rate has seeded
            // minSampleRate.
            bool isFirst = false;
            for (int i = 0; i < analogParser.BlockCount; i++)
            {
                // Each block holds its rate as a 32-bit integer at the same offset, so block i is
                // read at OffsetSampleRate + i * DataBlockSize. BitConverter uses the machine's
                // byte order, and a block that runs past the end of BinaryFileContent throws.
                int sampleRate = BitConverter.ToInt32(analogParser.BinaryFileContent, analogParser.OffsetSampleRate + (i * analogParser.DataBlockSize));
                // in case when some data blocks are saved in the file that are not being used resulting in no sample rate, for such cases
                if (sampleRate != 0)  // we check the sample rate (on 18th March 2013)
                {
                    // The first non-zero rate seeds the minimum so that the 0 start value cannot
                    // win the comparison below.
                    if (!isFirst)
                    {
                        minSampleRate = sampleRate;
                        isFirst = true;
                    }

                    if (sampleRate < minSampleRate)
                    {
                        minSampleRate = sampleRate;
                    }
                }
            }

            return minSampleRate;
        }

        /// <summary>
        /// Starts the background service through the ServiceManagerEx.exe helper next to the
        /// program, passing "start", but only when the service reports Stopped or Paused. Running
        /// or pending states do nothing. Process.Start does not wait, so the service may not be
        /// running yet when this method returns.
        /// </summary>
        public static void StartService(string serviceName)
        {
            try
            {
                ServiceController serviceController = new ServiceController(serviceName);

                // Reading Status throws InvalidOperationException when no service with this name
                // exists; that exception is caught below and shown to the user.
                if (serviceController.Status == ServiceControllerStatus.Stopped ||
                    serviceController.Status == ServiceControllerStatus.Paused)
                {
                    // The helper is looked up in Application.StartupPath; a missing file surfaces
                    // as Win32Exception from Process.Start and is reported through the catch
                    // blocks.
                    string serviceManagerExe = Application.StartupPath + "\\ServiceManagerEx.exe";
                    Process process = Process.Start(serviceManagerExe, "start");
                }
            }
            catch (Win32Exception ex)
            {
                // Every catch shows the exception text under the "ftspro_start_failed" caption and
                // swallows the error, so the caller cannot tell success from failure.
                string caption = LanguageStringManager.GetNlsString("ftspro_start_failed");
                ErrorMessageBox(ex.Message, caption);
            }
            catch (FileNotFoundException fexception)
            {
                string caption = LanguageStringManager.GetNlsString("ftspro_start_failed");
                ErrorMessageBox(fexception.Message, caption);
            }
            catch (InvalidOperationException ioexception)
            {
                string caption = LanguageStringManager.GetNlsString("ftspro_start_failed");
                ErrorMessageBox(ioexception.Message, caption);
            }
            catch (ArgumentException argumentException)
            {
                string caption = LanguageStringManager.GetNlsString("ftspro_start_failed");
                MessageBox.Show(argumentException.Message, caption);
                // This branch shows the message twice: a plain MessageBox first, then the
                // error-styled box.
                ErrorMessageBox(argumentException.Message, caption);
            }
        }

        /// <summary>
        /// Check whether process with a given name exists
        /// </summary>
        /// <param name="processName">name of the process</param>
        /// <returns>true or false</returns>
        public static bool CheckProcessExist(string processName)
        {
            // GetProcessesByName matches the process name without path or ".exe", for example
            // "notepad" rather than "notepad.exe".
            Process[] runningProcesses = Process.GetProcessesByName(processName);

            // True when at least one process with the name exists in the current session list,
            // whatever its state.
            if (runningProcesses.Length >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Asks the ServiceManagerEx.exe helper to switch the service between automatic and manual
        /// start; every other ServiceStartMode value, such as Disabled, launches nothing.
        /// </summary>
        public static void ChangeServiceStartMode(ServiceStartMode serviceStartMode)
        {
            try
            {
                string serviceManagerExe = Application.StartupPath + "\\ServiceManagerEx.exe";
                switch (serviceStartMode)
                {
                    case ServiceStartMode.Automatic:
                        Process.Start(serviceManagerExe, "automatic");
                        break;
                    case ServiceStartMode.Manual:
                        Process.Start(serviceManagerExe, "manual");
                        break;
                    // Modes other than Automatic and Manual fall here and still get the 500 ms
                    // pause below.
                    default:
                        break;
                }
            }
            catch (Win32Exception)
            {
                // A failure to launch the helper shows the localized
                // "failed_to_set_service_startup_mode" text rather than the exception's own
                // message.
                string caption = LanguageStringManager.GetNlsString("failed");
                string message = LanguageStringManager.GetNlsString("failed_to_set_service_startup_mode");
                ErrorMessageBox(message, caption);
            }
            catch (FileNotFoundException fexception)
            {
                string caption = LanguageStringManager.GetNlsString("failed");
                ErrorMessageBox(fexception.Message, caption);
            }
            catch (InvalidOperationException ioexception)
            {
                string caption = LanguageStringManager.GetNlsString("failed");
                ErrorMessageBox(ioexception.Message, caption);
            }
            catch (ArgumentException argumentException)
            {
                string caption = LanguageStringManager.GetNlsString("failed");
                ErrorMessageBox(argumentException.Message, caption);
            }

            // Blocks the calling thread for 500 ms in every case, including errors and unhandled
            // modes. Process.Start does not wait for the helper to exit, so this is a fixed pause
            // and not a completion check.
            System.Threading.Thread.Sleep(500);
        }

        /// <summary>
        /// Kills the process with the given process name
        /// </summary>
        /// <param name="processName">The name of the process to be killed</param>
        internal static void KillProcess(string processName)
        {
            // Kills every process with this name. Exceptions from Kill, for example when a process
            // has already exited or access is denied, are not caught and reach the caller;
            // processes already killed stay killed.
            Process[] runningProcesses = Process.GetProcessesByName(processName);

            // An empty array skips the loop, so an unknown name is a quiet no-op.
            if (runningProcesses.Length > 0)
            {
                for (int pIndex = 0; pIndex < runningProcesses.Length; pIndex++)
                {
                    runningProcesses[pIndex].Kill();
                }
            }
        }

        /// <summary>
        /// Checks for four dot-separated numbers from 0 to 255. The pattern is not anchored, so a
        /// valid run anywhere in the text is enough, and a leading or trailing extra part still
        /// matches. A number like 256 fails because no word boundary lets the match start inside
        /// it.
        /// </summary>
        public static bool ValidateIP(string ipAddress)
        {
            // Each octet alternative accepts 0-199 with optional leading digits ([01]?\d?\d),
            // 200-249 or 250-255; \b keeps a match from starting or ending in the middle of a
            // number.
            Match match = Regex.Match(ipAddress, @"\b(([01]?\d?\d|2[0-4]\d|25[0-5])\.){3}([01]?\d?\d|2[0-4]\d|25[0-5])\b");
            if (match.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //get all languages from application configuration file
        public static string[] GetAdditionalLanguages()
        {
            // Null, not an empty array, is returned when the AdditionalLanguages key is missing,
            // so callers must check for null.
            string[] additionalLanguages = null;
            if (ConfigurationManager.AppSettings["AdditionalLanguages"] != null)
            {
                string allLanguagesList = (string)ConfigurationManager.AppSettings["AdditionalLanguages"];
                // Splits on commas without trimming, so "de, fr" yields "de" and " fr", and an
                // empty setting yields one empty entry.
                additionalLanguages = allLanguagesList.Split(',');
            }
            return additionalLanguages;
        }

        /// <summary>
        /// Maps a stored format code to a short-date pattern: "1" gives MM/dd/yy, "2" dd/MMM/yy,
        /// "3" yyyy-MM-dd, "4" dd/MM/yyyy, and any other value, including null, falls back to
        /// dd/MM/yy. Only ShortDatePattern is set; every other field keeps the defaults of a new
        /// DateTimeFormatInfo.
        /// </summary>
        internal static DateTimeFormatInfo GetDateFormatInfo(string format)
        {
            DateTimeFormatInfo dateTimeInfo = new DateTimeFormatInfo();
            switch (format)
            {
                case "1": dateTimeInfo.ShortDatePattern = "MM/dd/yy"; break;
                case "2": dateTimeInfo.ShortDatePattern = "dd/MMM/yy"; break;
                case "3": dateTimeInfo.ShortDatePattern = "yyyy-MM-dd"; break;
                case "4": dateTimeInfo.ShortDatePattern = "dd/MM/yyyy"; break;
                default: dateTimeInfo.ShortDatePattern = "dd/MM/yy"; break;
            }
            return dateTimeInfo;
        }

        /// <summary>
        /// Builds a display pattern from the user's current short-date pattern plus a time part.
        /// Only OneTenthOfSecond adds tenths (".f"); every other rate uses whole seconds. Example:
        /// with a current pattern of dd.MM.yyyy, Second gives "dd.MM.yyyy HH:mm:ss".
        /// </summary>
        internal static string GetSystemDateFormat(SampleRateType sampleRateType)
        {
            if (DateTimeFormatInfo.CurrentInfo != null)
            {
                string systemDateFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                switch (sampleRateType)
                {
                    case SampleRateType.OneTenthOfSecond:
                        return systemDateFormat + " HH:mm:ss.f";
                    case SampleRateType.Second:
                        return systemDateFormat + " HH:mm:ss";
                    case SampleRateType.Minute:
                        return systemDateFormat + " HH:mm:ss";
                    case SampleRateType.Hour:
                        return systemDateFormat + " HH:mm:ss";
                    case SampleRateType.Day:
                        return systemDateFormat + " HH:mm:ss";
                    default:
                        return systemDateFormat + " HH:mm:ss";
                }
            }
            // Empty string when no current format info is available; callers get no pattern rather
            // than an exception.
            return string.Empty;
        }

        /// <summary>
        /// Formats dateTime with the same pattern that GetSystemDateFormat builds, so text shown in
        /// grids and text produced from a pattern stay identical. ToString runs under the current
        /// culture, so separators and month names follow the user's settings.
        /// </summary>
        internal static string DateTimeToSystemDateFormat(DateTime dateTime, SampleRateType sampleRateType)
        {
            if (DateTimeFormatInfo.CurrentInfo != null)
            {
                string systemDateFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                switch (sampleRateType)
                {
                    case SampleRateType.OneTenthOfSecond:
                        return dateTime.ToString(systemDateFormat + " HH:mm:ss.f");
                    case SampleRateType.Second:
                        return dateTime.ToString(systemDateFormat + " HH:mm:ss");
                    case SampleRateType.Minute:
                        return dateTime.ToString(systemDateFormat + " HH:mm:ss");
                    case SampleRateType.Hour:
                        return dateTime.ToString(systemDateFormat + " HH:mm:ss");
                    case SampleRateType.Day:
                        return dateTime.ToString(systemDateFormat + " HH:mm:ss");
                    default:
                        return dateTime.ToString(systemDateFormat + " HH:mm:ss");
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Decodes a file by skipping its first four bytes and bit-reversing each remaining byte
        /// with Transform, then writing the result to outFile. A file of four bytes or fewer gives
        /// an empty output file. Only IOException yields false; other failures, such as
        /// UnauthorizedAccessException, reach the caller.
        /// </summary>
        internal static bool DecryptFile(string inFile, string outFile)
        {
            try
            {
                byte[] inputfile = File.ReadAllBytes(inFile);
                // Math.Max keeps the length at 0 for inputs shorter than four bytes, where Length
                // - 4 would otherwise be negative and throw.
                byte[] outbytes = new byte[Math.Max(inputfile.Length - 4, 0)];
                for (int i = 4; i < inputfile.Length; i++)
                {
                    // Input byte i lands at output position i - 4, so the four-byte prefix never
                    // reaches the output.
                    outbytes[i - 4] = Transform(inputfile[i]);
                }
                File.WriteAllBytes(outFile, outbytes);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
        /// <summary>
        /// Reverses the bit order of one byte: each step moves the top bit of ua into bit 7 of ud,
        /// and the later right shifts carry it down. Example: 0x01 becomes 0x80, and 0xC0
        /// (11000000) becomes 0x03 (00000011). Because the mapping is its own inverse, applying it
        /// twice returns the original byte.
        /// </summary>
        private static byte Transform(byte uc)
        {
            /* temporary variable     */
            byte ua = uc;
            /* return variable        */
            byte ud = 0;
            /* features:
             * swapping the bits      */
            for (int i = 0; i < 8; i++)
            {
                /* all bits of the
                 * return variable
                 * are shifted one position
                 * to the right           */
                ud >>= 1;
                // eighth bit of temp. variable ua set?
                if ((ua & 0x80) != 0)
                {
                    /* bit 1 (of initial 8)
                     * set into the return variable  */
                    ud += 0x80;
                }

                /* all bits of the temp. variable
                 * are shifted one bit to the left */
                ua <<= 1;
            }

            /* return value           */
            return ud;

        }
        /// <summary>
        /// Encrypts clearData with Rijndael under the given key and IV, using the algorithm's
        /// default mode and padding. The key must be a valid Rijndael key length such as 32 bytes,
        /// and the IV must match the block size of 16 bytes, or setting them throws.
        /// </summary>
        private static byte[] Encrypt(byte[] clearData, byte[] key, byte[] iv)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = key;
            alg.IV = iv;
            // Data written to the CryptoStream is encrypted into the memory stream as it goes.
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing the CryptoStream writes the final padded block; reading ms before this line
            // would miss the last block.
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;

        }

        /// <summary>
        /// Encrypts a string for storage: UTF-16 bytes of clearText, a 32-byte key and a 16-byte IV
        /// both derived from DecryptEncryptManager.encryptionPassword and a fixed 13-byte salt, and
        /// a Base64 result. Equal inputs always give equal output because password and salt never
        /// vary.
        /// </summary>
        internal static string Encrypt(string clearText)
        {
            byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(DecryptEncryptManager.encryptionPassword,
                                          new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                                      0x00, 0x00, 0x00, 0x00, 0x00});

            // The two GetBytes calls read successive output from the same PasswordDeriveBytes
            // object, so key and IV are taken in this order; swapping the calls changes every
            // result and breaks reading previously encrypted values.
            byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            return Convert.ToBase64String(encryptedData);
        }

        /// <summary>
        /// Turns text of the form first.last@rest into "first last", using the first '.' and the
        /// first '@'. Text with no '.' makes Substring throw an ArgumentOutOfRangeException, which
        /// derives from ArgumentException and gives an empty result; so does an '@' before the
        /// first '.'.
        /// </summary>
        private static string GetFullName(string email)
        {
            string firstname = string.Empty, lastname = string.Empty, fullname;
            try
            {
                int index = email.IndexOf(".", StringComparison.Ordinal);
                firstname = email.Substring(0, index);
                int index2 = email.IndexOf("@", StringComparison.Ordinal);
                // The last name is the text strictly between the first '.' and the first '@', so a
                // second dot before '@' stays inside it.
                lastname = email.Substring(index + 1, index2 - index - 1);
                fullname = firstname + " " + lastname;
                return fullname;
            }
            catch (ArgumentException)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Replaces backslash, '*', '(', ')' and NUL with a backslash and two hex digits so that a
        /// value put into an LDAP filter is matched literally. Example: "a*(b)" becomes
        /// "a\2a\28b\29". Every other character, including spaces, is copied unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    // Backslash is escaped first in the switch, but each character is handled
                    // once, so the escapes added for other characters are never escaped again.
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Finds the account name in the current domain for a person whose e-mail address has the
        /// form first.last@rest. It reads the default naming context from RootDSE, then searches
        /// users whose cn equals "first last" and returns the samaccountname. With no match the
        /// result is empty, and with several matches the last one that has the attribute wins.
        /// </summary>
        internal static string GetDomainUserId(string email)
        {
            string UserId = GetFullName(email);
            string result = string.Empty;

            DirectoryEntry entry = new DirectoryEntry("LDAP://RootDSE");
            // defaultNamingContext names the directory root of the machine's domain; the call
            // fails if the machine cannot reach a domain.
            string domainName = (string)(entry.Properties["defaultNamingContext"][0]);

            var root = new DirectoryEntry("LDAP://" + domainName);
            DirectorySearcher searcher = new DirectorySearcher(root)
            {
                Filter = "(&(objectClass=user) (cn=" + EscapeLdapFilterValue(UserId) + "))",
                PageSize = 5
            };
            // FindAll pages through every result; PageSize only sets how many entries each round
            // trip returns.
            SearchResultCollection result2 = searcher.FindAll();
            for (int counter = 0; counter < result2.Count; counter++)
            {
                SearchResult users = result2[counter];
                if (users.Properties.Contains("samaccountname"))
                {
                    result = users.Properties["samaccountname"][0].ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Writes obj with BinaryFormatter to fileName, replacing any existing file because of
        /// FileMode.Create. Handled failures show an error box and return false, and the file may
        /// then be left partly written. IOException and other unhandled exceptions reach the
        /// caller; the finally block closes the stream in every case.
        /// </summary>
        internal static bool SerializeBinary(string fileName, Object obj)
        {
            FileStream databinFileStream = null;
            BinaryFormatter binaryFormatter = new BinaryFormatter();

            try
            {
                databinFileStream = new FileStream(fileName, FileMode.Create);
                binaryFormatter.Serialize(databinFileStream, obj);
                return true;
            }
            catch (ArgumentNullException)
            {
                // Could not serialize the object.
                string caption = LanguageStringManager.GetNlsString("save_chart_failed");
                string message = LanguageStringManager.GetNlsString("error");
                // The arguments are passed as (text, title), so the "save_chart_failed" text
                // appears as the box body and "error" as its title.
                ErrorMessageBox(caption, message);
                return false;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                // Could not serialize the object.
                string caption = LanguageStringManager.GetNlsString("save_chart_failed");
                string message = LanguageStringManager.GetNlsString("error");
                ErrorMessageBox(caption, message);
                return false;
            }
            catch (OutOfMemoryException)
            {
                // An out-of-memory condition while serializing is reported as "file_too_large".
                string caption = LanguageStringManager.GetNlsString("file_too_large");
                string message = LanguageStringManager.GetNlsString("error");
                ErrorMessageBox(caption, message);
                return false;
            }
            catch (UnauthorizedAccessException exception)
            {
                // For access errors the system's own message becomes the box body.
                string caption = exception.Message;
                string message = LanguageStringManager.GetNlsString("error");
                ErrorMessageBox(caption, message);
                return false;
            }
            finally
            {
                if (databinFileStream != null)
                {
                    databinFileStream.Close();
                }
            }
        }

        /// <summary>
        /// Reads a chart or chart package written by SerializeBinary and returns the object, or
        /// null after any handled failure, which is shown in an error box. Callers must test for
        /// null before casting. ChartFileBinder limits which types the stream may name; a
        /// disallowed type surfaces as SerializationException and is handled like any unreadable
        /// file.
        /// </summary>
        internal static object DeserializeBinary(string fileName)
        {
            FileStream serializationStream = null;
            object package = null;
            try
            {
                // FileMode.Open requires the file to exist; a missing file raises
                // FileNotFoundException, which is an IOException and is caught below.
                serializationStream = new FileStream(fileName, FileMode.Open);
                // The binder is attached before Deserialize so that every type name in the stream
                // passes BindToType first.
                BinaryFormatter deserializer = new BinaryFormatter { Binder = new ChartFileBinder() };
                package = deserializer.Deserialize(serializationStream);
            }
            catch (ArgumentException)
            {
                string caption = LanguageStringManager.GetNlsString("chart_package_open_failed_error");
                string message = LanguageStringManager.GetNlsString("open_chart_package_failed");
                ErrorMessageBox(caption, message);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                string caption = LanguageStringManager.GetNlsString("chart_package_open_failed_error");
                string message = LanguageStringManager.GetNlsString("open_chart_package_failed");
                ErrorMessageBox(caption, message);
            }
            catch (IOException)
            {
                string caption = LanguageStringManager.GetNlsString("chart_package_open_failed_error");
                string message = LanguageStringManager.GetNlsString("open_chart_package_failed");
                ErrorMessageBox(caption, message);
            }
            catch (UnauthorizedAccessException)
            {
                string caption = LanguageStringManager.GetNlsString("chart_package_open_failed_error");
                string message = LanguageStringManager.GetNlsString("open_chart_package_failed");
                ErrorMessageBox(caption, message);
            }
            catch(System.Reflection.TargetInvocationException)
            {
                string caption = LanguageStringManager.GetNlsString("chart_package_open_failed_error");
                string message = LanguageStringManager.GetNlsString("open_chart_package_failed");
                ErrorMessageBox(caption, message);
            }
            finally
            {
                if (serializationStream != null)
                {
                    serializationStream.Close();
                }
            }
            return package;
        }

        /// <summary>
        /// Lets a saved chart or chart package name only the program's and the charting library's
        /// types and the plain types that they hold; any other type stops the read.
        /// </summary>
        internal sealed class ChartFileBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Framework types allowed besides primitives and enums. Exact type equality is used,
            /// so subclasses of these types are not admitted by this list.
            /// </summary>
            private static readonly Type[] PlainTypes = { typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(DBNull), typeof(Version), typeof(ArrayList), typeof(DataTable), typeof(System.Drawing.Color) };

            /// <summary>
            /// Resolves the stream's assembly and type name to a Type and throws
            /// SerializationException carrying the type name when it cannot be resolved or
            /// IsAllowed rejects it, which stops the whole read.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                {
                    throw new System.Runtime.Serialization.SerializationException(typeName);
                }
                return type;
            }

            /// <summary>
            /// Decides recursively whether a type may be created. Arrays, pointers and by-ref types
            /// are judged by their element type, and a closed generic needs its definition and
            /// every argument allowed. Example: List&lt;string&gt; is refused, because the
            /// List&lt;&gt; definition is neither in PlainTypes nor in the assemblies of Utility,
            /// SerializableObjects or LineObj.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.HasElementType)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                {
                    // Array.TrueForAll on an empty argument list returns true, but a closed
                    // generic always has at least one argument, so each argument is checked.
                    return IsAllowed(type.GetGenericTypeDefinition()) && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
                }
                // Anything defined in the assemblies of Utility, SerializableObjects or LineObj is
                // allowed whatever its kind, along with all primitives and enums.
                return type.IsPrimitive || type.IsEnum || Array.IndexOf(PlainTypes, type) >= 0 || type.Assembly == typeof(Utility).Assembly
                    || type.Assembly == typeof(SerializableObjects).Assembly || type.Assembly == typeof(LineObj).Assembly;
            }
        }

        /// <summary>
        /// To convert the .csv chart signature file into chart signature data table
        /// </summary>
        /// <param name="csvLines">lines from .csv chart signature</param>
        /// <returns>datatable containing chart signature information</returns>
        internal static DataTable CsvToChartSignatureTable(ArrayList csvLines , SampleRateType sampleRateType)
        {
            // A null list gives null. An empty list is not guarded and throws at csvLines[0], so
            // callers must pass at least the header row.
            if (csvLines == null)
            {
                return null;
            }

            DataTable dt = new DataTable();

            // Get column names from first row
            string firstRow = csvLines[0].ToString();
            // '*' is tried first; only when the header does not split into at least two parts on
            // '*' is ',' used. Each data row makes the same choice for itself.
            string[] split = firstRow.Split('*');
            if (split.Length <= 1)
            {
                split = firstRow.Split(',');
            }
            // setting converting row1 and row2 column.
            dt.Columns.Add(split[0], typeof(Int32));
            // The header must have at least five parts: column 0 is Int32, columns 2 and 4 are
            // DateTime, and 1 and 3 are text; more columns from index 5 on are text.
            dt.Columns.Add(split[1]);
            dt.Columns.Add(split[2], typeof(DateTime));
            dt.Columns.Add(split[3]);
            dt.Columns.Add(split[4], typeof(DateTime));
            DateTimeFormatInfo formatProvider = new DateTimeFormatInfo();
            // Dates in the file are read as dd/MM/yy whatever the user's culture; the time pattern
            // below adds tenths only for OneTenthOfSecond.
            formatProvider.ShortDatePattern = "dd/MM/yy";
            switch (sampleRateType)
            {
                case SampleRateType.OneTenthOfSecond:
                    formatProvider.ShortTimePattern = "HH:mm:ss.f"; break;
                case SampleRateType.Second:
                    formatProvider.ShortTimePattern = "HH:mm:ss"; break;
                case SampleRateType.Minute:
                    formatProvider.ShortTimePattern = "HH:mm:ss"; break;
                case SampleRateType.Hour:
                    formatProvider.ShortTimePattern = "HH:mm:ss"; break;
                default:
                    formatProvider.ShortTimePattern = "HH:mm:ss"; break;
            }

            for (int i = 5; i < split.Length; i++)
            {
                dt.Columns.Add(split[i]);
            }

            for (int i = 1; i < csvLines.Count; i++)
            {
                DataRow row = dt.NewRow();
                string line = csvLines[i].ToString();
                split = line.Split('*');
                if (split.Length <= 1)
                {
                    split = line.Split(',');
                }
                // int.Parse uses the current culture and throws on non-numeric text, which reaches
                // the caller.
                row[0] = int.Parse(split[0]);
                row[1] = split[1];
                // Both date columns go through CultureSupport with the fixed dd/MM/yy provider, so
                // files read the same on any machine.
                row[2] = CultureSupport.ParseDateTimeIrrespectiveToCulture(split[2], formatProvider);
                row[3] = split[3];
                row[4] = CultureSupport.ParseDateTimeIrrespectiveToCulture(split[4], formatProvider);
                if (dt.Columns.Count > 0)
                {
                    // A row with as many parts as header columns maps part to column one by one.
                    if (split.Length == dt.Columns.Count)
                    {
                        for (int col = 5; col < split.Length; col++)
                        {
                            row[col] = split[col];
                        }
                    }
                    else
                    {
                        string desc = string.Empty;
                        // Otherwise the row is taken to have separators inside its description:
                        // the parts from index 5 up to the last four are joined with ',' into
                        // column 5, and the last four parts fill columns 6 to 9. Example: 12 parts
                        // gives x = 3, so parts 5, 6 and 7 form the description and parts 8 to 11
                        // go to columns 6 to 9. This path needs a header of exactly ten columns.
                        int x = (split.Length - 9);

                        for (int j = 0; j < x; j++)
                        {
                            // Commas go between the joined parts but not after the last one, so
                            // "a", "b" become "a,b" even when the file used '*'.
                            if (j < x - 1)
                                desc = desc + split[5 + j] + ",";
                            else
                                desc += split[5 + j];

                        }

                        row[5] = desc;
                        row[6] = split[split.Length - 4];
                        row[7] = split[split.Length - 3];
                        row[8] = split[split.Length - 2];
                        row[9] = split[split.Length - 1];
                    }

                    dt.Rows.Add(row);
                }

            }

            return dt;
        }

        /// <summary>
        /// To convert the .csv chart signature file into chart signature data table
        /// </summary>
        /// <param name="csvLines">lines from .csv chart signature</param>
        /// <returns></returns>
        internal static DataTable CsvToChartSignatureTableForBackWardCompatibility(ArrayList csvLines, SampleRateType sampleRateType)
        {
            // Same as CsvToChartSignatureTable but splits header and rows on ',' only; a null list
            // returns null and an empty list throws at csvLines[0].
            if (csvLines == null)
            {
                return null;
            }

            DataTable dt = new DataTable();

            // Get column names from first row
            string firstRow = csvLines[0].ToString();
            string[] split = firstRow.Split(',');

            // setting converting row1 and row2 column.
            dt.Columns.Add(split[0], typeof(Int32));
            dt.Columns.Add(split[1]);
            dt.Columns.Add(split[2], typeof(DateTime));
            dt.Columns.Add(split[3]);
            dt.Columns.Add(split[4], typeof(DateTime));
            DateTimeFormatInfo formatProvider = new DateTimeFormatInfo();
            formatProvider.ShortDatePattern = "dd/MM/yy";
            switch (sampleRateType)
            {
                case SampleRateType.OneTenthOfSecond:
                    formatProvider.ShortTimePattern = "HH:mm:ss.f"; break;
                case SampleRateType.Second:
                    formatProvider.ShortTimePattern = "HH:mm:ss"; break;
                case SampleRateType.Minute:
                    formatProvider.ShortTimePattern = "HH:mm:ss"; break;
                case SampleRateType.Hour:
                    formatProvider.ShortTimePattern = "HH:mm:ss"; break;
                default:
                    formatProvider.ShortTimePattern = "HH:mm:ss"; break;
            }

            // Header parts from index 5 on become text columns, as in the '*'-aware version.
            for (int i = 5; i < split.Length; i++)
            {
                dt.Columns.Add(split[i]);
            }

            for (int i = 1; i < csvLines.Count; i++)
            {
                DataRow row = dt.NewRow();
                string line = csvLines[i].ToString();
                split = line.Split(',');
                // Every row must have at least five comma-separated parts, or the indexes below
                // throw.
                row[0] = int.Parse(split[0]);
                row[1] = split[1];
                row[2] = CultureSupport.ParseDateTimeIrrespectiveToCulture(split[2], formatProvider);
                row[3] = split[3];
                row[4] = CultureSupport.ParseDateTimeIrrespectiveToCulture(split[4], formatProvider);
                if (dt.Columns.Count > 0)
                {
                    if (split.Length == dt.Columns.Count)
                    {
                        for (int col = 5; col < split.Length; col++)
                        {
                            row[col] = split[col];
                        }
                    }
                    else
                    {
                        string desc = string.Empty;

                        // A row with more parts than columns is again read as a description
                        // containing commas: parts 5 up to length - 4 rejoin into column 5, and
                        // the last four go to columns 6 to 9.
                        int x = (split.Length - 9);

                        for (int j = 0; j < x; j++)
                        {
                            if (j < x - 1)
                                desc = desc + split[5 + j] + ",";
                            else
                                desc += split[5 + j];

                        }
                        row[5] = desc;
                        row[6] = split[split.Length - 4];
                        row[7] = split[split.Length - 3];
                        row[8] = split[split.Length - 2];
                        row[9] = split[split.Length - 1];
                    }
                    dt.Rows.Add(row);
                }
            }

            return dt;
        }

        /// <summary>
        /// To convert the .csv file to a data table
        /// </summary>
        /// <param name="csvLines">Lines from .csv file</param>
        /// <returns></returns>
        internal static DataTable CsvToDataTable(ArrayList csvLines, SampleRateType sampleRateType)
        {
            // Converts trend CSV lines into a table whose first column is a DateTime and whose
            // other columns are text named from the header row. Null gives null; an empty list
            // throws at csvLines[0].
            if (csvLines == null)
            {
                return null;
            }

            DataTable dt = new DataTable();

            // Get column names from first row
            string firstRow = csvLines[0].ToString();
            // '*' is preferred over ',' by the same rule as the chart signature parser, applied to
            // the header and to each row separately.
            string[] split = firstRow.Split('*');
            if (split.Length <= 1)
            {
                split = firstRow.Split(',');
            }

            // Only the first column is typed; every other value is kept as text, so numeric
            // conversion is left to the consumer.
            dt.Columns.Add(split[0], typeof(DateTime));

            DateTimeFormatInfo formatProvider = new DateTimeFormatInfo();
            // The timestamp is read as dd/MM/yy followed by HH:mm:ss, or HH:mm:ss.f for
            // OneTenthOfSecond.
            formatProvider.ShortDatePattern = "dd/MM/yy";

            switch (sampleRateType)
            {
                case SampleRateType.OneTenthOfSecond:
                    formatProvider.ShortTimePattern = "HH:mm:ss.f";
                    break;
                case SampleRateType.Second:
                    formatProvider.ShortTimePattern = "HH:mm:ss";
                    break;
                case SampleRateType.Minute:
                    formatProvider.ShortTimePattern = "HH:mm:ss";
                    break;
                case SampleRateType.Hour:
                    formatProvider.ShortTimePattern = "HH:mm:ss";
                    break;
                default:
                    formatProvider.ShortTimePattern = "HH:mm:ss";
                    break;
            }

            for (int i = 1; i < split.Length; i++)
            {
                dt.Columns.Add(split[i]);
            }

            for (int i = 1; i < csvLines.Count; i++)
            {
                DataRow row = dt.NewRow();
                string line = csvLines[i].ToString();
                split = line.Split('*');
                if (split.Length <= 1)
                {
                    split = line.Split(',');
                }
                DateTime dateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(split[0], formatProvider);
                row[0] = dateTime;
                // A row with fewer parts than the header leaves the remaining columns DBNull; a
                // row with more parts throws when j passes the last column.
                for (int j = 1; j < split.Length; j++)
                {
                    row[j] = split[j];
                }

                dt.Rows.Add(row);
            }

            return dt;
        }
        /// <summary>
        /// To convert the .csv file to a data table
        /// </summary>
        /// <param name="csvLines">Lines from .csv file</param>
        /// <returns></returns>
        internal static DataTable CsvToDataTableForbackwardCompatibility(ArrayList csvLines, SampleRateType sampleRateType)
        {
            // Comma-only form of CsvToDataTable: the same first DateTime column and text columns,
            // without the '*' check.
            if (csvLines == null)
            {
                return null;
            }

            DataTable dt = new DataTable();

            // Get column names from first row
            string firstRow = csvLines[0].ToString();

            string[] split = firstRow.Split(',');

            // The first header entry names the DateTime column that holds each row's parsed
            // timestamp.
            dt.Columns.Add(split[0], typeof(DateTime));

            DateTimeFormatInfo formatProvider = new DateTimeFormatInfo();
            formatProvider.ShortDatePattern = "dd/MM/yy";

            switch (sampleRateType)
            {
                case SampleRateType.OneTenthOfSecond:
                    formatProvider.ShortTimePattern = "HH:mm:ss.f";
                    break;
                case SampleRateType.Second:
                    formatProvider.ShortTimePattern = "HH:mm:ss";
                    break;
                case SampleRateType.Minute:
                    formatProvider.ShortTimePattern = "HH:mm:ss";
                    break;
                case SampleRateType.Hour:
                    formatProvider.ShortTimePattern = "HH:mm:ss";
                    break;
                default:
                    formatProvider.ShortTimePattern = "HH:mm:ss";
                    break;
            }

            for (int i = 1; i < split.Length; i++)
            {
                dt.Columns.Add(split[i]);
            }

            for (int i = 1; i < csvLines.Count; i++)
            {
                DataRow row = dt.NewRow();
                string line = csvLines[i].ToString();
                // Rows are split on ',' alone, so a '*'-separated file yields one part per line
                // here and only its timestamp is parsed.
                split = line.Split(',');

                DateTime dateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(split[0], formatProvider);
                row[0] = dateTime;
                for (int j = 1; j < split.Length; j++)
                {
                    row[j] = split[j];
                }

                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// Replaces each "%s" in originalText, from left to right, with the next value's
        /// ToString(). Example: "Copied %s of %s" with 3 and 5 gives "Copied 3 of 5". When there
        /// are more "%s" than values, the index error from the ArrayList is caught and the text is
        /// returned with only the first substitutions done.
        /// </summary>
        internal static string InsertVariableText(string originalText, ArrayList substituteValue)
        {
            int index = 0;
            int textIndex = 0;
            try
            {
                while (true)
                {
                    index = originalText.IndexOf("%s", index, StringComparison.Ordinal);

                    if (index < 0)
                    {
                        break;
                    }


                    // The text is rebuilt as prefix + value + rest, so index still points where
                    // the substitution began.
                    string text1 = originalText.Substring(0, index);
                    text1 += substituteValue[textIndex++].ToString();

                    string text2 = originalText.Substring(index + 2, originalText.Length - index - 2);
                    originalText = text1 + text2;
                    // The next search starts one character after the start of the inserted value.
                    index++;
                }
            }
            catch (ArgumentException)
            {

            }

            return originalText;
        }



        #region MessageBox

        /// <summary>
        /// Shows errorMessage in a modal OK box with the error icon and the localized "error"
        /// caption.
        /// </summary>
        internal static void ErrorMessageBox(string errorMessage)
        {
            string caption = LanguageStringManager.GetNlsString("error");
            MessageBox.Show(errorMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);

        }

        /// <summary>
        /// Same box with a caller-chosen caption; the first argument is the body text and the
        /// second the title.
        /// </summary>
        internal static void ErrorMessageBox(string errorMessage, string caption)
        {
            MessageBox.Show(errorMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
        }

        internal static void InformationMessageBox(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
        }

        #endregion MessageBox

        /// <summary>
        /// Formats a date and time with the user's short-date pattern plus " HH:mm:ss", then pads
        /// the first two date parts to two digits. Example: pattern M/d/yyyy, separator "/", day 5
        /// of month 3 gives "3/5/…" and returns "03/05/…". Both parts must parse as integers, so a
        /// pattern starting with a month name, like MMM, makes int.Parse throw.
        /// </summary>
        internal static string FormatDate(DateTime date)
        {
            string dateString = string.Empty;
            string tempMonth, tempDay;
            string dateSplitString = string.Empty;

            if (DateTimeFormatInfo.CurrentInfo != null)
            {
                string shortDateFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                shortDateFormat += " HH:mm:ss";
                // The invariant culture is used for formatting, so the digits come out as ASCII
                // and can be parsed back below.
                dateString = date.ToString(shortDateFormat, CultureInfo.InvariantCulture);
                dateSplitString = DateTimeFormatInfo.CurrentInfo.DateSeparator;
            }


            // Splitting on the current date separator yields the date parts; the time is attached
            // to the last part and passes through untouched.
            char[] charSeparators = dateSplitString.ToCharArray();
            string[] result = dateString.Split(charSeparators);

            //formatting month and day
            int rlength;
            rlength = result[0].Length;
            // A part is padded only when it is a single digit below 10; '&' evaluates both
            // conditions, so int.Parse always runs on the part.
            if ((int.Parse(result[0], CultureInfo.InvariantCulture) < 10) &
                (rlength < 2))
            {
                tempDay = "0" + result[0];
            }
            else
            {
                tempDay = result[0];
            }

            rlength = result[1].Length;
            if ((int.Parse(result[1], CultureInfo.InvariantCulture) < 10) &
                (rlength < 2))
            {
                tempMonth = "0" + result[1];
            }
            else
            {
                tempMonth = result[1];
            }

            result[0] = tempDay;
            result[1] = tempMonth;

            // Joining with the same separator restores the original layout with only the two
            // padded parts changed.
            dateString = string.Join(dateSplitString, result);

            return dateString;
        }

        /// <summary>
        /// Shows a byte count as whole kilobytes rounded up, with group separators. Example: 1536
        /// bytes gives 1.5, rounded up to 2, "2 KB"; 2,000,000 bytes gives 1954 and "1,954 KB".
        /// Sizes below 1024 show "0 KB" only for exactly 0 and "1 KB" otherwise, negative values
        /// included.
        /// </summary>
        internal static string FormatSize(long size)
        {
            string tempSize;
            // A new NumberFormatInfo uses invariant-style symbols, ',' for groups and '.' with two
            // decimals, so the ".00" removal below finds its target on every machine.
            NumberFormatInfo numInfo = new NumberFormatInfo();
            if (size < 1024)
            {
                tempSize = size == 0 ? "0" : "1";
            }
            else
            {
                double s = size / 1024.00;
                s = Math.Ceiling(s);
                tempSize = Convert.ToInt64(s).ToString("n", numInfo);
                tempSize = tempSize.Replace(".00", "");
            }
            return tempSize + " KB";
        }

        /// <summary>
        /// Turns a tree-style location that starts with "Desktop" into a real path. "Desktop" alone
        /// becomes the desktop folder with a trailing backslash; "Desktop\&lt;localized
        /// my_computer&gt;\" is removed from longer paths; other "Desktop\" prefixes become the
        /// desktop folder. Null, empty and every other form return an empty string, not the input.
        /// </summary>
        internal static string GetFullPath(string path)
        {
            string fullPath = string.Empty;
            if (string.IsNullOrEmpty(path))
            {
                return fullPath;
            }

            if (path == "Desktop")
            {
                string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                // Replace acts on every occurrence, but with an exact "Desktop" input there is
                // only one.
                fullPath = path.Replace("Desktop", desktop + "\\");
                return fullPath;
            }

            // Only paths of 20 or more characters are checked for the "My Computer" prefix;
            // shorter ones go straight to the desktop prefix check.
            if (path.Length >= 20)
            {
                string myComputerInLanguage = LanguageStringManager.GetNlsString("my_computer");
                string myComputerInEnglish = "Desktop\\" + myComputerInLanguage + "\\";

                if (path.IndexOf(myComputerInEnglish, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // The match ignores case under the current culture, but Replace is ordinal and
                    // case-sensitive, so a differently cased prefix is found yet not removed.
                    fullPath = path.Replace(myComputerInEnglish, String.Empty);
                }
                else if (path.StartsWith("Desktop\\", StringComparison.Ordinal))
                {
                    string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    fullPath = path.Replace("Desktop\\", desktop + "\\");
                }

            }
            else if (path.StartsWith("Desktop\\", StringComparison.Ordinal))
            {
                string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                fullPath = path.Replace("Desktop\\", desktop + "\\");
            }
            return fullPath;
        }

        /// <summary>
        /// Renames the first four columns of an audit log table to localized headings and, when a
        /// fifth column exists, names it "group". A null table or one with fewer than four columns
        /// is left untouched.
        /// </summary>
        internal static void UpdateNlsForAuditLog(DataTable dataTable)
        {
            if (dataTable != null && dataTable.Columns.Count >= 4)
            {
                dataTable.Columns[0].ColumnName = LanguageStringManager.GetNlsString("date_slash_time");
                dataTable.Columns[1].ColumnName = LanguageStringManager.GetNlsString("event1");
                dataTable.Columns[2].ColumnName = LanguageStringManager.GetNlsString("description");
                dataTable.Columns[3].ColumnName = LanguageStringManager.GetNlsString("operator_id");
            }
            if (dataTable != null && dataTable.Columns.Count > 4)
            {
                dataTable.Columns[4].ColumnName = LanguageStringManager.GetNlsString("group");
            }
        }

        /// <summary>
        /// Renames the first eight columns of an alarm log table, a ninth as "group", and when the
        /// table has exactly 11 columns it drops the last two, leaving nine. Tables with fewer than
        /// eight columns keep their names.
        /// </summary>
        internal static void UpdateNlsForAlarmLog(DataTable dataTable)
        {
            if (dataTable != null && dataTable.Columns.Count >= 8)
            {
                dataTable.Columns[0].ColumnName = LanguageStringManager.GetNlsString("date_slash_time");
                dataTable.Columns[1].ColumnName = LanguageStringManager.GetNlsString("type");
                dataTable.Columns[2].ColumnName = LanguageStringManager.GetNlsString("event_tag");
                dataTable.Columns[3].ColumnName = LanguageStringManager.GetNlsString("source_tag");
                dataTable.Columns[4].ColumnName = LanguageStringManager.GetNlsString("trip_value");
                dataTable.Columns[5].ColumnName = LanguageStringManager.GetNlsString("units");
                dataTable.Columns[6].ColumnName = LanguageStringManager.GetNlsString("state");
                dataTable.Columns[7].ColumnName = LanguageStringManager.GetNlsString("ack");
            }
            if (dataTable != null && dataTable.Columns.Count > 8)
            {
                dataTable.Columns[8].ColumnName = LanguageStringManager.GetNlsString("group");
            }
            if (dataTable != null && dataTable.Columns.Count == 11)
            {
                // The two RemoveAt calls each take the current last column, so columns 10 and then
                // 9 (zero-based) are removed.
                dataTable.Columns.RemoveAt(dataTable.Columns.Count - 1);
                dataTable.Columns.RemoveAt(dataTable.Columns.Count - 1);
            }
        }

        /// <summary>
        /// Renames the fifteen fixed columns of a totalizer log table and a sixteenth as "group".
        /// If there are more than 16 columns, only the last one is removed, so 18 columns would
        /// leave 17.
        /// </summary>
        internal static void UpdateNlsForTotalizerLog(DataTable dataTable)
        {
            if (dataTable != null && dataTable.Columns.Count >= 15)
            {
                dataTable.Columns[0].ColumnName = LanguageStringManager.GetNlsString("date_slash_time");
                dataTable.Columns[1].ColumnName = LanguageStringManager.GetNlsString("totalize_tag");
                dataTable.Columns[2].ColumnName = LanguageStringManager.GetNlsString("source_tag");
                dataTable.Columns[3].ColumnName = LanguageStringManager.GetNlsString("batch_total");
                dataTable.Columns[4].ColumnName = LanguageStringManager.GetNlsString("total_units");
                dataTable.Columns[5].ColumnName = LanguageStringManager.GetNlsString("max_value");
                dataTable.Columns[6].ColumnName = LanguageStringManager.GetNlsString("max_date");
                dataTable.Columns[7].ColumnName = LanguageStringManager.GetNlsString("max_time");
                dataTable.Columns[8].ColumnName = LanguageStringManager.GetNlsString("min_value");
                dataTable.Columns[9].ColumnName = LanguageStringManager.GetNlsString("min_date");
                dataTable.Columns[10].ColumnName = LanguageStringManager.GetNlsString("min_time");
                dataTable.Columns[11].ColumnName = LanguageStringManager.GetNlsString("average");
                dataTable.Columns[12].ColumnName = LanguageStringManager.GetNlsString("units");
                dataTable.Columns[13].ColumnName = LanguageStringManager.GetNlsString("secure_total");
                dataTable.Columns[14].ColumnName = LanguageStringManager.GetNlsString("events");
            }
            if (dataTable != null && dataTable.Columns.Count > 15)
            {
                dataTable.Columns[15].ColumnName = LanguageStringManager.GetNlsString("group");
            }
            if (dataTable != null && dataTable.Columns.Count > 16)
            {
                dataTable.Columns.RemoveAt(dataTable.Columns.Count - 1);
            }
        }

        /// <summary>
        /// Renames the columns of a batch log only when it has exactly 15 columns; any other count
        /// leaves all names as they are.
        /// </summary>
        internal static void UpdateNlsForBatchLog(DataTable dataTable)
        {
            if (dataTable != null && dataTable.Columns.Count == 15)
            {
                dataTable.Columns[0].ColumnName = LanguageStringManager.GetNlsString("date_slash_time");
                dataTable.Columns[1].ColumnName = LanguageStringManager.GetNlsString("event1");
                dataTable.Columns[2].ColumnName = LanguageStringManager.GetNlsString("group");
                dataTable.Columns[3].ColumnName = LanguageStringManager.GetNlsString("field1_title");
                dataTable.Columns[4].ColumnName = LanguageStringManager.GetNlsString("field1");
                dataTable.Columns[5].ColumnName = LanguageStringManager.GetNlsString("field2_title");
                dataTable.Columns[6].ColumnName = LanguageStringManager.GetNlsString("field2");
                dataTable.Columns[7].ColumnName = LanguageStringManager.GetNlsString("field3_title");
                dataTable.Columns[8].ColumnName = LanguageStringManager.GetNlsString("field3");
                dataTable.Columns[9].ColumnName = LanguageStringManager.GetNlsString("batch");
                dataTable.Columns[10].ColumnName = LanguageStringManager.GetNlsString("operator1");
                dataTable.Columns[11].ColumnName = LanguageStringManager.GetNlsString("screen_interval");
                dataTable.Columns[12].ColumnName = LanguageStringManager.GetNlsString("ds");
                dataTable.Columns[13].ColumnName = LanguageStringManager.GetNlsString("date");
                dataTable.Columns[14].ColumnName = LanguageStringManager.GetNlsString("time");
            }
        }

        /// <summary>
        /// Reads LanguageCultures.xml from the program folder and returns a map built from the
        /// elements two levels below each root child named GlobalLanguages (compared without case).
        /// The first attribute of each element is the key and the second the value; the first entry
        /// for a key wins. Errors are shown in a box, and whatever was read before the error is
        /// still returned.
        /// </summary>
        internal static Dictionary<string, string> GetAllCulturesFromLanguages()
        {

            Dictionary<string, string> cultureList = new Dictionary<string, string>();

            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                string filePath = Application.StartupPath + "\\LanguageCultures.xml";

                XmlReaderSettings confXmlReaderSettings = new XmlReaderSettings();
                // Comments are skipped while reading so that they do not appear as child nodes in
                // the loops below.
                confXmlReaderSettings.IgnoreComments = true;

                using (XmlReader xmlReader = XmlReader.Create(filePath, confXmlReaderSettings))
                {
                    xmlDocument.Load(xmlReader);
                }

                XmlNode xmlMainNode = xmlDocument.DocumentElement;

                if(xmlMainNode!=null)
                {
                    foreach (XmlNode xmlNode in xmlMainNode.ChildNodes)
                    {
                        if (xmlNode != null && string.Compare(xmlNode.Name, "GlobalLanguages", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            foreach (XmlNode childNode in xmlNode.ChildNodes)
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    // Attributes is null for non-element nodes such as text, which
                                    // are skipped; an element with fewer than two attributes
                                    // throws and ends up in the general catch.
                                    if (grandChildNode.Attributes != null && !cultureList.ContainsKey(grandChildNode.Attributes[0].Value))
                                    {
                                        cultureList.Add(grandChildNode.Attributes[0].Value, grandChildNode.Attributes[1].Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                string message = LanguageStringManager.GetNlsString("application_configuration_file_not_found");
                string caption = LanguageStringManager.GetNlsString("file_not_found");
                ErrorMessageBox(message + " " + fileNotFoundException.Message, caption);
            }
            catch (Exception ex)
            {
                ErrorMessageBox(ex.Message);
            }
            return cultureList;
        }

        /// <summary>
        /// Returns the file names ordered by each file's RecordEndDate, earliest first. Two files
        /// with the same end date make Add throw; the error is shown and the later file is left
        /// out. An empty or fully failing list returns an empty list.
        /// </summary>
        internal static ArrayList SortChannelFiles(ArrayList fileNameList)
        {
            SortedDictionary<DateTime, string> sortedDictionary = new SortedDictionary<DateTime, string>();
            ArrayList sortedReverseList = new ArrayList();

            foreach (string fileName in fileNameList)
            {
                // The header reader opens the file; the finally below closes it whether or not Add
                // succeeds.
                FileHeaderManager headerManager = new FileHeaderManager(fileName);
                try
                {
                    sortedDictionary.Add(headerManager.RecordEndDate, fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("" + ex.Message);
                }
                finally
                {
                    headerManager.CloseFiles();
                }

            }
            if (sortedDictionary.Count > 0)
            {
                // SortedDictionary keeps its keys in ascending order, so Values comes out in
                // end-date order.
                sortedReverseList = new ArrayList(sortedDictionary.Values);
            }
            return sortedReverseList;
        }

        /// <summary>
        /// Calculate the Start Time and EndTime of DLSaving in VGP files
        /// </summary>
        /// <param name="serializableObject"> serializableObject</param>
        internal static void CalculateDayLightSavingRegions(ref SerializableObjects serializableObject)
        {
            serializableObject.DLSavingStartTimeArray = new ArrayList();
            serializableObject.DLSavingEndTimeArray = new ArrayList();

            bool isFirstStartTime = true;
            for (int channelCounter = 0; channelCounter < serializableObject.dataTableTraceList.Rows.Count; channelCounter++)
            {
                ArrayList channelFileList = (ArrayList)serializableObject.dataTableTraceList.Rows[channelCounter][16];
                // The sorted copy is used only for this scan; the list stored in column 16 keeps
                // its order.
                channelFileList = SortChannelFiles(channelFileList);
                for (int fileCounter = 0; fileCounter < channelFileList.Count; fileCounter++)
                {
                    FileHeaderManager fileHeaderManager = new FileHeaderManager(channelFileList[fileCounter].ToString());
                    if (fileHeaderManager.InstrumentFileSchema == DataManagerPro.BusinessLogic.ENUMS.FileSchema.PRIDERIX200LogFileSchema)
                    {
                        // Files with the PRIDERIX 200 log schema are handed to
                        // PRIDERIXDayLightSaving along with both arrays and the shared run flag,
                        // so that class adds or extends regions itself.
                        Classes.PRIDERIXDayLightSaving.CalculateDayLightSavingRegionsPRIDERIX(ref serializableObject.DLSavingStartTimeArray, ref serializableObject.DLSavingEndTimeArray, channelFileList[fileCounter].ToString(),
                            fileHeaderManager.InstrumentFileSchema, fileHeaderManager.RecordEndDate, ref isFirstStartTime);
                    }
                    else
                    {
                        if (fileHeaderManager.IsDaylightSavingFile)
                        {
                            // An unknown archive type is skipped and leaves isFirstStartTime as it
                            // was, so it neither ends nor extends the current run.
                            if (fileHeaderManager.FileType == ArchivedFileTypes.UnknownArchiveFileType)
                            {
                                fileHeaderManager.CloseFiles();
                                continue;
                            }
                            if (isFirstStartTime)
                            {
                                // RecordStartDate is passed to the DateTime constructor as a tick
                                // count, while RecordEndDate is used as a DateTime.
                                serializableObject.DLSavingStartTimeArray.Add(new DateTime(fileHeaderManager.RecordStartDate));
                                serializableObject.DLSavingEndTimeArray.Add(fileHeaderManager.RecordEndDate);
                                isFirstStartTime = false;
                            }
                            else if (fileHeaderManager.RecordEndDate > (DateTime)serializableObject.DLSavingEndTimeArray[serializableObject.DLSavingEndTimeArray.Count - 1])
                            {
                                serializableObject.DLSavingEndTimeArray.RemoveAt(serializableObject.DLSavingEndTimeArray.Count - 1);
                                serializableObject.DLSavingEndTimeArray.Add(fileHeaderManager.RecordEndDate);
                            }
                        }
                        else
                        {
                            // A non-daylight-saving file ends the current run, so the next
                            // daylight-saving file starts a new pair.
                            isFirstStartTime = true;
                        }
                        fileHeaderManager.CloseFiles();
                    }
                }
                // Runs never span channels: the next trace row always starts a fresh pair.
                isFirstStartTime = true;
            }
        }

        /// <summary>
        /// Returns the primary Y axis range divided by the range of the axis at index yAxiscount;
        /// both branches compute the same value. Example: primary 0 to 100 and the other axis 0 to
        /// 50 give 2. An index out of range throws, and an axis whose Max equals its Min gives
        /// infinity or NaN through double division.
        /// </summary>
        internal static double FindRatioWithPrimaryYAxis(GraphPane pane, int yAxiscount, int selectedChartType)
        {
            if (selectedChartType == (int)ChartType.Linear)
            {
                return ((pane.YAxisList[0]).Scale.Max - (pane.YAxisList[0]).Scale.Min) / ((pane.YAxisList[yAxiscount]).Scale.Max - (pane.YAxisList[yAxiscount]).Scale.Min);
            }

            return ((pane.YAxisList[0]).Scale.Max - (pane.YAxisList[0]).Scale.Min) / ((pane.YAxisList[yAxiscount]).Scale.Max - (pane.YAxisList[yAxiscount]).Scale.Min);
        }


        /// <summary>
        /// File.Exists returns false rather than throwing for null, empty, malformed or
        /// inaccessible paths, so this check never fails on bad input.
        /// </summary>
        public static bool ValidateFileExistInDataBase(string fileName)
        {
            if (File.Exists(fileName))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Change the File path of DMD2 file when Database location is changed
        /// </summary>
        /// <param name="serializableObject"></param>
        /// <returns></returns>
        public static bool ChangeFilePathAsPerNewDBLocation(SerializableObjects serializableObject)
        {
            bool isValid = true;
            for (int channelCounter = 0; channelCounter < serializableObject.dataTableTraceList.Rows.Count; channelCounter++)
            {
                ArrayList channelFileList = (ArrayList)serializableObject.dataTableTraceList.Rows[channelCounter][16];
                for (int fileCounter = 0; fileCounter < channelFileList.Count; fileCounter++)
                {
                    string fileName = channelFileList[fileCounter].ToString();
                    string[] fileArray = fileName.Split('\\');
                    fileName = DatabaseParameters.databaseLocation;
                    // Starting at Length - 4 copies exactly the last four parts, each preceded by
                    // a backslash.
                    for (int counter = fileArray.Length - 4; counter < fileArray.Length; counter++)
                    {
                        fileName = fileName + "\\" + fileArray[counter];
                    }

                    // The existence check runs before the list is updated, so the missing path
                    // itself is never stored.
                    isValid = Utility.ValidateFileExistInDataBase(fileName);
                    if (!isValid)
                    {
                        break;
                    }

                    ((ArrayList)serializableObject.dataTableTraceList.Rows[channelCounter][16])[fileCounter] = fileName;
                    if (fileCounter == channelFileList.Count - 1)
                    {
                        // Column 6 is set to the last file's new path once the final entry of the
                        // row has been rewritten.
                        serializableObject.dataTableTraceList.Rows[channelCounter][6] = fileName;
                    }
                }

                if (!isValid)
                {
                    break;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Check if the current user has administrator rights on this computer
        /// </summary>
        /// <returns>true if the user has the proper access, false otherwise</returns>
        public static bool IsUserAdministrator()
        {
            bool isAdmin;
            try
            {
                //get the current windows user id
                WindowsIdentity user = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(user);
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
                bool isUserGroupAdmin = isUserInAdminGroup();
                // The group check runs even when the role check already gave true; its result is
                // used only when the role check gave false.
                isAdmin = isAdmin ? true : isUserGroupAdmin; 
            }
            catch (UnauthorizedAccessException)
            {
                isAdmin = false;
            }
            catch (Exception)
            {
                isAdmin = false;
            }
            return isAdmin;
        }

        /// <summary>
        /// Checks the current user's membership in the local machine's group named "Administrators"
        /// or "Administratoren". Groups with other names are not found by this check; any
        /// exception, including one from the lookups, gives false.
        /// </summary>
        public static bool isUserInAdminGroup()
        {
            bool isInGroup = false;
            try
            {
                // ContextType.Machine with a null name binds to the local computer's accounts; the
                // using block disposes the context on every exit path.
                using (PrincipalContext context = new PrincipalContext(ContextType.Machine, null))
                {

                    UserPrincipal userPrincipal = UserPrincipal.Current;

                    if (userPrincipal.IsMemberOf(GroupPrincipal.FindByIdentity(context, "Administrators")) || // English
                        userPrincipal.IsMemberOf(GroupPrincipal.FindByIdentity(context, "Administratoren"))) // German
                    {
                        isInGroup = true;
                    }
                    else
                    {
                        isInGroup = false;
                    }
                    return isInGroup;
                }
            }
            catch (UnauthorizedAccessException)
            {
                isInGroup = false;
            }
            catch (Exception)
            {
                isInGroup = false;
            }
            return isInGroup;
        }

        /// <summary>
        /// Connects the FTP client, downloads Configuration/&lt;filename&gt; from the device into
        /// the common application data folder under DataManagerPro, saved as
        /// "&lt;ipAddress&gt;_&lt;filename&gt;", and returns its text. NUL characters are removed
        /// and the text is trimmed. When DownLoadFile returns 0 the file is not read and the result
        /// is empty.
        /// </summary>
        public static string CopyPRIDERIXFileSpecifiesArchiveFilePath(string filename, FtpClient _ftpClient, string ipAddress)
        {
            string specifyArchive = string.Empty;
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            appDataPath += @"\DataManagerPro\";
            string errorMessage;
            _ftpClient.Connect(out errorMessage);
            // Prefixing the IP address keeps copies of the same file from different devices apart
            // in the shared folder.
            string destinationFilePath = appDataPath + ipAddress + "_" + filename;
            int x = _ftpClient.DownLoadFile(@"Configuration/" + filename, destinationFilePath);
            if (x != 0)
            {
                StreamReader file = new StreamReader(destinationFilePath);
                specifyArchive = file.ReadToEnd();
                // NUL padding is removed before trimming, so a value padded with NUL characters
                // comes back as just the text.
                specifyArchive = specifyArchive.Replace("\0", String.Empty).Trim();
                file.Close();
            }
            return specifyArchive;
        }

        /// <summary>
        /// Checking weather file is DayLightSaving file or not
        /// </summary>
        /// <param name="_fileName">filename to be checked</param>
        /// <returns> true if file is day light saving file else false</returns>
        public static bool IsDayLightSaving(string _fileName)
        {
            string file = _fileName.Substring(_fileName.LastIndexOf(@"\", StringComparison.Ordinal) + 1);
            int index = file.IndexOf(@"~DS", StringComparison.Ordinal);
            if (index == -1)
            {
                return false;
            }
            return true;
        }
    }
}
