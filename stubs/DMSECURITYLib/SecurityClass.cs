// Stand-in for DMSECURITYLib, the Windows COM library that checks the digital signature of a
// recorder's CSV channel file (file.D01 is signed by its companion file.S01). It reads no
// signature: CheckSignature answers 1, "signature missing", when the companion is absent, and 0,
// "verified", when it is there. (The library's other answers: 2 signature modified, 3 software
// mismatch, 4 version mismatch.)
using System.IO;

namespace DMSECURITYLib
{
    public interface Security
    {
        short CheckSignature(string fileName);
    }

    public class SecurityClass : Security
    {
        public short CheckSignature(string fileName)
        {
            string extension = Path.GetExtension(fileName);
            if (extension.Length < 2)
                return 1;
            // .D01 -> .S01, .d01 -> .s01
            string signature = Path.ChangeExtension(fileName, (char.IsLower(extension[1]) ? "s" : "S") + extension.Substring(2));
            return (short)(File.Exists(signature) ? 0 : 1);
        }
    }
}
