using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Net;

namespace FileTransferProtocol
{
    /// <summary>
    /// Holds one request and one response at a time in instance fields, so every call overwrites
    /// whatever the previous call left there.
    /// </summary>
    public class FtpClientUsingWebRequest
    {
        /// <summary>
        /// The request and response of the call in progress; both public methods assign them, and
        /// each sets the request back to null when it finishes.
        /// </summary>
        FtpWebRequest ftpClientRequest = null;
        FtpWebResponse ftpServerResponse = null;
        Stream ftpfileStream = null;
        private string m_strFTPServer;
        private int m_intPort;
        private string m_strUserID;
        private string m_strPassword;
        /// <summary>
        /// Message of the last exception caught by DownLoadFileUsingWebRequest, empty until one
        /// occurs; GetFileList never writes it.
        /// </summary>
        private string m_strError;
        /// <summary>
        /// Set to "/" in the constructor and never changed here, so it names the listing table and
        /// prefixes every FilePath.
        /// </summary>
        private string m_strCurrentWorkingDir;
        private int defaultBufferSize = 2048;

        #region Properties
        public string FTPServer
        {
            set { this.m_strFTPServer = value; }
            get { return this.m_strFTPServer; }
        }
        #endregion

        #region Constructor
        public FtpClientUsingWebRequest(FTPProperties ftpProperties)
        {
            this.m_strError = "";
            this.m_strFTPServer = ftpProperties.FTPServer;
            this.m_intPort = ftpProperties.Port;
            this.m_strUserID = ftpProperties.UserID;
            this.m_strPassword = ftpProperties.Password;
            this.m_strCurrentWorkingDir = "/";
        }
        #endregion

