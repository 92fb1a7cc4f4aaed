using System.IO;
using DataManagerPro.DataAccess.Utility;

namespace Garreria
{
    /// <summary>
    /// Reads what the main program protects: the credentials it stores encrypted (recorder user
    /// and password, share password) and the encrypted CSV logs of the recorders.
    /// </summary>
    internal static class SecurityManager
    {
        /// <summary>
        /// Decrypts text written by the main program's Utility.Encrypt; gives an empty string for
        /// anything else.
        /// </summary>
        internal static string Decrypt(string cipherText)
        {
            return DecryptEncryptManager.Decrypt(cipherText);
        }

        /// <summary>
        /// Writes the plain copy of an encrypted log: the first four bytes are dropped and the bit
        /// order of every other byte is reversed.
        /// </summary>
        internal static bool DecryptFile(string inFile, string outFile)
        {
            try
            {
                byte[] input = File.ReadAllBytes(inFile);
                byte[] output = new byte[input.Length];
                for (int i = 4; i < input.Length; i++)
                {
                    byte reversed = 0;
                    for (int bit = 0; bit < 8; bit++)
                        reversed |= (byte)(((input[i] >> bit) & 1) << (7 - bit));
                    output[i - 4] = reversed;
                }
                File.WriteAllBytes(outFile, output);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
