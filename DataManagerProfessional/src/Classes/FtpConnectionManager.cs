/*
 * Holds one shared FTP session. Callers set the address, port, user name and password, then
 * ConnectToServer copies them into FTPProperties and builds a new FtpClient. GetFileList and
 * DownLoadFile forward to that client, so ConnectToServer must run first. CloseConnection
 * disconnects and clears the shared instance, so the next GetConnectionManager call builds a fresh
 * one with unset settings.
 */
using System;
using System.Data;
using FileTransferProtocol;
using LogManager;

namespace DataManagerProfessional.Classes
{
    public class FtpConnectionManager
    {
        /// <summary>
        /// Lazily created shared instance. CloseConnection sets it back to null.
        /// </summary>
        private static FtpConnectionManager _ftpConnectionManager;

        private string _ipAddress;

        private int _portNumber;

        private string _userName;

        private string _password;

        private FtpClient _ftpClient;

        /// <summary>
        /// Created once per instance and reused by every ConnectToServer call, which overwrites its
        /// four settings.
        /// </summary>
        private readonly FTPProperties _ftpProperties;

        internal string IPAddress
        {
            set { _ipAddress = value; }
        }

        public int PortNumber
        {
            get { return _portNumber; }
            set { _portNumber = value; }
        }

        internal string UserName
        {
            set { _userName = value; }
        }

        internal string Password
        {
            set { _password = value; }
        }

        private FtpConnectionManager()
        {
            _ftpProperties = new FTPProperties();
        }

        internal static FtpConnectionManager GetConnectionManager()
        {
            if (_ftpConnectionManager == null)
            {
                _ftpConnectionManager = new FtpConnectionManager();
                return _ftpConnectionManager;
            }

            return _ftpConnectionManager;
        }

        internal int ConnectToServer( out string errorMessage)
        {
            _ftpProperties.FTPServer = _ipAddress;
            _ftpProperties.Port = _portNumber;
            _ftpProperties.UserID = _userName;
            _ftpProperties.Password = _password;

            // Each call replaces any earlier client without disconnecting it.
            _ftpClient = new FtpClient(_ftpProperties);
            return _ftpClient.Connect(out errorMessage);
        }

        internal void CloseConnection()
        {
            // Without a client nothing is disconnected and the shared instance is kept.
            if (_ftpClient != null)
            {
                _ftpClient.Disconnect();
                _ftpConnectionManager = null;
            }
        }

        internal DataTable GetFileList(string dirName)
        {
            return _ftpClient.GetList(dirName);
        }


        internal int DownLoadFile(string fileName, string localPath)
        {
            try
            {
                return _ftpClient.DownLoadFile(fileName, localPath);
            }
            catch (ArgumentException exp)
            {
                // Only ArgumentException is caught here: it is logged with its stack trace, the
                // log is closed and 0 is returned.
                ApplicationLog.Write("678-"+exp.Message + Environment.NewLine + exp.StackTrace, true);
                ApplicationLog.CloseLogFile();
                return 0;
            }
        }
    }
}
