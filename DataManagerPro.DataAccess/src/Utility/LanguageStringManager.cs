using System.Resources;

namespace DataManagerPro.DataAccess.Utility
{
    public static class LanguageStringManager
    {
        /// <summary>
        /// Set by the program at start to the DataManagerResources.ResourceDMP resource set.
        /// </summary>
        public static ResourceManager resourceManager;

        public static string GetNlsString(string name)
        {
            return resourceManager.GetString(name);
        }
    }
}
