/*
 * Reads the running assembly's configuration file as XML and inserts or updates one key/value pair
 * under its appSettings element, then saves the file in place. LoadAppConfigDocument and
 * WriteConfigSetting both find the file through GetConfigfilePath, so they always work on the same
 * path.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using LogManager;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional.Classes
{
    internal static class AppConfigHandler
    {
        static XmlDocument LoadAppConfigDocument()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With XmlResolver set to null, external resources referenced by the document are
                // not resolved during Load.
                doc.XmlResolver = null;
                doc.Load(GetConfigfilePath());
                return doc;
            }
            catch (System.IO.FileNotFoundException)
            {
                // A missing file is logged with code ERR-100001, counted as an error, and the log
                // file is closed before null is returned; only FileNotFoundException is caught, so
                // other load errors propagate.
                ApplicationLog.Write("ERR-100001:" + LanguageStringManager.GetNlsString("unable_to_locate_app_config_file") + " ", true);
                ApplicationLog.IncrementErrorCount();
                ApplicationLog.CloseLogFile();
                return null;
            }

        }

        public static void WriteConfigSetting(string key, string value)
        {

            XmlDocument appCfg = LoadAppConfigDocument();
            if (appCfg == null)
            {
                // Without a loadable file the setting is silently not written.
                return;
            }

            // "//appSettings" matches the first appSettings element anywhere in the document.
            XmlNode appSettingsNode = appCfg.SelectSingleNode("//appSettings");
            if (appSettingsNode == null)
            {
                throw new InvalidOperationException(LanguageStringManager.GetNlsString("appsetting_node_not_found"));
            }
            try
            {
                // find the specified key node within appSettings and set its value
                XmlElement addElem = (XmlElement)appSettingsNode.SelectSingleNode(string.Format("add[@key='{0}']", key));
                // An existing add element has only its value replaced, so a key is never
                // duplicated; otherwise a new element is appended.
                if (addElem != null) //the key exists in the file - overwrite it with the new value
                {
                    addElem.SetAttribute("value", value);
                }
                else //insert new value
                {
                    addElem = appCfg.CreateElement("add");
                    addElem.SetAttribute("key", key);
                    addElem.SetAttribute("value", value);
                    appSettingsNode.AppendChild(addElem);
                }
                // Writes back to the same path; an IOException while saving is ignored, so the
                // call returns with no error.
                appCfg.Save(GetConfigfilePath());
            }
            catch (System.IO.IOException)
            {
            }
        }

        public static string GetConfigfilePath()
        {
            // The assembly file path with ".config" appended, e.g. "App.exe" gives
            // "App.exe.config".
            return Assembly.GetExecutingAssembly().Location + ".config";
        }
    }
}
