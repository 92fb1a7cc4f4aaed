/*
 * Writes timestamped text to a single log file under the common application data folder, opened
 * once by the static constructor and reopened by Write after CloseLogFile or a failed open. Before
 * opening, CheckLogSize decides whether the current log is over two megabytes; if so,
 * CreateBackupLogFile moves it aside and a fresh file is created, otherwise new text is appended.
 * The Write overloads, CloseLogFile and the open steps all share the one static fileStream. Error
 * and warning counters run beside the log, and the error counter ends the process once it passes a
 * limit.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.CompilerServices;

namespace LogManager
{
	/// <summary>
	/// Static logger shared by the whole process; all state lives in static fields, so every caller
	/// writes to the same single file stream, one thread at a time.
	/// </summary>
	public static class ApplicationLog
	{
		//private data members...

		private const long twoMb = 2*1024*1024;
		/// <summary>
		/// Counted only by IncrementErrorCount and the ErrorCount setter; the setter lets callers
		/// reset it, which also resets how close the process is to being killed.
		/// </summary>
		private static int errorCount;
		private static int warningCount;
		private static string logFileName;
		private static FileStream fileStream;
		/// <summary>
		/// Stays null until a caller assigns it, so GetNlsString returns the keys themselves until
		/// then.
		/// </summary>
		public static ResourceManager resourceManager;

		public static int ErrorCount
		{
			get { return errorCount; }
			set { errorCount = value; }
		}

		public static int WarningCount
		{
			get { return warningCount; }
			set { warningCount = value; }
		}

		/// <summary>
		/// Changing this affects only later size checks, backups and reopens; a stream that is
		/// already open keeps writing to the old path.
		/// </summary>
		public static string LogFileName
		{
            get
            {
                return logFileName;
            }
            set
            {
                logFileName = value;
            }
		}
		
		/// <summary>
		/// static constructor...
        /// </summary>
        static ApplicationLog()
		{
			// If every open attempt below fails, fileStream stays null, and the next Write call
			// tries the same open steps again.
			fileStream = null;
			string LogFileFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\DataManagerPro";
			if (System.IO.Directory.Exists(LogFileFolder) == false)
			{
				System.IO.Directory.CreateDirectory(LogFileFolder);
			}
			logFileName = LogFileFolder + "\\" + "Application.log";
            try
            {
                // The size check runs before the stream is opened, because FileMode.Create in the
                // true branch truncates the file.
                bool bret = CheckLogSize();
                if (bret == true)
                {
                    CreateBackupLogFile();
                    fileStream = new FileStream(logFileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                }
                else
                {
                    fileStream = new FileStream(logFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                }
            }
            catch (IOException ioEx)
            {
                // Failures are shown to the user rather than thrown, so the type's initializer
                // still completes.
                MessageBox.Show(ioEx.Message, GetNlsString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (UnauthorizedAccessException anauthorizedEx)
            {
                MessageBox.Show(anauthorizedEx.Message, GetNlsString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (AccessViolationException accessVioEx)
            {
                MessageBox.Show(accessVioEx.Message, GetNlsString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

		internal static string GetNlsString(string name)
		{
            // Every title and message text comes from resourceManager once it has been assigned;
            // before that, including in the static constructor, the name itself is returned.
            return ApplicationLog.resourceManager != null ? ApplicationLog.resourceManager.GetString(name) : name;
		}

        private static void CreateBackupLogFile()
        {
            try
            {
                string LogFileFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\DataManagerPro";
                if (System.IO.Directory.Exists(LogFileFolder) == false)
                {
                    System.IO.Directory.CreateDirectory(LogFileFolder);
                }
                System.IO.FileInfo fileInfo = new FileInfo(logFileName);
                // An existing applogbackup.log is replaced by the current log.
                File.Delete(LogFileFolder + "\\applogbackup.log");
                // Any failure here is swallowed, and the caller's FileMode.Create then truncates
                // whatever is still at logFileName.
                fileInfo.MoveTo(LogFileFolder + "\\applogbackup.log");
            }
            catch (IOException)
            {
            }
            catch (Exception)
            {
            }
        }

        private static bool CheckLogSize()
        {
            if (File.Exists(logFileName))
            {
                FileInfo info = new FileInfo(logFileName);
                // The limit is strict: a file of exactly 2,097,152 bytes is still appended to.
                if (info.Length > twoMb)
                {
                    return true;
                }
            }
            return false;
        }

		public static int IncrementErrorCount()
		{
			// The limit is checked before the increment: after 1001 calls the count is 1001, so
			// the 1002nd call shows the message and kills the process.
			if (errorCount > 1000)
			{
				MessageBox.Show(GetNlsString("too_many_errors_cannot_continue"), GetNlsString("information"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Process.GetCurrentProcess().Kill();
			}
			errorCount++;
			return errorCount;
		}

		public static int IncrementWarningCount()
		{
			warningCount++;
			return warningCount;
		}
		
		/// <summary>
		/// Synchronized on a static method locks on the type, so both Write overloads and
		/// CloseLogFile exclude one another.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void Write(string logMessage, bool newLine)
		{
            // This open step catches only IOException, unlike the static constructor.
            if (fileStream == null)
            {
                try
                {
                    bool bret = CheckLogSize();
                    if (bret == true)
                    {
                        CreateBackupLogFile();
                        fileStream = new FileStream(logFileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                    }
                    else
                    {
                        fileStream = new FileStream(logFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                    }
                }
                catch (IOException ioEx)
                {
                    MessageBox.Show(ioEx.Message, GetNlsString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

			// The reopen above runs even for an empty message, so such a call can still open the
			// file.
			if (String.IsNullOrEmpty(logMessage))
				return;

			string messagePrefix = string.Empty;
			string message = string.Empty;

			// The month name comes from the current culture, and the hour uses the 24-hour clock.
			messagePrefix = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss") + ": ";

		    try
				{
				// Only new-line entries get a timestamp; with newLine false the text continues the
				// previous entry on the same line.
				if (newLine)
					message = Environment.NewLine + messagePrefix + logMessage;
				else
					message = logMessage;

				Byte[] data;

				data = new UTF8Encoding(true).GetBytes(message);
				if (fileStream != null)
				{
					fileStream.Write(data, 0, data.Length);
					// Flushing after each entry puts the text in the file before the call returns,
					// including before a Kill from IncrementErrorCount.
					fileStream.Flush();
				}
			}
			catch (IOException)
			{
				//Just suppress the error... 
			}
			catch (ApplicationException)
			{
				//Just suppress the error... 
			}
			catch (ObjectDisposedException)
			{ }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void Write(string logFile, string logMessage, bool newLine)
		{
			if (fileStream == null)
			{
				try
				{
					// logFile is used only when no stream is open; otherwise the message goes to
					// whichever file is already open. This overload never checks the size or makes
					// a backup.
					fileStream = new FileStream(logFile, FileMode.Append, FileAccess.Write, FileShare.Read);
				}
				catch (IOException ioEx) 
				{
					MessageBox.Show(ioEx.Message, GetNlsString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			if (String.IsNullOrEmpty(logMessage))
				return;

			string messagePrefix = string.Empty;
			string message = string.Empty;

			messagePrefix = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss") + ": ";

			try
			{
				if (newLine)
					message = Environment.NewLine + messagePrefix + logMessage;
				else
					message = logMessage;

				Byte[] data;

				data = new UTF8Encoding(true).GetBytes(message);
				if (fileStream != null)
				{
					fileStream.Write(data, 0, data.Length);
					fileStream.Flush();
				}
			}
			catch (IOException)
			{
				//Just suppress the error... 
			}
			catch (ApplicationException)
			{
				//Just suppress the error... 
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void CloseLogFile()
		{
			if (fileStream != null)
			{
				fileStream.Close();
				// Setting the field to null makes the next Write reopen a file instead of writing
				// to a closed stream.
				fileStream = null;
			}
		}
	}
}
