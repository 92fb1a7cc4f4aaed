/*
 * Shared helpers and data shapes for the service. They cover IP text checks, the
 * additional-language setting, date patterns, decryption of base64 text with a password-derived
 * key, resource lookups, the culture map from LanguageCultures.xml, error boxes and fetching a
 * configuration file over FTP. resourceManager must be assigned, as OnStart does, before
 * GetNlsString or its callers run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using FileTransferProtocol;
using System.Text.RegularExpressions;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using System.Resources;
using System.Collections.Generic;
using DataManagerPro.BusinessLogic;

namespace Garreria
{
    /// <summary>
    /// This structure is used to give all database related  detail at single call
    /// </summary>
    public struct DatabaseLocationDetails
    {
        /// <summary>
        /// Folder holding common.mdb; a leading double backslash makes TimeSynchronizer treat it as
        /// a network share.
        /// </summary>
        public string DatabaseLocation;
        public string DatabaseLocationUserName;
        public string DatabaseLocationPassword;
    }

    /// <summary>
    /// None is 0 and OffsetSerialNumber is 2. Each later member is one more than the previous, so
    /// OffsetFilterType is 29, and inserting or reordering members shifts every later value.
    /// </summary>
    public enum Column
    {
        None,
        OffsetSerialNumber = 2,
        SizeSerialNumber,
        OffsetShortChannelTag,
        SizeShortChannelTag,
        OffsetChannelTag,
        SizeChannelTag,
        OffsetProcessGroup,
        SizeProcessGroup,
        OffsetBlockSize,
        OffsetEngRangeHigh,
        OffsetEngRangeLow,
        OffsetEngRangeDps,
        OffsetUnits,
        SizeUnits,
        OffsetOffTag,
        SizeOffTag,
        OffsetOnTag,
        SizeOnTag,
        HeaderSize,
        SampleSize,
        OffsetFirstSampleStart,
        OffsetSamplesInFirstBlock,
        OffsetSampleRate,
        OffsetFirstBlockStartTime,
        MaxSamples,
        OffsetDaylightSavingMarker,
        OffsetBlockStatus,
        OffsetFilterType
    }

    /// <summary>
    /// InvalidFile is 0, the enum default, so an unset DeviceType reads as InvalidFile.
    /// </summary>
    public enum DeviceType
    {
        InvalidFile,
        SM2000 = 4,
        SM500 = 5,
        SM3000 = 32
    }

    public static class Utility
    {
        /// <summary>
        /// It validates the ip address.
        /// </summary>
        public static bool ValidateIP(string ipAddress)
        {
            //Regular expressions used to validate ip address.
            const string pattern = @"\b(([01]?\d?\d|2[0-4]\d|25[0-5])\.){3}([01]?\d?\d|2[0-4]\d|25[0-5])\b";
            Match match = Regex.Match(ipAddress, pattern);
            return match.Success;
        }

        public static string[] GetAdditionalLanguages()
        {
            string[] countryCodes = null; ;
            // Returns null when the setting is missing. Otherwise the split is not trimmed, so
            // "fr, de" gives "fr" and " de".
            if (ConfigurationManager.AppSettings["AdditionalLanguages"] != null)
            {
                string languageCodes = ConfigurationManager.AppSettings["AdditionalLanguages"].ToString(CultureInfo.InvariantCulture);
                countryCodes = languageCodes.Split(',');
            }
            return countryCodes;
        }

        internal static DateTimeFormatInfo GetDateFormatInfo(string format)
        {
            DateTimeFormatInfo dateformat = new DateTimeFormatInfo();
            // Any value other than "1", "2" or "3", including null, falls to dd/MM/yy.
            switch (format)
            {
                case "1":
                    dateformat.ShortDatePattern = "MM/dd/yy";
                    break;
                case "2":
                    dateformat.ShortDatePattern = "dd/MMM/yy";
                    break;
                case "3":
                    dateformat.ShortDatePattern = "yyyy-MM-dd";
                    break;
                default:
                    dateformat.ShortDatePattern = "dd/MM/yy";
                    break;
            }
            return dateformat;
        }

        /// <summary>
        /// Closing the CryptoStream flushes the final block and strips padding, so it must come
        /// before ToArray.
        /// </summary>
        private static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream memoryStream = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cryptoStream = new CryptoStream(memoryStream, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(cipherData, 0, cipherData.Length);
            cryptoStream.Close();
            byte[] decryptedData = memoryStream.ToArray();
            return decryptedData;
        }

        internal static string Decrypt(string cipherText)
        {
            try
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                // Key and IV come from one PasswordDeriveBytes stream: the first 32 bytes become
                // the key and the next 16 the IV, so the call order matters.
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(encryptionPassword, new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c });

                byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));

                // Plaintext is decoded as UTF-16. Any failure, such as bad base64 or a padding
                // error, returns an empty string.
                return Encoding.Unicode.GetString(decryptedData);
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }

        internal static String GetNlsString(string name)
        {
            // Looks the name up in the current UI culture and returns null for an unknown name.
            return resourceManager.GetString(name);
        }

        internal static Dictionary<string, string> GetAllCulturesFromLanguages()
        {
            Dictionary<string, string> DictList = new Dictionary<string, string>();
            XmlDocument xmlProcessFile = new XmlDocument();
            try
            {
                string xmlFileName = Application.StartupPath + @"\LanguageCultures.xml";

                XmlReaderSettings xmlReaderSetting = new XmlReaderSettings();
                // Comments are skipped because a comment node has no attributes, and the loops
                // below read Attributes[0] on every node they reach.
                xmlReaderSetting.IgnoreComments = true;

                using (XmlReader xmlFileReader = XmlReader.Create(xmlFileName, xmlReaderSetting))
                {
                    xmlProcessFile.Load(xmlFileReader);
                }

                XmlNode xmlLanguageNode = xmlProcessFile.DocumentElement;

                foreach (XmlNode thisNode in xmlLanguageNode.ChildNodes)
                {
                    // Only root children named GlobalLanguages, in any letter case, are read. Each
                    // grandchild's child nodes give a pair by attribute position: attribute 0 is
                    // the key and attribute 1 the value.
                    if (thisNode != null && string.Compare(thisNode.Name, "GlobalLanguages", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        foreach (XmlNode itemNode in thisNode.ChildNodes)
                        {
                            foreach (XmlNode nationNode in itemNode.ChildNodes)
                            {
                                // For a repeated key, the first value is kept.
                                if (!DictList.ContainsKey(nationNode.Attributes[0].Value))
                                {
                                    DictList.Add(nationNode.Attributes[0].Value, nationNode.Attributes[1].Value);
                                }
                            }
                        }
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                // On error a message box is shown and whatever entries were gathered, possibly
                // none, are returned.
                string errorText = GetNlsString("application_configuration_file_not_found");
                string caption = GetNlsString("file_not_found");
                ErrorMessageBox(errorText + " " + ex.Message, caption);
            }
            catch (System.Exception ex)
            {
                string caption = GetNlsString("error");
                ErrorMessageBox(ex.Message, caption);
            }
            return DictList;
        }

        /// <summary>
        /// The ErrorMessageBox
        /// </summary>
        internal static void ErrorMessageBox(string errorMessage, string caption)
        {
            MessageBox.Show(errorMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// The copy Priderix file Specifies Archive File Path
        /// </summary>
        public static string CopyPRIDERIXFileSpecifiesArchiveFilePath(string filename, FtpClient _ftpClient, string ipAddress)
        {
            string priderixSummaryPath = string.Empty;
            string destinationfolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            destinationfolder += @"\DataManagerPro\";
           
            string errorMessage;
            _ftpClient.Connect(out errorMessage);
            string localFileName = destinationfolder + ipAddress + "_" + filename;
            int retValue = _ftpClient.DownLoadFile("Configuration/" + filename, localFileName);
            //If config file successfully downloaded form SM3000
            if (retValue != 0)
            {
                StreamReader sReader = new StreamReader(localFileName);
                priderixSummaryPath = sReader.ReadToEnd();
                // NUL characters and surrounding whitespace are removed so the content can serve
                // as a path. A return of 0 from the download leaves the result empty.
                priderixSummaryPath = priderixSummaryPath.Replace("\0", string.Empty).Trim();
                sReader.Close();
            }

            return priderixSummaryPath;
        }

        public static System.Resources.ResourceManager resourceManager;
        internal static CultureInfo globalCultureInfo;

        //constant
        const string encryptionPassword = "ENCRYPTION_PASSWORD_PLACEHOLDER";
    }//end of Utility class
}//end of namespace
