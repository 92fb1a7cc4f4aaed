/*
 * Creates, opens and maintains the application's Access databases through the Jet OLE DB provider.
 * Most open methods first check for a database file in the folder held in DatabaseParameters and
 * copy a template from the "Database Files" folder beside the executing assembly if it is missing.
 * They then build a connection string and open the connection. SaveDBLocation writes new locations
 * and credentials to the settings database and updates the shared static DatabaseParameters
 * fields, which later open calls read. CompactDatabase compacts a file into the temp folder
 * through JRO and swaps the result in, and most failures are shown in a message box rather than
 * thrown.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;

using JRO;

namespace DataManagerPro.DataAccess
{
	public static class DatabaseManager
	{
		/// <summary>
		/// Opens connection to the main Access database, copying the default databases first if they are missing.
		/// </summary>
		/// <returns>Opened database connection.</returns>
		public static OleDbConnection OpenDatabaseConnection()
		{
			// Stays null if an IOException occurs before construction, so callers can receive
			// null; other exception types, including OleDbException from Open, reach the caller.
			OleDbConnection connection = null;
			String connectionString = string.Empty;

			try
			{
				// Existence is checked in DatabaseParameters.databaseLocation, the same folder the
				// templates are copied into.
				bool status = CheckDBExistence("DataManagerPro.mdb");
				bool batchStatus = CheckDBExistence("BatchData.mdb");

				// The template folder is the assembly location cut at its last backslash, e.g.
				// C:\App\DataAccess.dll gives C:\App, then \Database Files\DataManagerPro.mdb.
				// File.Copy does not overwrite and raises IOException if the target exists, which
				// the catch below reports.
				if(status == false)
					File.Copy(Assembly.GetExecutingAssembly().Location.Remove(Assembly.GetExecutingAssembly().Location.LastIndexOf("\\")) + @"\Database Files\DataManagerPro.mdb" , DatabaseParameters.databaseLocation + @"\DataManagerPro.mdb");
				if(batchStatus == false)
					File.Copy(Assembly.GetExecutingAssembly().Location.Remove(Assembly.GetExecutingAssembly().Location.LastIndexOf("\\")) + @"\Database Files\BatchData.mdb" , DatabaseParameters.databaseLocation + @"\BatchData.mdb");

				connectionString = DatabaseParameters.databaseLocation + @"\DataManagerPro.mdb";
				string cmdText = ConstructConnectionString(connectionString, "<database-password>");

				connection = new OleDbConnection(cmdText);
				connection.Open();
			}
			catch(IOException ioException)
			{
				String Message = LanguageStringManager.GetNlsString("could_not_open_database");
				UserMessages.ErrorMessageBox(ioException.Message, Message);
			}

			return connection;
		}

		/// <summary>
		/// Opens connection to specified Access database.
		/// </summary>
		/// <param name="accessDBName">Database name which has to be connected.</param>
		/// <param name="isDefaultDatabaseLocation">True if database location is default else false.</param>
		/// <returns>Opened database connection.</returns>
		public static OleDbConnection OpenDatabaseConnection(string accessDBName, bool isDefaultDatabaseLocation)
		{
			OleDbConnection connection = null;
			String connectionString = string.Empty;
			string dbPath = string.Empty;

			try
			{
				// The check always looks in databaseLocation, even when isDefaultDatabaseLocation
				// is false. A template is copied only for a missing file at the default location.
				bool status = CheckDBExistence(accessDBName);
				// If connecting to the database for the first time.
				if ((status == false) && (isDefaultDatabaseLocation != false))
				{
					File.Copy(Assembly.GetExecutingAssembly().Location.Remove(Assembly.GetExecutingAssembly().Location.LastIndexOf("\\")) + @"\Database Files\" + accessDBName , DatabaseParameters.databaseLocation + @"\" + accessDBName);
					dbPath = DatabaseParameters.databaseLocation + @"\" + accessDBName;
					connectionString = ConstructConnectionString(dbPath, "<database-password>");
					connection = new OleDbConnection(connectionString);
				}
				else
				{
					// A non-default location means the file is opened in place under the
					// application's startup folder, with no copy.
					if (isDefaultDatabaseLocation)
						dbPath = DatabaseParameters.databaseLocation + @"\" + accessDBName;
					else
						dbPath = Application.StartupPath + @"\Database Files\" + accessDBName;
					connectionString = ConstructConnectionString(dbPath, "<database-password>");
					connection = new OleDbConnection(connectionString);
				}
				// An OleDbException from Open is not an IOException, so it is not caught here and
				// propagates to the caller.
				connection.Open();
			}
			catch ( IOException ioException )
			{
				string Message = LanguageStringManager.GetNlsString("connection_failed");
				UserMessages.ErrorMessageBox( ioException.Message + " " + Message ) ;
			}

			return connection;
		}

		public static OleDbConnection OpenSettingsDatabase()
		{
			OleDbConnection connection = null;
			// The settings database has a fixed path under the common application data folder and
			// does not depend on databaseLocation.
			var commonDatabaseLocation = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\DataManagerPro\settings.mdb";

			try
			{
				if (!File.Exists(commonDatabaseLocation))
				{
					// If the DataManagerPro folder does not exist, File.Copy raises
					// DirectoryNotFoundException. That is an IOException, so the catch below shows
					// it and null is returned.
					File.Copy(Assembly.GetExecutingAssembly().Location.Remove(Assembly.GetExecutingAssembly().Location.LastIndexOf("\\")) + @"\Database Files\settings.mdb" , commonDatabaseLocation);
				}
				string query = ConstructConnectionString(commonDatabaseLocation, "<database-password>");
				connection = new OleDbConnection(query);
				connection.Open();
			}
			catch ( IOException ioException )
			{
				string Message = LanguageStringManager.GetNlsString("connection_failed");
				UserMessages.ErrorMessageBox( ioException.Message + " " + Message ) ;
			}

			return connection;
		}

		/// <summary>
		/// Constructing the Connection string.
		/// </summary>
		/// <param name="databaseName">Name of the database in the file system.</param>
		/// <param name="password">Database password.</param>
		/// <returns>Returns Connection string.</returns>
		internal static string ConstructConnectionString(string databaseName, string password)
		{
			string cmdText;
			// Example: databaseName C:\Data\x.mdb with password p gives
			// "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=C:\Data\x.mdb; Jet OLEDB:Database
			// Password=p;".
			string[] substrings = {"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=", databaseName, "; Jet OLEDB:Database Password=", password, ";"};
			cmdText = String.Concat(substrings);
			return cmdText;
		}

		/// <summary>
		/// Checks the existence of the .mdb file.
		/// </summary>
		/// <returns>True if exists and false if not.</returns>
		private static bool CheckDBExistence(string dbName)
		{
			if(File.Exists(DatabaseParameters.databaseLocation + @"\" + dbName))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Closes the specified database connection.
		/// </summary>
		/// <param name="connection">Database connection to be closed.</param>
		public static void CloseDatabaseConnection(DbConnection connection)
		{
			// A null connection raises NullReferenceException, which is shown like the I/O and
			// data errors; any other exception type propagates.
			try
			{
				connection.Close();
			}
			catch(IOException e)
			{
				UserMessages.ErrorMessageBox(e.Message) ;
			}
			catch(DataException e)
			{
				UserMessages.ErrorMessageBox(e.Message) ;
			}
			catch(NullReferenceException e)
			{
				UserMessages.ErrorMessageBox(e.Message) ;
			}
		}

		/// <summary>
		/// Compacts the database
		/// </summary>
		/// <param name="databaseLocation">Location of the database</param>
		/// <param name="databaseName">Name of the database</param>
		/// <param name="databasePassword">Database Password</param>
		/// <returns>True or false based on successful or failures</returns>
		public static bool CompactDatabase(string databaseLocation, string databaseName, string databasePassword)
		{
			try
			{
				string databaseFile = databaseLocation + @"\" + databaseName;
				// The compacted copy keeps the original file name but sits in the user's temp
				// folder.
				string tempDatabaseFile = System.IO.Path.GetTempPath() + @"\" + databaseName;

				string conSource = string.Empty;
				string conDestination = string.Empty;

				//Constructing the connection String for Source Database
				conSource = ConstructConnectionString(databaseFile, databasePassword);

				//Constructing the connection String for Destionation/Temp Database
				string[] substrings = {"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=", tempDatabaseFile, "; Jet OLEDB:Database Password=", databasePassword, ";Jet OLEDB:Engine Type=5;"};
				// Engine Type=5 makes JRO write the compacted copy in Jet 4.0 format.
				conDestination = String.Concat(substrings);

				JetEngine jetEngine = new JetEngineClass();

				// The source connection string carries no engine type, so only the destination
				// format is specified.
				jetEngine.CompactDatabase(conSource,conDestination);

				//Replace the Original Database with compacted Database
				if(File.Exists(tempDatabaseFile))
				{
					// File.Move fails when the target exists, so the original is set aside first
					// and put back if the compacted copy cannot be moved in.
					string backupDatabaseFile = databaseFile + ".bak";
					// The original is renamed to name.bak before the move. If moving the compacted
					// file in fails, the backup is restored and the exception rethrown to the
					// catches below.
					File.Move(databaseFile, backupDatabaseFile);
					try
					{
						File.Move(tempDatabaseFile, databaseFile);
					}
					catch
					{
						File.Move(backupDatabaseFile, databaseFile);
						throw;
					}
					// The backup is deleted only after the compacted file is in place.
					File.Delete(backupDatabaseFile);
				}
			}
			catch (ArgumentException argEx)
			{
				// Each handled error shows its message with the database name and returns false.
				// Other exceptions, such as COM errors from JetEngine, are not caught here.
				UserMessages.ErrorMessageBox(argEx.Message, databaseName);
				return false;
			}
			catch (IOException ex)
			{
				UserMessages.ErrorMessageBox(ex.Message, databaseName);
				return false;
			}
			catch (System.UnauthorizedAccessException unauthorizedAccessEx)
			{
				UserMessages.ErrorMessageBox(unauthorizedAccessEx.Message, databaseName);
				return false;
			}
			return true;
		}


		/// <summary>
		/// Stores the database and backup locations and credentials in the settings table, then
		/// mirrors them into the static DatabaseParameters fields used by the open methods.
		/// </summary>
		public static void SaveDBLocation(String dbLocation, string dbBackupLocation, string userName1, string password1, string userName2, string password2)
		{
			OleDbConnection connection;
			OleDbCommand command;

			try
			{
				// If OpenSettingsDatabase returned null, ExecuteNonQuery throws
				// InvalidOperationException because the command has no connection, and the catch
				// below reports it.
				connection = OpenSettingsDatabase();

				command = new OleDbCommand();
				string query = string.Empty;
				// Without a second user name, the backup credential columns are left unchanged in
				// the table.
				if (string.IsNullOrEmpty(userName2))
				{
					// There is no WHERE clause, so every row of the settings table is updated.
					query = "update settings set DatabaseLocation=?,BackupLocation=?,DatabaseLocationUserName=?,DatabaseLocationPassword=?";
				}
				else
				{
					query = "update settings set DatabaseLocation=?,BackupLocation=?,DatabaseLocationUserName=?,DatabaseLocationPassword=?,BackupLocationUserName=?,BackupLocationPassword=?";
				}

				// OLE DB binds ? markers by position and ignores the parameter names, so the order
				// of these calls must match the column order in the query. Null arguments are
				// stored as empty strings.
				command.Parameters.AddWithValue("@DatabaseLocation", dbLocation ?? string.Empty);
				command.Parameters.AddWithValue("@BackupLocation", dbBackupLocation ?? string.Empty);
				command.Parameters.AddWithValue("@DatabaseLocationUserName", userName1 ?? string.Empty);
				command.Parameters.AddWithValue("@DatabaseLocationPassword", password1 ?? string.Empty);
				if (!string.IsNullOrEmpty(userName2))
				{
					command.Parameters.AddWithValue("@BackupLocationUserName", userName2);
					command.Parameters.AddWithValue("@BackupLocationPassword", password2 ?? string.Empty);
				}

				command.Connection = connection;
				command.CommandText = query; //update the database location
				command.ExecuteNonQuery();

				// The static fields change only after the update succeeds, so a failed write
				// leaves the in-memory locations as they were.
				DatabaseParameters.databaseLocation = dbLocation; //setting to the variable
				DatabaseParameters.databaseBackupLocation = dbBackupLocation;
				DatabaseParameters.databaseLocationUserName = userName1;
				// Passwords are stored in the table as passed but kept decrypted in memory, so the
				// password arguments are the encrypted forms.
				DatabaseParameters.databaseLocationPassword = string.IsNullOrEmpty(password1) ? string.Empty : DecryptEncryptManager.Decrypt(password1);
				// These fields are set even when the table's backup columns were not updated.
				DatabaseParameters.backupLocationUserName = userName2;
				DatabaseParameters.backupLocationPassword = string.IsNullOrEmpty(password2) ? string.Empty : DecryptEncryptManager.Decrypt(password2);

				CloseDatabaseConnection(connection);
			}
			catch(InvalidOperationException invalidOperationException)
			{
				String Message = LanguageStringManager.GetNlsString("could_not_open_database");
				UserMessages.ErrorMessageBox( invalidOperationException.Message, Message);
			}
		}

		/// <summary>
		/// Opens connection to specified Access database, copying the default databases first if they are missing.
		/// </summary>
		/// <param name="dbName">Database name which has to be connected.</param>
		/// <returns>Opened database connection.</returns>
		public static OleDbConnection OpenDatabaseConnection(string dbName)
		{
			OleDbConnection connection = null;
			// Existence checks below look in databaseLocation, while copies and the connection use
			// DbLocation.
			string myDbLocation = DatabaseParameters.DbLocation;
			//Copy the file to the specified location for the first time
			bool status = CheckDBExistence("DataManagerPro.mdb");
			bool batchStatus = CheckDBExistence("BatchData.mdb");

			if(status == false)
			{
				try
				{
					// Each copy error is swallowed so one failed template does not stop the others
					// or the open attempt.
					File.Copy(Assembly.GetExecutingAssembly().Location.Remove(Assembly.GetExecutingAssembly().Location.LastIndexOf("\\")) + @"\Database Files\DataManagerPro.mdb" , myDbLocation + @"\DataManagerPro.mdb");
				}
				catch(Exception)
				{}
			}
			if(batchStatus == false)
			{
				try
				{
					File.Copy(Assembly.GetExecutingAssembly().Location.Remove(Assembly.GetExecutingAssembly().Location.LastIndexOf("\\")) + @"\Database Files\BatchData.mdb" , myDbLocation + @"\BatchData.mdb");
				}
				catch(Exception)
				{}
			}
			if(!File.Exists(DatabaseParameters.settingsCommonDatabasePath))
			{
				try
				{
					File.Copy(Assembly.GetExecutingAssembly().Location.Remove(Assembly.GetExecutingAssembly().Location.LastIndexOf("\\")) + @"\Database Files\settings.mdb" , DatabaseParameters.settingsCommonDatabasePath);
				}
				catch(Exception)
				{}
			}
			// status is reused for structure.mdb, which only this method provisions.
			status = CheckDBExistence("structure.mdb");

			if(status == false)
			{
				try
				{
					File.Copy(Assembly.GetExecutingAssembly().Location.Remove(Assembly.GetExecutingAssembly().Location.LastIndexOf("\\")) + @"\Database Files\structure.mdb" , myDbLocation + @"\structure.mdb");
				}
				catch(Exception)
				{}
			}

			// dbName is a file name relative to DbLocation.
			string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + myDbLocation + @"\" + dbName + "; Jet OLEDB:Database Password=<database-password>;";

			try
			{
				connection = new OleDbConnection(connectionString);
				// Every exception is swallowed. A failed Open returns a closed, non-null
				// connection, and null is returned only if the constructor throws.
				connection.Open();
			}
			catch(Exception)
			{
			}

			return connection;
		}

		/// <summary>
		/// Copies no template, so BatchData.mdb must already exist, for example after a call to the
		/// parameterless OpenDatabaseConnection.
		/// </summary>
		public static OleDbConnection OpenBatchDatabaseConnection()
		{
			//Open the batch Database
			string dbName = DatabaseParameters.databaseLocation + @"\BatchData.mdb";

			string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + dbName + "; Jet OLEDB:Database Password=<database-password>;";
			OleDbConnection batchConnection = new OleDbConnection(connectionString);

			try
			{
				// On OleDbException the message is shown and an unopened connection is returned,
				// so callers must check its State before use.
				batchConnection.Open();
			}
			catch(OleDbException exc)
			{
				UserMessages.ErrorMessageBox(exc.Message) ;
			}

			return batchConnection;
		}
	}
}
