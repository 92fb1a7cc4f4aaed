/*
 * Looks up localized annotation text by resource name through one shared ResourceManager, which
 * callers must assign first.
 */
using System.Text;
using System.Resources;

namespace DataManagerProfessional
{
    public class LanguageStringManagerAnnotataions
    {
        public static ResourceManager ResourceManagerforAnnotations;
        public static string GetNlsString(string name)
        {
            // Returns null when the name has no matching resource entry.
            return ResourceManagerforAnnotations.GetString(name);
        }
    }
}
