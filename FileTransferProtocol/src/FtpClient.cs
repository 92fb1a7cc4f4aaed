using System;
using System.Data;
using System.Net;
using System.Resources;

namespace FileTransferProtocol
{
    /// <summary>
    /// The recorder client the programs use, over FtpClientUsingWebRequest. Every request logs in
    /// on its own, so Connect checks that the recorder answers and takes the login, and Disconnect
    /// has nothing to close.
    /// </summary>
    public class FtpClient
    {
        public static ResourceManager resourceManager;
        private readonly FTPProperties m_ftpProperties;
        private readonly FtpClientUsingWebRequest m_webRequestClient;

        #region Properties
        public string FTPServer
        {
            get { return this.m_ftpProperties.FTPServer; }
        }

        public int Port
        {
            get { return this.m_ftpProperties.Port; }
        }

        /// <summary>
        /// Holds the last failure to reach the recorder or log in; the callers read any text as a
        /// broken connection and clear it themselves.
        /// </summary>
        public string ErrorMessage { get; set; } = "";
        #endregion

        #region Constructor
        public FtpClient(FTPProperties ftpProperties)
        {
            this.m_ftpProperties = ftpProperties;
            this.m_webRequestClient = new FtpClientUsingWebRequest(ftpProperties);
        }
        #endregion

        /// <summary>
        /// Returns 1 when the recorder answers and takes the login, otherwise 0. message tells
        /// the outcome either way.
        /// </summary>
        public int Connect(out string message)
        {
            return Login(out message) == 1 ? 1 : 0;
        }

        /// <summary>
        /// The same for callers that pass the message by ref; unused only sets it apart from
        /// Connect(out).
        /// </summary>
        public int Connect(ref string message, int unused = 0)
        {
            return Connect(out message);
        }

        public void Disconnect()
        {
        }

        /// <summary>
        /// Returns null when the folder cannot be listed; ErrorMessage then says whether the
        /// recorder stopped answering.
        /// </summary>
        public DataTable GetList(string path)
        {
            DataTable fileList = m_webRequestClient.GetFileList(path, false, 0);
            if (fileList == null)
                Login(out _);
            return fileList;
        }

        /// <summary>
        /// Returns 1 on success, 0 when the file cannot be fetched, and -2 when the recorder does
        /// not answer.
        /// </summary>
        public int DownLoadFile(string ftpServerFile, string localFile)
        {
            int result = m_webRequestClient.DownLoadFileUsingWebRequest(ftpServerFile, localFile);
            if (result == 0 && Login(out _) == -2)
                return -2;
            return result;
        }

        /// <summary>
        /// Logs in and asks for the working folder: 1 on success, 0 when the recorder refuses,
        /// -2 when it does not answer.
        /// </summary>
        private int Login(out string message)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + FTPServer + ":" + Port + "/");
                request.Credentials = new NetworkCredential(m_ftpProperties.UserID, m_ftpProperties.Password);
                request.UsePassive = false;
                request.Method = WebRequestMethods.Ftp.PrintWorkingDirectory;
                request.GetResponse().Close();
                message = resourceManager.GetString("connection_successful");
                ErrorMessage = "";
                return 1;
            }
            catch (Exception ex)
            {
                // Only a protocol error carries the recorder's own answer; anything else means
                // it could not be reached.
                WebException webException = ex as WebException;
                bool answered = webException != null && webException.Status == WebExceptionStatus.ProtocolError;
                FtpWebResponse response = answered ? (FtpWebResponse)webException.Response : null;
                if (!answered)
                    message = resourceManager.GetString("server_is_unable_to_respond");
                else if (response.StatusCode == FtpStatusCode.NotLoggedIn)
                    message = resourceManager.GetString("login_failed_dot_please_check_your_username_or_password");
                else
                    message = response.StatusDescription;
                ErrorMessage = message;
                return answered ? 0 : -2;
            }
        }
    }
}
