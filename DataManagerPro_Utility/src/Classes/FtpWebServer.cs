/*
 * Queries a device over HTTP at a fixed status endpoint built from the given host, with no shared
 * state, so each call sends its own request. One method reads the JSON reply and pulls a single
 * number out of its softwareRevisionFull field, while the other only checks whether the endpoint
 * answers with 200. Both turn failures into plain return values instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace DataManagerPro_Utility.Classes
{
    public static class FTPWebServer
    {
        /// <summary>
        /// Reads the minor software version of the PRIDERIX recorder
        /// </summary>
        /// <returns>0 for error | minor version number for OK | HttpStatusCode equivalent for others</returns>
        public static int CheckForPRIDERIXRecorderSoftWareVersion(string ftpServer)
        {
            // An empty host returns 0, the same value as most failures.
            if (string.IsNullOrEmpty(ftpServer))
                return 0;

            StringBuilder strCommand = new StringBuilder();
            strCommand.Append("http://").Append(ftpServer).Append("/dravevio_isapi.dll?cmd=instrument_status");

            var webRequest = (HttpWebRequest)WebRequest.Create(strCommand.ToString());

            try
            {
                // GetResponse throws WebException for error statuses such as 404, so those reach
                // the catch below.
                WebResponse webReponse = webRequest.GetResponse();

                if (((HttpWebResponse)webReponse).StatusCode == HttpStatusCode.OK)
                {
                    using (var responseStream = webReponse.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            var reader = new StreamReader(responseStream, Encoding.UTF8);

                            JavaScriptSerializer serializer = new JavaScriptSerializer();
                            // If softwareRevisionFull is "a/b/3.7.1", splitting on '/' gives
                            // "3.7.1" and splitting on '.' gives "7", so the method returns 7. A
                            // missing key, too few segments or non-numeric text throws and falls
                            // to the last catch, which returns 0.
                            var dictionary = serializer.Deserialize<Dictionary<string, object>>(reader.ReadToEnd());

                            //#Get only x.#.x version 
                            var priderixRecorderSoftwareVersion = dictionary["softwareRevisionFull"].ToString().Split('/')[2].Split('.')[1];

                            return Convert.ToInt32(priderixRecorderSoftwareVersion);
                        }

                        return 0;
                    }

                }

                // Only success statuses other than 200 get here; 204 returns 204.
                return (int)((HttpWebResponse)webReponse).StatusCode;
            }
            catch (WebException ex)
            {
                // With no HTTP reply, such as after a timeout, the method returns 0.
                if (ex.Response == null)
                {
                    return 0;
                }
                else
                {
                    var errorCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                    return errorCode;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns true only when the endpoint answers 200; the body is never read.
        /// </summary>
        public static bool IsPRIDERIXDevice(string ftpServer)
        {
            if (string.IsNullOrEmpty(ftpServer))
                return false;

            StringBuilder strCommand = new StringBuilder();
            strCommand.Append("http://").Append(ftpServer).Append("/dravevio_isapi.dll?cmd=instrument_status");

            var webRequest = (HttpWebRequest)WebRequest.Create(strCommand.ToString());

            try
            {
                using (WebResponse webReponse = webRequest.GetResponse())
                {
                    if (((HttpWebResponse)webReponse).StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }

                    return false;
                }
            }
            catch (WebException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

     }
}
