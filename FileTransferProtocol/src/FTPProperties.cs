namespace FileTransferProtocol
{
    /// <summary>
    /// Connection settings of one recorder. SendTimeOut, RecvTimeOut and LogName are kept for the
    /// callers that set them; the web request client does not read them.
    /// </summary>
    public class FTPProperties
    {
        public string FTPServer { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }
        public int SendTimeOut { get; set; }
        public int RecvTimeOut { get; set; }
        public string LogName { get; set; }
    }
}