        #region WebRequest Transmission
        public int DownLoadFileUsingWebRequest(string ftpServerFile, string localFile)
        {
            try
            {
                ftpClientRequest = (FtpWebRequest)WebRequest.Create("ftp://" + m_strFTPServer + ":" + m_intPort + "/" + ftpServerFile);
                ftpClientRequest.Credentials = new NetworkCredential(m_strUserID, m_strPassword);
                ftpClientRequest.UseBinary = true;
                // Active mode: the server opens the data connection back to this client. Binary
                // transfer keeps the file bytes unchanged.
                ftpClientRequest.UsePassive = false;
                ftpClientRequest.KeepAlive = true;
                ftpClientRequest.Method = WebRequestMethods.Ftp.DownloadFile;

                try
                {
                    using (ftpServerResponse = (FtpWebResponse)ftpClientRequest.GetResponse())
                    {
                        Stream responseStream = ftpServerResponse.GetResponseStream();
                        // If the response has no stream, no local file is created, yet the method
                        // still returns 1.
                        if (responseStream != null)
                        {
                            using (Stream responseToFile = File.Create(localFile))
                            {
                                responseStream.CopyTo(responseToFile);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This inner catch covers the transfer and the file writing; the outer catch
                    // covers building the request, such as a URI that WebRequest.Create rejects.
                    m_strError = ex.Message;
                    return 0;
                }
                if (ftpServerResponse != null)
                    ftpServerResponse.Close();
                ftpClientRequest = null;

            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// Lists ftppath with ListDirectoryDetails and returns one row per entry, or null if
        /// anything throws. The two PRIDERIX arguments only decide KeepAlive.
        /// </summary>
        public DataTable GetFileList(string ftppath, bool isPRIDERIXSchedule, int priderixSoftwareVersion)
        {
            try
            {
                ftpClientRequest = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + m_strFTPServer + ":" + m_intPort + "/" + ftppath));
                ftpClientRequest.UseBinary = true;
                ftpClientRequest.UsePassive = false;
                // Keep-alive is turned off only for PRIDERIX schedules at software version 2 or lower.
                // All other callers reuse the connection.
                if (isPRIDERIXSchedule && priderixSoftwareVersion <= 2)
                {
                    ftpClientRequest.KeepAlive = false;
                }
                else
                {
                    ftpClientRequest.KeepAlive = true;
                }
                ftpClientRequest.Credentials = new NetworkCredential(m_strUserID, m_strPassword);
                ftpClientRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                string lstDir = "";
                string[] arrFilesList;
                using (ftpServerResponse = (FtpWebResponse)ftpClientRequest.GetResponse())
                {
                    Stream stream = ftpServerResponse.GetResponseStream();
                    if (stream != null)
                    {
                        using (StreamReader responseReader = new StreamReader(stream))
                        {
                            // The whole listing is read into one string before any parsing, so the
                            // response stream is finished with before the table is built.
                            lstDir = responseReader.ReadToEnd();
                        }
                    }
                }
                // Splitting on '\n' alone leaves a '\r' at the end of each CRLF line, which
                // SplitStringForWindows later drops; a trailing newline yields a final empty
                // element.
                arrFilesList = lstDir.Split('\n');
                DataTable dtblFiles = ParseStringArrayForWindows(arrFilesList);
                if (ftpServerResponse != null)
                    ftpServerResponse.Close();
                ftpClientRequest = null;
                return dtblFiles;
            }
            catch (Exception)
            {
                // Any failure, including one thrown while parsing, closes the response and returns
                // null rather than a partial table.
                if (ftpServerResponse != null)
                    ftpServerResponse.Close();
                ftpClientRequest = null;
                return null;
            }
        }

        /// <summary>
        /// GetFileInfoForWindows writes rows by column index 0 to 4, so the order of the five
        /// columns added here must stay the same.
        /// </summary>
        private DataTable ParseStringArrayForWindows(IEnumerable<string> l_arrFiles)
        {
            DataTable dtblFilesList = new DataTable(this.m_strCurrentWorkingDir);
            DataColumn dcol;
            string[] l_strarrFields;
            DataRow newRow;
            dcol = new DataColumn("FileType", typeof(Int32));
            dtblFilesList.Columns.Add(dcol);
            dcol = new DataColumn("FileName", typeof(String));
            dtblFilesList.Columns.Add(dcol);
            dcol = new DataColumn("FilePath", typeof(String));
            dtblFilesList.Columns.Add(dcol);
            dcol = new DataColumn("CreatedDate", typeof(String));
            dtblFilesList.Columns.Add(dcol);
            dcol = new DataColumn("FileSize", typeof(Int32));
            dtblFilesList.Columns.Add(dcol);

            foreach (string l_strInString in l_arrFiles)
            {
                // The first empty line ends parsing. This discards the empty element after the
                // final newline, and any lines after a blank one are ignored too.
                if (l_strInString.Length == 0)
                    break;
                l_strarrFields = SplitStringForWindows(l_strInString);
                if (l_strarrFields.Length != 0 && l_strarrFields.Length != 1)
                {
                    newRow = dtblFilesList.NewRow();
                    // Entries for "." and ".." come back with result 0 and are not added.
                    if (GetFileInfoForWindows(l_strarrFields, ref newRow) == 1)
                    {
                        if (newRow != null)
                            dtblFilesList.Rows.Add(newRow);
                    }
                }
            }
            return dtblFilesList;
        }

        /// <summary>
        /// Cuts one MS-DOS style listing line into [date, time, type, size, name]. For example,
        /// "01-15-20  10:30AM       &lt;DIR&gt;          Reports\r" gives ["01-15-20", "10:30AM",
        /// "D", "0", "Reports"], and "01-15-20  10:30AM      1234 notes.txt\r" gives [..., "N",
        /// "1234", "notes.txt"].
        /// </summary>
        private string[] SplitStringForWindows(string l_strInString)
        {
            string[] arrFields = new string[5];
            string strValueBetweenDelimiters = "";
            int fieldcount = 0;
            int index = 0;
            int length = l_strInString.Length;
            for (index = 0; index < length; ++index)
            {
                if (l_strInString[index] == ' ')
                {
                    // For date and time, the token is stored and any run of extra spaces is
                    // skipped. Index is left on the last space, so the loop's ++ lands on the next
                    // non-space character.
                    if (fieldcount <= 1)
                    {
                        arrFields[fieldcount] = strValueBetweenDelimiters;
                        fieldcount = fieldcount + 1;
                        strValueBetweenDelimiters = "";
                        if (l_strInString[index + 1] == ' ')
                        {
                            index = index + 1;
                            while (l_strInString[index] == ' ')
                                index = index + 1;
                            index = index - 1;
                        }
                    }
                    else if (fieldcount == 2)
                    {
                        // A third token starting with '<' (as in "<DIR>") marks a directory,
                        // stored as type "D" with size "0". Any other third token is the size,
                        // stored with type "N".
                        if (strValueBetweenDelimiters[0] == '<')
                        {
                            arrFields[fieldcount] = "D";
                            fieldcount = fieldcount + 1;
                            arrFields[fieldcount] = "0";
                            fieldcount = fieldcount + 1;
                            index = index + 1;
                            while (l_strInString[index] != ' ')
                                index = index + 1;
                        }
                        else
                        {
                            arrFields[fieldcount] = "N";
                            fieldcount = fieldcount + 1;
                            arrFields[fieldcount] = strValueBetweenDelimiters;
                            fieldcount = fieldcount + 1;
                        }
                    }
                }
                else if (fieldcount == 4)
                {
                    strValueBetweenDelimiters = "";
                    while (index < l_strInString.Length)
                    {
                        strValueBetweenDelimiters = strValueBetweenDelimiters + l_strInString[index];
                        index = index + 1;
                    }
                    // Drops the final character, which is the '\r' left by splitting on '\n'.
                    strValueBetweenDelimiters = strValueBetweenDelimiters.Substring(0, strValueBetweenDelimiters.Length - 1);
                    arrFields[fieldcount] = strValueBetweenDelimiters;
                }
                else
                {
                    strValueBetweenDelimiters = strValueBetweenDelimiters + l_strInString[index];
                }
            }
            return arrFields;
        }

        /// <summary>
        /// Fills the row from the split fields and returns 1, or sets the row to null and returns 0
        /// for "." and "..".
        /// </summary>
        private int GetFileInfoForWindows(string[] l_strarrFields, ref DataRow l_drNew)
        {
            string strFileName = string.Empty;
            string strFilePath;
            string strFileDate = string.Empty;
            int intFileSize;
            int intFileType = 0;
            int intFieldCount = 0;
            intFileSize = 0;
            foreach (string strValueBetweenDelimiters in l_strarrFields)
            {
                // Stops at the first unset field, so a short line keeps the defaults for what it
                // lacks: type 0, size 0, an empty name.
                if (strValueBetweenDelimiters == null)
                    break;
                // Field 1, the time, is not handled in this switch; it is joined to the date in
                // CreatedDate below.
                switch (intFieldCount)
                {
                    case 0:
                        strFileDate = strValueBetweenDelimiters;
                        break;
                    case 2:
                        // "N" becomes type 1 and "D" becomes type 2; any other value leaves the
                        // type at 0.
                        if (strValueBetweenDelimiters.Equals("N"))
                            intFileType = 1;
                        else if (strValueBetweenDelimiters.Equals("D"))
                            intFileType = 2;
                        break;
                    case 3:
                        try
                        {
                            // A size that is not a number, or is too large for Int32, is stored
                            // as 0 so the rest of the listing is still returned.
                            intFileSize = int.Parse(strValueBetweenDelimiters);
                        }
                        catch (FormatException)
                        {
                            intFileSize = 0;
                        }
                        catch (OverflowException)
                        {
                            intFileSize = 0;
                        }
                        break;
                    case 4:
                        strFileName = strValueBetweenDelimiters;
                        break;
                }
                intFieldCount++;
            }
            if (strFileName == "." || strFileName == "..")
            {
                l_drNew = null;
                return 0;
            }
            // For example, "/" plus "notes.txt" gives "/notes.txt". The ftppath that was listed is
            // not part of the result.
            if (m_strCurrentWorkingDir.EndsWith("/"))
                strFilePath = m_strCurrentWorkingDir + strFileName;
            else
                strFilePath = m_strCurrentWorkingDir + "/" + strFileName;

            l_drNew[0] = intFileType;
            l_drNew[1] = strFileName;
            l_drNew[2] = strFilePath;
            // Joins date and time with one space, for example "01-15-20 10:30AM".
            l_drNew[3] = strFileDate + " " + l_strarrFields[1];
            l_drNew[4] = intFileSize;
            return 1;

        }
        #endregion
    }
}
