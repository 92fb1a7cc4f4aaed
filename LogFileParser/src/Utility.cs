/*
 * Helpers shared by the log parsers. CheckFileType chooses a parse route from a file extension,
 * DecryptFile produces the readable temp copy that the Encrypted route reads, and
 * GetDateFormatInfo turns the one-character date style code from a log's first line into the
 * DateTimeFormatInfo the parsers store before parsing rows.
 */
namespace LogFileParser
{
    #region Using

    using System;
    using System.Globalization;
    using System.IO;
    using DataManagerPro.BusinessLogic.DTO;
    using System.Text.RegularExpressions;

    #endregion

    internal static class Utility
    {
        #region Internal Functions

        /// <summary>
        /// Maps codes 1 to 4 to their ShortDatePattern; any other value falls back to dd/MM/yy. The
        /// returned object is new and writable, which is why callers can set ShortTimePattern on it
        /// afterwards.
        /// </summary>
        internal static DateTimeFormatInfo GetDateFormatInfo(string format)
        {
            var formatInfo = new DateTimeFormatInfo();

            switch (format)
            {
                case "1":
                    formatInfo.ShortDatePattern = "MM/dd/yy";
                    break;
                case "2":
                    formatInfo.ShortDatePattern = "dd/MMM/yy";
                    break;
                case "3":
                    formatInfo.ShortDatePattern = "yyyy-MM-dd";
                    break;
                case "4":
                    formatInfo.ShortDatePattern = "dd/MM/yyyy";
                    break;
                default:
                    formatInfo.ShortDatePattern = "dd/MM/yy";
                    break;
            }

            return formatInfo;
        }

        /// <summary>
        /// Skips the first four bytes and writes each remaining byte, bit-reversed by Transform,
        /// four positions earlier. The output array keeps the input's length, so its last four
        /// bytes stay zero. Returns false only for IOException; other errors reach the caller, and
        /// the callers ignore the return value.
        /// </summary>
        internal static bool DecryptFile(string inFile,string outFile)
        {
            try
            {
                var inputFile = File.ReadAllBytes(inFile);
                var outputFile = new byte[inputFile.Length];

                for (var idx = 4; idx < inputFile.Length; idx++)
                    outputFile[idx - 4] = Transform(inputFile[idx]);


                File.WriteAllBytes(outFile, outputFile);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reverses the bit order. Each pass shifts rval right and copies the input's current top
        /// bit into rval's top bit, then shifts the input left, so input bit 7 ends at bit 0. For
        /// example, 0xC0 (11000000) becomes 0x03 (00000011).
        /// </summary>
        private static byte Transform(byte uc)
        {
            byte uctransformed = uc;
            byte rval = 0;


            for (var bIdx = 0; bIdx < 8; bIdx++)
            {
                rval = (byte)(rval >> 1);
                if ((uctransformed & 0x80) != 0)
                    rval += 0x80;
                uctransformed = (byte)(uctransformed << 1);
            }
            return rval;
        }

        /// <summary>
        /// Calling ToString on a null argument throws; the parsers call this inside try blocks, so
        /// they then return null.
        /// </summary>
        internal static LogFileType CheckFileType(object obj)
        {
            if (obj.ToString().IndexOf('.') >= 0)
            {
                string[] fileNameParts = obj.ToString().Split(new char[] { '.' });

                int arrayCount = fileNameParts.Length - 1;
                // Only the text after the last dot is tested, and it must be exactly three
                // characters; a name with no dot, or a path whose last dot is in a folder name, is
                // Unknown.
                if (fileNameParts[arrayCount].Length == 3)
                {                   
                    // Each pattern is three characters long and is tested against a
                    // three-character extension, so a match covers the whole extension, and no two
                    // patterns can match the same text. For example, "AE5" is Encrypted, "A12" is
                    // Unencrypted, "BX1" is PRIDERIXEncrypted and "TXT" is Unknown.
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Xx][Ee][0-9]"))
                    {
                        return LogFileType.Encrypted;
                    }
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Aa][0-9][0-9]"))
                    {
                        return LogFileType.Unencrypted;
                    }
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Ee][0-9][0-9]"))
                    {
                        return LogFileType.Unencrypted;
                    }
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Ee][Ee][0-9]"))
                    {
                        return LogFileType.Encrypted;
                    }
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Aa][Ee][0-9]"))
                    {
                        return LogFileType.Encrypted;
                    }
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Tt][Ee][0-9]"))
                    {
                        return LogFileType.Encrypted;
                    }
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Tt][0-9][0-9]"))
                    {
                        return LogFileType.Unencrypted;
                    }
                    
                    // For PRIDERIX and AWT GPRS
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Ee][Xx][0-9]"))
                    {
                        return LogFileType.PRIDERIXEncrypted;
                    }
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Aa][Xx][0-9]"))
                    {
                        return LogFileType.PRIDERIXEncrypted;
                    }
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Tt][Xx][0-9]"))
                    {
                        return LogFileType.PRIDERIXEncrypted;
                    }
                    if (Regex.IsMatch(fileNameParts[arrayCount], @"[Bb][Xx][0-9]"))
                    {
                        return LogFileType.PRIDERIXEncrypted;
                    }
                    return LogFileType.Unknown;
                }
                return LogFileType.Unknown;
            }
            return LogFileType.Unknown;
        }
        #endregion
    }
}
