using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DataManagerPro.DataAccess.Utility
{
    /// <summary>
    /// Reverses DataManagerProfessional.Classes.Utility.Encrypt: Rijndael with the key and IV
    /// derived from encryptionPassword and a zero salt, over UTF-16 text in Base64.
    /// </summary>
    public static class DecryptEncryptManager
    {
        public const string encryptionPassword = "ENCRYPTION_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Returns an empty string for text that is not Base64 or not encrypted with this key.
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            try
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(encryptionPassword, new byte[13]);
                Rijndael alg = Rijndael.Create();
                alg.Key = pdb.GetBytes(32);
                alg.IV = pdb.GetBytes(16);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, alg.CreateDecryptor(), CryptoStreamMode.Write);
                cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
                cryptoStream.Close();
                return Encoding.Unicode.GetString(memoryStream.ToArray());
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
