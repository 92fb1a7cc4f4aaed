/*
 * Appends timestamped text to a log file in a subfolder of the common application data folder,
 * keeping one shared FileStream open between calls. The static constructor creates the folder and
 * opens the stream. Write reopens the stream whenever CloseLogFile has set it to null, so callers
 * may close after every message and the next Write still succeeds. Both public methods take the
 * same lock. Failures to open the file go to the EventLog assigned through Logger, when one has
 * been set.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace Garreria
{
    public static class ApplicationLog
    {
        private static readonly string _logFileName;
        private static EventLog _logger;
        private static FileStream _fileStream;
        private static readonly object Locker = new object();

        static ApplicationLog()
        {
            var directoryName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            directoryName += "\\DataManagerPro";
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
            _logFileName = directoryName + "\\GarreriaProAuto.log";
            try
            {
               // FileMode.Append creates the file if it is absent and writes at its end;
               // FileShare.Read lets other processes read the log while this stream holds it open.
               _fileStream = new FileStream(_logFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
            }
            catch (IOException ex)
            {
                if (_logger != null)
                    _logger.WriteEntry(ex.Message);
            }
        }
        public static EventLog Logger
        {
            set { _logger = value; }
        }
        public static void Write(string logMessage, bool newLine)
        {
            lock (Locker)
            {
                // The stream is null after CloseLogFile or after a failed open, so each Write
                // tries to open it again.
                if (_fileStream == null)
                {
                    try
                    {
                        _fileStream = new FileStream(_logFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                    }
                    catch (IOException ex)
                    {
                        if (_logger != null)
                            _logger.WriteEntry(ex.Message);
                    }
                }
                // The stream is reopened even for an empty or null message, which then writes
                // nothing.
                if (string.IsNullOrEmpty(logMessage)) return;
                var message = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss") + ": ";
                try
                {
                    string logMessagePrefix;
                    // With newLine false the text continues the current line with no line break
                    // and no timestamp.
                    if (newLine)
                    {
                        logMessagePrefix = Environment.NewLine + message + logMessage;
                    }
                    else
                    {
                        logMessagePrefix = logMessage;
                    }
                    // GetBytes never emits the byte order mark, so none appears between entries.
                    byte[] encodedText = new System.Text.UTF8Encoding(true).GetBytes(logMessagePrefix);
                    if (_fileStream != null)
                    {
                        _fileStream.Write(encodedText, 0, encodedText.Length);
                        // Flushing after each write puts the entry on disk before the lock is
                        // released.
                        _fileStream.Flush();
                    }
                }
                catch (IOException)
                {
                }
                catch (ApplicationException)
                {
                }
            }
        }
        /// <summary>
        /// Runs under Locker, so closing waits for a Write running on another thread.
        /// </summary>
        public static void CloseLogFile()
        {
            lock (Locker)
            {
                if (_fileStream != null)
                {
                    _fileStream.Close();
                    _fileStream = null;
                }
            }
        }
    }
}
