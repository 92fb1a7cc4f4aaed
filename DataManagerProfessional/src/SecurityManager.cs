/*
 * Checks file signatures through the DMSECURITYLib COM component and caches each result in
 * GlobalData.verifiedSignatures. It also decrypts Base64 text with Rijndael, using a key and IV
 * derived from a password. The public Decrypt converts the text to bytes, derives the key
 * material, calls the private byte-level Decrypt and reads the result as UTF-16.
 */
using DataManagerPro.BusinessLogic.DTO;
using System;
using System.DirectoryServices;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DataManagerProfessional
{
    /// <summary>
    /// This Class contains all security methods used to verify signature and decrypt the given text
    /// </summary>
    public static class SecurityManager
    {
        /// <summary>
        /// This value feeds PasswordDeriveBytes in Decrypt. Changing it changes the derived key and
        /// IV, so text encrypted earlier would no longer decrypt.
        /// </summary>
        private static string encryptionPassword = "ENCRYPTION_PASSWORD_PLACEHOLDER";

        #region SecurityChecks
        
        /// <summary>
        /// Return codes 0 to 4 map to a FileSignatureInfo and are cached, so later calls for that
        /// file name skip the COM check; codes 3 and 4 both give Unknown. Any other code returns
        /// Unknown without caching, and so does a COMException, which is shown to the user. In both
        /// of those cases the file is checked again on the next call.
        /// </summary>
        internal static FileSignatureInfo VerifyDigitalSignature(string fileName)
        {
            if (GlobalData.verifiedSignatures.ContainsKey(fileName))
            {
                return GlobalData.verifiedSignatures[fileName];
            }

            DMSECURITYLib.Security objSecurity;
            short ret;
            try
            {
                objSecurity = new DMSECURITYLib.SecurityClass();
                ret = objSecurity.CheckSignature(fileName);
                switch (ret)
                {
                    case 0:
                        GlobalData.verifiedSignatures.Add(fileName, FileSignatureInfo.SignatureIsCorrect);
                        return FileSignatureInfo.SignatureIsCorrect;
                    case 1:
                        GlobalData.verifiedSignatures.Add(fileName, FileSignatureInfo.SignatureFileMissing);
                        return FileSignatureInfo.SignatureFileMissing;
                    case 2:
                        GlobalData.verifiedSignatures.Add(fileName, FileSignatureInfo.SignatureIsIncorrect);
                        return FileSignatureInfo.SignatureIsIncorrect;
                    case 3:
                        GlobalData.verifiedSignatures.Add(fileName, FileSignatureInfo.Unknown);
                        return FileSignatureInfo.Unknown;
                    case 4:
                        GlobalData.verifiedSignatures.Add(fileName, FileSignatureInfo.Unknown);
                        return FileSignatureInfo.Unknown;
                    default:
                        return FileSignatureInfo.Unknown;
                }
            }
            catch (System.Runtime.InteropServices.COMException cEx)
            {
                Utility.ErrorMessageBox(cEx.Message);
                return FileSignatureInfo.Unknown;
            }
        }

        #endregion

        #region Encryption and Decryption
        /// <summary>
        /// Decrypts the given Text
        /// </summary>
        /// <param name="cipherText">Text to be decrypted</param>
        /// <returns>Decrypted string</returns>
        internal static string Decrypt(string cipherText)
        {
            try
            {
                // Malformed Base64, a wrong key or bad padding all end in the catch. Callers then
                // get an empty string and cannot tell a failure from an empty plain text.
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(SecurityManager.encryptionPassword,
                               new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c });
                // The two GetBytes calls read consecutive output of one derivation: the first 32
                // bytes become a 256-bit key and the next 16 the IV. Swapping them, or calling
                // GetBytes once more beforehand, changes both values.
                byte[] decryptedData = SecurityManager.Decrypt(cipherBytes,
                                   pdb.GetBytes(32), pdb.GetBytes(16));
                // Encoding.Unicode reads the bytes as UTF-16 little-endian.
                return System.Text.Encoding.Unicode.GetString(decryptedData);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses Rijndael's default CBC mode and PKCS7 padding, and writes the plain bytes into the
        /// memory stream as they are decrypted.
        /// </summary>
        private static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms,
                alg.CreateDecryptor(), CryptoStreamMode.Write);

            cs.Write(cipherData, 0, cipherData.Length);
            // Closing the CryptoStream flushes the final block and strips the padding, so reading
            // before this would miss the last block. ToArray still works on the closed
            // MemoryStream.
            cs.Close();
            byte[] decryptedData = ms.ToArray();

            return decryptedData;
        }
        #endregion
    }
}
