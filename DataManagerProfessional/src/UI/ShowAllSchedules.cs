/*
 * Shows the download schedules stored in the database in a grid, colours each row by its download
 * status, and lets the user add, modify, delete or run schedules. Running a schedule starts a
 * worker thread in RunSchedule. That thread connects to the instrument over FTP, finds its archive
 * folder from known configuration files and app settings, downloads new or changed log files into
 * a per-instrument folder under the database location, then imports them into the database.
 * Progress is written back with CommonDatabase.SetDownloadStatus (1 started, 2 downloading, 0
 * finished or failed) and read again by GetSchedules, which a timer calls every ten seconds to
 * rebuild the grid. Log messages pass through one static file stream that WriteToGarreriaProLog
 * opens, writes and closes under a lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro.BusinessLogic.Classes;
using FileTransferProtocol;

namespace DataManagerProfessional.UI
{
	/// <summary>
	/// Form that owns the schedule grid. Its instance fields hold per-window state, while the log
	/// stream and the two lock objects are static and shared by every instance and worker thread.
	/// </summary>
	public class ShowAllSchedules : Form
	{
		#region Private Fields

		/// <summary>
		/// One importer shared by every ImportFiletoDB(string) call; its Connection and SourceFile
		/// are replaced for each file, so imports must not overlap, which the DbConnectionLocker
		/// lock in RunSchedule ensures.
		/// </summary>
		private readonly Classes.FileImporter _fileImporter = new Classes.FileImporter();
		/// <summary>
		/// Raw schedule rows, rebuilt on each GetSchedules call. Column 0 is the id that
		/// GetScheduleId returns; DeleteSchedule and GetScheduleId read it between refreshes.
		/// </summary>
		private DataTable _garreriaDataTable;
		/// <summary>
		/// Id of the row under the last mouse-down, set in dataGridView1_MouseDown and used by
		/// ModifySchedule.
		/// </summary>
		private int _scheduleId;
		/// <summary>
		/// Set by HighlightRunningSchedules to the code of the last row in grid order whose status
		/// is "1", "2" or "3", or to "0" when none is. "4" only marks that no active row has been
		/// seen yet. Worker threads in DownloadFilesClient read this field and stop their loops
		/// once it is "0".
		/// </summary>
		private string scheduleStatus = "4";
		/// <summary>
		/// True only while RunAllSchedules runs; RunSchedule then logs a connection failure without
		/// showing a message box.
		/// </summary>
		private bool _isRunningAll;
		/// <summary>
		/// Its InstantProtection check must pass before a schedule can be run from the grid or
		/// through Run All.
		/// </summary>
		private readonly Ekc.InstantKeyCheck _kc;
		/// <summary>
		/// These three flags are reset and set on every GetFtpArchiveFileLocation call to record
		/// which configuration file was found in /Flash_Disk.
		/// </summary>
		bool _sm500Found;
		bool _a305Found;
		bool _otherConfigfound;

		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// Represents the show all schedules form
		/// </summary>
		public ShowAllSchedules()
		{
			// Configured with fixed ids, the executable path and a .sif file in the startup
			// folder; CellClick and RunAllSchedules call InstantProtection on it.
			_kc = new Ekc.InstantKeyCheck
				  {
					  KeyID = 1204578694,
					  ProgramID = 0,
					  ModuleID = 4,
					  AppPath = Application.ExecutablePath,
					  SystemImageFile = Application.StartupPath + "\\Prg0.sif"
				  };
			// Creates the grid columns that GetSchedules needs; it returns early if the grid has
			// no columns.
			InitializeComponent();
			_garreriaDataTable = new DataTable();
		}

		#endregion Public Constructors

		/// <summary>
		/// Write the log to the file
		/// </summary>
		/// <param name="logFile">Application log file path</param>
		/// <param name="logMessage">Log to be written</param>
		/// <param name="newLine">Write in a separate line</param>
		public static void Write(string logFile, string logMessage, bool newLine)
		{
			// The stream is opened on first use in append mode and reused until CloseLogFile sets
			// it back to null. FileShare.Read lets other readers open the log meanwhile. If
			// opening fails, an error box is shown, the stream stays null, and the message is
			// dropped further down.
			if (_slFileStream == null)
			{
				try
				{
					_slFileStream = new FileStream(logFile, FileMode.Append, FileAccess.Write,
												   FileShare.Read);
				}
				catch (IOException e)
				{
					MessageBox.Show(e.Message, LanguageStringManager.GetNlsString("error"),
									MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// An empty message returns here, after the stream may already have been opened; it
			// stays open until CloseLogFile.
			if (string.IsNullOrEmpty(logMessage))
			{
				return;
			}

			// Prefix is day, abbreviated month name in the current culture, year, and 24-hour
			// time, followed by ": ".
			string time = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss") + ": ";
			try
			{
				string fullMessage;
				// With newLine the entry begins a new line with the timestamp; otherwise the raw
				// text is appended to the current line with no timestamp.
				if (newLine)
				{
					fullMessage = Environment.NewLine + time + logMessage;
				}
				else
				{
					fullMessage = logMessage;
				}
				// The constructor flag only affects GetPreamble, so GetBytes writes no byte-order
				// mark into the file here.
				byte[] writer = (new UTF8Encoding(true)).GetBytes(fullMessage);
				if (_slFileStream != null)
				{
					_slFileStream.Write(writer, 0, writer.Length);
					// Flushing after each write puts the entry on disk even if CloseLogFile is
					// never reached.
					_slFileStream.Flush();
				}
			}
			catch (IOException)
			{
			}
			catch (ApplicationException)
			{
			}
		}

		#region Private Methods

		/// <summary>
		/// Runs when the form loads. It checks the GarreriaPro process, updates the database
		/// schema, fills the grid, and sets the row count and localised labels, in that order.
		/// </summary>
		private void ShowAllSchedules_Load(object sender, EventArgs e)
		{

			// When no GarreriaPro process is running, the user sees the modal prompt before any
			// data is loaded.
			if (!Utility.CheckProcessExist("GarreriaPro"))
			{
				GarreriaProPrompt garreriaProPrompt = new GarreriaProPrompt();
				garreriaProPrompt.ShowDialog();
			}
			WindowState = FormWindowState.Maximized;
			// The database update runs before GetSchedules so that the schedule queries below run
			// against the updated tables.
			CommonDatabase.UpdateDatabase();
			try
			{
				GetSchedules();
			}
			catch (DataException ex)
			{
				// On a DataException the code is logged and the log closed; the form still opens
				// with whatever rows were added before the failure.
				LogManager.ApplicationLog.Write("ERR-172001: " + ex.Message, true);
				LogManager.ApplicationLog.CloseLogFile();
			}
			// The total shown is the grid row count, which equals the number of schedule rows
			// returned.
			toolStripStatusLabel1.Text = LanguageStringManager.GetNlsString("total_schedules") +
										 dataGridView1.Rows.Count.ToString(CultureInfo.InvariantCulture);
			SetLabels();
		}

		/// <summary>
		/// Localises the window title and the context-menu captions; the Load handler calls it
		/// after the grid is filled.
		/// </summary>
		internal void SetLabels()
		{
			Text = LanguageStringManager.GetNlsString("show_all_schedules");
			toolStripMenuItemAdd.Text = LanguageStringManager.GetNlsString("add_menu");
			toolStripMenuItemModify.Text = LanguageStringManager.GetNlsString("modify_menu");
			toolStripMenuItemDelete.Text = LanguageStringManager.GetNlsString("delete_selected_menu");
			toolStripMenuItemDeleteAllSchedules.Text = LanguageStringManager.GetNlsString("delete_all_schedules_menu");
			toolStripMenuItemRunAllSchedules.Text = LanguageStringManager.GetNlsString("run_all_schedules_menu");
			toolStripMenuItemRefresh.Text = LanguageStringManager.GetNlsString("refresh_menu");
		}

		/// <summary>
		/// Rebuilds the grid from the database: it reads every schedule, formats address, frequency
		/// and days, adds one grid row per schedule, sets headers and menu states, numbers the
		/// rows, and re-applies status colours.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1817:DoNotCallPropertiesThatCloneValuesInLoops")]
		private void GetSchedules()
		{
			// The column indexes below assume the ten designer columns exist; without them nothing
			// is loaded.
			if (dataGridView1.Columns.Count == 0)
			{
				return;
			}
			// Both are cleared first because the timer calls this every ten seconds; otherwise
			// each call would add the rows again.
			_garreriaDataTable.Clear();
			dataGridView1.Rows.Clear();
			CommonDatabase.GetSchedulesfromGarreria(ref _garreriaDataTable);

			// Staging table whose cells are copied into the grid by position, so its column order
			// must match the grid's: name, tag, address, frequency, days, on-program-start,
			// status, user, password, then the run button.
			DataTable scheduleDetailsDataTable = new DataTable();
			scheduleDetailsDataTable.Columns.Add("Schedule Name");
			scheduleDetailsDataTable.Columns.Add("Instrument Tag");
			scheduleDetailsDataTable.Columns.Add("IP Address");
			scheduleDetailsDataTable.Columns.Add("Frequeny");
			scheduleDetailsDataTable.Columns.Add("On");
			scheduleDetailsDataTable.Columns.Add("On Program Start", typeof(bool));
			scheduleDetailsDataTable.Columns.Add("Status");
			scheduleDetailsDataTable.Columns.Add("UserName");
			scheduleDetailsDataTable.Columns.Add("Password");

			foreach (DataRow dataRow in _garreriaDataTable.Rows)
			{
				DataRow dr = scheduleDetailsDataTable.NewRow();
				// Source columns as read here: 0 id, 1 name, 2 tag, 3 host, 4 port, 5 hourly flag,
				// 6–9 fixed times, 10–11 hourly start and end, 12 on-program-start, 13 status, 14
				// user name, 15 password.
				dr[0] = dataRow[1];
				dr[1] = dataRow[2];

				// Port 21 or an empty port shows the host alone; any other port is appended, so
				// host HOST with port 2121 shows "HOST:2121". GetIPAndPort later splits this text
				// back apart and defaults to 21.
				if (dataRow[4].ToString() == "21" || string.IsNullOrEmpty(dataRow[4].ToString()))
				{
					dr[2] = dataRow[3];
				}
				else
				{
					dr[2] = dataRow[3] + ":" + dataRow[4];
				}

				// The hourly flag must hold a boolean; a DBNull value here throws
				// InvalidCastException, which the DataException handlers do not catch.
				var isHourly = (bool)dataRow[5];

				if (isHourly)
				{
					// Only the time of day is kept: a start of 08:00 and an end of 17:00 show
					// "Hourly: 08:00 to 17:00".
					var timeStart = DateTime.Parse(dataRow[10].ToString());
					string timeStartString = timeStart.ToString("HH:mm");

					var timeEnd = DateTime.Parse(dataRow[11].ToString());
					string timeEndString = timeEnd.ToString("HH:mm");

					var val = "Hourly: " + timeStartString + " to " + timeEndString;
					dr[3] = val;
				}
				else
				{
					DateTime timeOne = DateTime.Parse(dataRow[6].ToString());
					DateTime timeTwo = DateTime.Parse(dataRow[7].ToString());
					DateTime timeThree = DateTime.Parse(dataRow[8].ToString());
					DateTime timeFour = DateTime.Parse(dataRow[9].ToString());
					// A slot equal to this value counts as unused and is left out. For example,
					// slots 06:00, unused, 18:00, unused give "At: 06:00, 18:00".
					var dd = new DateTime(1901, 01, 01, 00, 00, 00);
					string frequency = "At: ";
					if (timeOne.Ticks != dd.Ticks)
					{
						frequency += timeOne.ToString("HH:mm");
					}

					if (timeTwo.Ticks != dd.Ticks)
					{
						frequency = frequency + ", " + timeTwo.ToString("HH:mm");
					}

					if (timeThree.Ticks != dd.Ticks)
					{
						frequency = frequency + ", " + timeThree.ToString("HH:mm");
					}

					if (timeFour.Ticks != dd.Ticks)
					{
						frequency = frequency + ", " + timeFour.ToString("HH:mm");
					}
					dr[3] = frequency;
				}

				// A second query per schedule reads its day rows; column 2 of each row holds a day
				// code string that SortAndConcatDays understands.
				int scheduleid = Int32.Parse(dataRow[0].ToString());
				DataTable dt = CommonDatabase.GetScheduleTimeandDays(scheduleid);
				string timeAndDays;
				ArrayList daysList = new ArrayList();
				if (dt.Rows.Count > 0)
				{
					daysList.Clear();
					foreach (DataRow dataRow1 in dt.Rows)
					{
						string time = dataRow1[2].ToString();
						daysList.Add(time);
					}
					timeAndDays = SortAndConcatDays(daysList);
				}
				else
				{
					// "NA" is shown when the schedule has no day rows.
					timeAndDays = "NA";
				}

				dr[4] = timeAndDays;
				// The on-program-start cell must also hold a boolean; it is kept typed so it can
				// be turned into localised yes/no text below.
				dr[5] = (bool)dataRow[12];
				dr[6] = dataRow[13];
				dr[7] = dataRow[14];
				dr[8] = dataRow[15];
				scheduleDetailsDataTable.Rows.Add(dr);
				var aa = (bool)dr[5] ? LanguageStringManager.GetNlsString("yes") : LanguageStringManager.GetNlsString("no");

				// The last cell is the localised run caption, which HighlightRunningSchedules
				// replaces for active rows.
				dataGridView1.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], aa, dr[6], dr[7], dr[8], LanguageStringManager.GetNlsString("run"));
			}
			dataGridView1.Columns[0].HeaderText = LanguageStringManager.GetNlsString("schedule_name");
			dataGridView1.Columns[1].HeaderText = LanguageStringManager.GetNlsString("instrument_tag");
			dataGridView1.Columns[2].HeaderText = LanguageStringManager.GetNlsString("recorder_ip");
			dataGridView1.Columns[3].HeaderText = LanguageStringManager.GetNlsString("frequency");
			dataGridView1.Columns[4].HeaderText = LanguageStringManager.GetNlsString("on");
			dataGridView1.Columns[5].HeaderText = LanguageStringManager.GetNlsString("on_program_start");
			// FillWeight sets relative widths, since the grid uses Fill column sizing.
			dataGridView1.Columns[5].FillWeight = 75;
			dataGridView1.Columns[9].HeaderText = LanguageStringManager.GetNlsString("run");
			dataGridView1.Columns[9].FillWeight = 50;

			// Modify, Delete, Delete All and Run All are enabled only while at least one schedule
			// exists.
			if (_garreriaDataTable.Rows.Count > 0)
			{
				toolStripMenuItemModify.Enabled = true;
				toolStripMenuItemDelete.Enabled = true;
				toolStripMenuItemDeleteAllSchedules.Enabled = true;
				toolStripMenuItemRunAllSchedules.Enabled = true;
			}
			else
			{
				toolStripMenuItemModify.Enabled = false;
				toolStripMenuItemDelete.Enabled = false;
				toolStripMenuItemDeleteAllSchedules.Enabled = false;
				toolStripMenuItemRunAllSchedules.Enabled = false;
			}
			contextMenuStrip1.Refresh();
			// Row headers are numbered from 1 and zero-padded to the number of digits in the row
			// count: with 12 rows, the third row shows "03".
			for (int i = 1; i <= dataGridView1.Rows.Count; i++)
			{
				int widthHeader = (dataGridView1.Rows.Count).ToString(CultureInfo.InvariantCulture).Length;
				dataGridView1.Rows[i - 1].HeaderCell.Value = i.ToString(CultureInfo.InvariantCulture).PadLeft(widthHeader, '0');
			}
			// Called after every refill because Rows.Clear dropped the previous row styles and
			// button captions.
			HighlightRunningSchedules();
		}

		/// <summary>
		/// Turns day codes into a localised, comma-separated list in Sunday-to-Saturday order,
		/// whatever the input order. Names longer than two characters are cut to three. In English,
		/// {"3","1"} gives "Mon, Wed".
		/// </summary>
		private static string SortAndConcatDays(ArrayList daysList)
		{
			// An empty list returns an empty string. A non-empty list must hold at least one code
			// from "0" to "6"; otherwise sortedDays stays empty and the Substring below throws
			// ArgumentOutOfRangeException.
			if (daysList.Count == 0)
			{
				return string.Empty;
			}
			string sortedDays = string.Empty;
			string m = LanguageStringManager.GetNlsString("monday");
			if (m.Length > 2)
			{
				m = m.Substring(0, 3);
			}
			string tue = LanguageStringManager.GetNlsString("tuesday");
			if (tue.Length > 2)
			{
				tue = tue.Substring(0, 3);
			}
			string w = LanguageStringManager.GetNlsString("wednesday");
			if (w.Length > 2)
			{
				w = w.Substring(0, 3);
			}
			string th = LanguageStringManager.GetNlsString("thursday");
			if (th.Length > 2)
			{
				th = th.Substring(0, 3);
			}
			string f = LanguageStringManager.GetNlsString("friday");
			if (f.Length > 2)
			{
				f = f.Substring(0, 3);
			}
			string sa = LanguageStringManager.GetNlsString("saturday");
			if (sa.Length > 2)
			{
				sa = sa.Substring(0, 3);
			}
			string su = LanguageStringManager.GetNlsString("sunday");
			if (su.Length > 2)
			{
				su = su.Substring(0, 3);
			}
			// ArrayList.Contains compares with Equals, so items must be the exact strings "0" to
			// "6"; an integer 1 or a padded " 1" does not match.
			if (daysList.Contains("0"))
			{
				sortedDays = sortedDays + su + ", ";
			}
			if (daysList.Contains("1"))
			{
				sortedDays = sortedDays + m + ", ";
			}
			if (daysList.Contains("2"))
			{
				sortedDays = sortedDays + tue + ", ";
			}
			if (daysList.Contains("3"))
			{
				sortedDays = sortedDays + w + ", ";
			}
			if (daysList.Contains("4"))
			{
				sortedDays = sortedDays + th + ", ";
			}
			if (daysList.Contains("5"))
			{
				sortedDays = sortedDays + f + ", ";
			}
			if (daysList.Contains("6"))
			{
				sortedDays = sortedDays + sa + ", ";
			}
			// Removes the ", " left after the last day name.
			sortedDays = sortedDays.Substring(0, sortedDays.Length - 2);

			return sortedDays;
		}

		/// <summary>
		/// Paints each active row and replaces its run caption: status "1" is green "running", "2"
		/// is green-yellow "downloading", and "3" is yellow "importing". Other status values keep
		/// the default style. It also recomputes scheduleStatus from the rows.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1817:DoNotCallPropertiesThatCloneValuesInLoops")]
		private void HighlightRunningSchedules()
		{
			scheduleStatus = "4";
			int index = 0;
			foreach (DataGridViewRow row in dataGridView1.Rows)
			{
				// The status column is looked up by name, so the designer column named "status"
				// must stay in the grid.
				var cellValue = row.Cells["Status"].Value.ToString();

				if (cellValue.Equals("1"))
				{
					var style = new DataGridViewCellStyle();
					style.BackColor = Color.Green;
					dataGridView1.Rows[index].DefaultCellStyle = style;
					dataGridView1.Rows[index].Cells[9].Value = LanguageStringManager.GetNlsString("running_dot_dot_dot");
					scheduleStatus = cellValue;
				}
				else if (cellValue.Equals("2"))
				{
					var style = new DataGridViewCellStyle();
					style.BackColor = Color.GreenYellow;
					dataGridView1.Rows[index].DefaultCellStyle = style;
					dataGridView1.Rows[index].Cells[9].Value = LanguageStringManager.GetNlsString("downloading_dot_dot_dot");
					scheduleStatus = cellValue;
				}
				else if (cellValue.Equals("3"))
				{
					var style = new DataGridViewCellStyle();
					style.BackColor = Color.Yellow;
					dataGridView1.Rows[index].DefaultCellStyle = style;
					dataGridView1.Rows[index].Cells[9].Value = LanguageStringManager.GetNlsString("importing_dot_dot_dot");
					scheduleStatus = cellValue;
				}
				index++;
			}

			// When no row is active the field becomes "0". That value makes any
			// DownloadFilesClient loop still running on a worker thread stop at its next file.
			if (scheduleStatus.Equals("4"))
			{
				scheduleStatus = "0";
			}
			dataGridView1.Refresh();
		}

		private void dgvScheduleDetails_KeyPress(object sender, KeyPressEventArgs e)
		{
			char pressedChar = e.KeyChar;
		}

		/// <summary>
		/// Dispatches by the item's position in the menu, which follows the AddRange order in
		/// InitializeComponent: 0 Add, 1 Modify, 2 Delete, 3 Delete All, 4 separator, 5 Run All, 6
		/// Refresh. Reordering the items changes which branch runs. Run All also has its own Click
		/// handler.
		/// </summary>
		private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				if (contextMenuStrip1.Items.IndexOf(e.ClickedItem).Equals(0))
				{
					AddNewSchedule();
				}
				else if (contextMenuStrip1.Items.IndexOf(e.ClickedItem).Equals(1))
				{
					ModifySchedule();
				}
				else if (contextMenuStrip1.Items.IndexOf(e.ClickedItem).Equals(2))
				{
					DeleteSchedule(false);
				}
				else if (contextMenuStrip1.Items.IndexOf(e.ClickedItem).Equals(3))
				{
					// Closes the menu before DeleteSchedule shows its confirmation dialog.
					contextMenuStrip1.Visible = false;
					DeleteSchedule(true);
				}
				else if (contextMenuStrip1.Items.IndexOf(e.ClickedItem).Equals(5))
				{
					RefreshScheduleList();
				}
				// The grid is reloaded after every click, whichever branch ran.
				GetSchedules();
			}
			catch (DataException ex)
			{
				WriteToLog("ERR-172002: " + ex.Message);
			}
			// Turns the refresh timer back on, since dataGridView1_MouseDown leaves it enabled
			// only at its end.
			timer1.Enabled = true;
		}

		/// <summary>
		/// Shows the add dialog modally, then reloads the grid and the row-count label; a
		/// DataException is shown as an error box.
		/// </summary>
		private void AddNewSchedule()
		{
			try
			{
				var addSchedule = new AddSchedule();
				addSchedule.ShowDialog();
				RefreshScheduleList();
			}
			catch (DataException ex)
			{
				Utility.ErrorMessageBox(ex.Message);
			}
		}

		/// <summary>
		/// Opens the same dialog in edit mode for the schedule under the last mouse-down. The grid
		/// is reloaded here only when the dialog returns Cancel; the context-menu and timer paths
		/// reload it anyway.
		/// </summary>
		private void ModifySchedule()
		{
			var modifySchedule = new AddSchedule { Mode = DataManagerPro.DataAccess.DTO.Mode.Edit, ScheduleId = _scheduleId };
			if (modifySchedule.ShowDialog() == DialogResult.Cancel)
			{
				GetSchedules();
			}
		}

		/// <summary>
		/// Delete the selected Schedule or all schedules
		/// </summary>
		/// <param name="deleteAll">True to delete all schedules</param>
		public void DeleteSchedule(bool deleteAll)
		{
			// The two modes differ only in their confirmation text until the delete statements are
			// built.
			if (deleteAll)
			{
				string s = LanguageStringManager.GetNlsString("are_u_sure_to_delete_all_the_schedules");
				string aa = LanguageStringManager.GetNlsString("delete_confirmation");
				if (DialogResult.No ==
					 MessageBox.Show(s, aa, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					return;
				}
			}
			else
			{
				string s = LanguageStringManager.GetNlsString("are_u_sure_want_to_delete_the_selected_schedule");
				string aa = LanguageStringManager.GetNlsString("delete_confirmation");
				if (DialogResult.No ==
					 MessageBox.Show(s, aa, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					return;
				}
			}
			// When an administrator is assigned, the delete also needs a verification dialog that
			// returns OK.
			if (!string.IsNullOrEmpty(GlobalData.assignedAdmin))
			{
				var logOnVerify = new LogOnVerify();
				logOnVerify.Text = LanguageStringManager.GetNlsString("login_administrator");
				logOnVerify.Message = LanguageStringManager.GetNlsString("verify_login_dialog_message");

				if (logOnVerify.ShowDialog() != DialogResult.OK)
				{
					return;
				}
			}
			int scheduleId = 0;
			if (_garreriaDataTable.Rows.Count > 0)
			{
				// The id always comes from the selected row's name, in both modes. It needs a
				// selected row, which the full-row, single-select grid normally has once rows
				// exist.
				string schedule = dataGridView1.SelectedRows[0].Cells[0].Value.ToString();
				scheduleId = GetScheduleId(schedule);
				string deleteQuery;
				if (deleteAll)
				{
					deleteQuery = "delete * from Garreria";
				}
				else
				{
					deleteQuery = "delete from Garreria where ScheduleId=" + scheduleId;
				}
				try
				{
					// A failed delete is reported but does not stop the rest of the method.
					CommonDatabase.DeletefromGarreria(deleteQuery);
				}
				catch (Exception ex)
				{
					Utility.ErrorMessageBox(ex.Message);
				}
				if (_garreriaDataTable.Rows.Count == 0)
				{
					toolStripMenuItemModify.Enabled = false;
					toolStripMenuItemDelete.Enabled = false;
					contextMenuStrip1.Refresh();
				}
			}
			// Day rows are deleted only when a nonzero id was found for the selected row.
			// GetScheduleId returns 0 when the name is not in the table.
			if (scheduleId != 0)
			{
				try
				{
					string deleteQuery;
					if (deleteAll)
					{
						deleteQuery = "delete * from ScheduleTimeandDays";
					}
					else
					{
						deleteQuery = "delete from ScheduleTimeandDays where ScheduleId=" + scheduleId;
					}
					CommonDatabase.DeletefromScheduleTimeandDays(deleteQuery);
				}
				catch (DataException ex)
				{
					Utility.ErrorMessageBox(ex.Message);
				}
				catch (Exception ex)
				{
					Utility.ErrorMessageBox(ex.Message);
				}
			}
			// Reloads the grid so the deleted rows disappear and the menu states are set again.
			GetSchedules();
		}

		/// <summary>
		/// Reloads the grid and updates the status-bar count, which GetSchedules alone leaves
		/// unchanged.
		/// </summary>
		private void RefreshScheduleList()
		{
			GetSchedules();
			toolStripStatusLabel1.Text = LanguageStringManager.GetNlsString("total_schedules") +
										 dataGridView1.Rows.Count.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Splits "host:port" at the first colon. With no colon, or a port that does not parse, the
		/// port is 21. "HOST:2121" gives HOST and 2121; "HOST:abc" gives HOST and 21.
		/// </summary>
		private static void GetIPAndPort(string ipPortCombined, out string ip, out int port)
		{
			int pos = ipPortCombined.IndexOf(":", StringComparison.Ordinal);
			if (pos == -1)
			{
				port = 21;
				ip = ipPortCombined;
			}
			else
			{
				ip = ipPortCombined.Substring(0, pos);
				// Takes everything after the colon, so "HOST:21:5" gives the text "21:5", which
				// fails to parse and falls back to 21.
				string tempPort = ipPortCombined.Substring(pos + 1, ipPortCombined.Length - (pos + 1));
				bool parseSuccess = Int32.TryParse(tempPort, out port);
				if (!parseSuccess)
				{
					port = 21;
				}
			}
		}

		/// <summary>
		/// Runs a single schedule when its run button is clicked. It confirms with the user, marks
		/// the row as started, and downloads on a worker thread while the UI thread keeps pumping
		/// messages until that thread ends.
		/// </summary>
		private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Clicks on row or column headers report index -1 and are ignored.
			if (e.ColumnIndex == -1 || e.RowIndex == -1)
			{
				return;
			}
			// Nothing runs unless the protection check passes; its error text is shown only when
			// it is not empty.
			if (!_kc.InstantProtection(Handle))
			{
				if (_kc.ErrStr != "")
					MessageBox.Show(_kc.ErrStr, LanguageStringManager.GetNlsString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Type column1Type = dataGridView1.Columns[e.ColumnIndex].CellType;
			// Only button cells act; the run column at index 9 is the grid's only button column.
			if (column1Type == typeof(DataGridViewButtonCell))
			{
				int currentRowIndex = e.RowIndex;
				string scheduleName = string.Empty;
				string ipPortCombined = string.Empty;
				int port;
				string userName = string.Empty;
				string pwd = string.Empty;
				if (e.ColumnIndex == 9)
				{
					scheduleName = dataGridView1[0, currentRowIndex].Value.ToString();
					ipPortCombined = dataGridView1[2, currentRowIndex].Value.ToString();
					// The schedule is refused while its button shows the running or downloading
					// caption set by HighlightRunningSchedules; the importing caption is not
					// checked.
					if ((string.Compare(dataGridView1[9, currentRowIndex].Value.ToString(), LanguageStringManager.GetNlsString("running_dot_dot_dot"), StringComparison.OrdinalIgnoreCase) == 0) || (string.Compare(dataGridView1[9, currentRowIndex].Value.ToString(), LanguageStringManager.GetNlsString("downloading_dot_dot_dot"), StringComparison.OrdinalIgnoreCase) == 0))
					{
						string a = LanguageStringManager.GetNlsString("already_running");
						string b = LanguageStringManager.GetNlsString("the_schedule_for_the_instrument");
						string c = LanguageStringManager.GetNlsString("is_already_running");
						Utility.InformationMessageBox(b + " " + ipPortCombined + " " + c, a);
						return;
					}
					// User name and password are held encrypted in cells 7 and 8 and are decrypted
					// only when not empty.
					userName = string.IsNullOrEmpty(dataGridView1[7, currentRowIndex].Value.ToString()) ? string.Empty : DecryptEncryptManager.Decrypt(dataGridView1[7, currentRowIndex].Value.ToString());
					pwd = string.IsNullOrEmpty(dataGridView1[8, currentRowIndex].Value.ToString()) ? string.Empty : DecryptEncryptManager.Decrypt(dataGridView1[8, currentRowIndex].Value.ToString());
				}
				// The same variable receives the bare host back, so from here on it no longer
				// holds the port.
				GetIPAndPort(ipPortCombined, out ipPortCombined, out port);
				string deletePrompt = LanguageStringManager.GetNlsString("are_you_sure_to_run_the_schedule");

				deletePrompt = deletePrompt + " " + LanguageStringManager.GetNlsString("schedule_name") + ": " + scheduleName + " " + LanguageStringManager.GetNlsString("ip") + ": " + ipPortCombined;
				string confirmation = LanguageStringManager.GetNlsString("confirmation");
				DialogResult dialogResult = MessageBox.Show(deletePrompt, confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dialogResult == DialogResult.Yes)
				{
					var startEventMessage = LanguageStringManager.GetNlsString("manually_ftp_download_started");
					WriteToGarreriaProLog(startEventMessage + " " + ipPortCombined + ":" + port.ToString(CultureInfo.InvariantCulture));
					// Status 1 is stored before the thread starts so that this refresh, and any
					// timer refresh, paint the row as running.
					CommonDatabase.SetDownloadStatus(ipPortCombined, port, 1);
					GetSchedules();
					// The row is painted again because GetSchedules has just rebuilt every row.
					var style = new DataGridViewCellStyle();
					style.BackColor = Color.Green;
					dataGridView1.Rows[currentRowIndex].DefaultCellStyle = style;

					FTPProperties ftpProperties = new FTPProperties
													  {
														  FTPServer = ipPortCombined,
														  UserID = userName,
														  Password = pwd,
														  Port = port,
														  RecvTimeOut = 30000
													  };
					var thread = new Thread(RunSchedule);
					thread.Start(ftpProperties);
					// Loops while the thread has not reached Stopped. DoEvents keeps the window
					// painting and the timer ticking, but this handler does not return until the
					// download and import finish.
					while (thread.ThreadState != System.Threading.ThreadState.Stopped || thread.ThreadState == System.Threading.ThreadState.Running)
					{
						Application.DoEvents();
					}
					// After the loop the thread is always stopped; the grid is reloaded to show
					// the final status, and the stop is logged.
					if (thread.ThreadState == System.Threading.ThreadState.Stopped)
					{
						GetSchedules();
						var stopEvrntMessage = LanguageStringManager.GetNlsString("manually_ftp_download_stopped");
						WriteToGarreriaProLog(stopEvrntMessage + " " + ipPortCombined + ":" + port.ToString(CultureInfo.InvariantCulture));
					}
				}
			}
		}

		/// <summary>
		/// Writes the message on its own line and closes the application log at once, so the file
		/// is not held open between messages.
		/// </summary>
		private static void WriteToLog(string message)
		{
			LogManager.ApplicationLog.Write(message, true);
			LogManager.ApplicationLog.CloseLogFile();
		}


		/// <summary>
		/// Chooses which listing to search. It tries /Flash_Disk and stops at SM500.cfg or
		/// A305.cfg; other known configuration files set a flag but the scan goes on. If none was
		/// found it lists /Flash_Disk2, and an empty listing falls back to /Configuration. The
		/// final folder and listing go to SearchInInternalStorage.
		/// </summary>
		private string GetFtpArchiveFileLocation(FtpClient ftpClient)
		{
			_sm500Found = false;
			_a305Found = false;
			_otherConfigfound = false;
			string ftpPath = "/Flash_Disk";
			DataTable dtInternalFileDetails = ftpClient.GetList(ftpPath);
			string secondaryStorageFilePath = string.Empty;

			if (dtInternalFileDetails != null && dtInternalFileDetails.Rows.Count > 0)
			{
				foreach (DataRow dataRow in dtInternalFileDetails.Rows)
				{
					// Column 1 of an FTP listing row holds the file name; all names are compared
					// without regard to case.
					if (string.Compare(dataRow.ItemArray[1].ToString(), "SM500.cfg", StringComparison.OrdinalIgnoreCase) == 0)
					{
						_sm500Found = true;
						break;
					}

					if (string.Compare(dataRow.ItemArray[1].ToString(), "A305.cfg", StringComparison.OrdinalIgnoreCase) == 0)
					{
						_a305Found = true;
						break;
					}

					//For the units without SM500 or A305 config files but other different config files and no Flash_Disk2
					if (string.Compare(dataRow.ItemArray[1].ToString(), "SM1000.cfg", StringComparison.OrdinalIgnoreCase) == 0
						|| string.Compare(dataRow.ItemArray[1].ToString(), "SM2000.cfg", StringComparison.OrdinalIgnoreCase) == 0
						|| string.Compare(dataRow.ItemArray[1].ToString(), "SM3000.cfg", StringComparison.OrdinalIgnoreCase) == 0
						|| string.Compare(dataRow.ItemArray[1].ToString(), "NAVIGATOR600.cfg", StringComparison.OrdinalIgnoreCase) == 0
						|| string.Compare(dataRow.ItemArray[1].ToString(), "AZTEC600.cfg", StringComparison.OrdinalIgnoreCase) == 0
						|| string.Compare(dataRow.ItemArray[1].ToString(), "A310.cfg", StringComparison.OrdinalIgnoreCase) == 0
						|| string.Compare(dataRow.ItemArray[1].ToString(), "A320.cfg", StringComparison.OrdinalIgnoreCase) == 0
						|| string.Compare(dataRow.ItemArray[1].ToString(), "A330.cfg", StringComparison.OrdinalIgnoreCase) == 0)
					{
						_otherConfigfound = true;
					}
				}
			}

			// /Flash_Disk2 is tried only when none of the configuration files was found in
			// /Flash_Disk.
			if (!_sm500Found && !_a305Found && !_otherConfigfound)
			{
				ftpPath = "/Flash_Disk2";
				dtInternalFileDetails = ftpClient.GetList(ftpPath);
			}

			if (dtInternalFileDetails != null)
			{
				// A listing with no rows moves on to /Configuration; a null listing skips this
				// step and is passed on unchanged.
				if (dtInternalFileDetails.Rows.Count == 0)
				{
					ftpPath = "/Configuration";
					dtInternalFileDetails = ftpClient.GetList(ftpPath);
				}
			}

			//Check files in Internal storage first
			var availableDeviceFilePath = SearchInInternalStorage(ref secondaryStorageFilePath, dtInternalFileDetails, ftpPath);

			// Returns field 4 of the first matching DeviceN app-setting entry, or an empty string;
			// RunSchedule uses this value as the folder to download from.
			return availableDeviceFilePath;
		}

		/// <summary>
		/// Checks the configured devices in order and returns the first whose file name appears in
		/// the listing and whose folder equals the listed folder without its first character
		/// ("/Flash_Disk" becomes "Flash_Disk").
		/// </summary>
		private static string SearchInInternalStorage(ref string searchFile, DataTable dtInternalFileDetails, string folderPath)
		{
			string backupFolderPath =
			   folderPath.Contains("/") ? folderPath.Substring(1) : folderPath;

			// DeviceToLook holds the count N of entries Device1 to DeviceN. It must be present and
			// numeric, or int.Parse throws.
			int retryCount = int.Parse(ConfigurationManager.AppSettings["DeviceToLook"],
												   CultureInfo.InvariantCulture);
			for (int i = 1; i <= retryCount; i++)
			{
				var deviceConfigDetails = ConfigurationManager.AppSettings["Device" + i.ToString(CultureInfo.InvariantCulture)];
				// Each entry is comma-separated with at least five fields: [0] file to find, [3]
				// folder whose first character is dropped, [4] value returned. Entry
				// "A.cfg,x,y,/Flash_Disk,B" matches folder "/Flash_Disk" with A.cfg listed and
				// returns "B".
				searchFile = deviceConfigDetails.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[0];
				var defaultBackupFolderPath =
					deviceConfigDetails.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[3].Substring(1);
				var secondaryStorageFile = deviceConfigDetails.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[4];

				if (dtInternalFileDetails != null)
				{
					for (int index = 0; index < dtInternalFileDetails.Rows.Count; index++)
					{
						if (string.Compare(dtInternalFileDetails.Rows[index][1].ToString(), searchFile,
										   StringComparison.OrdinalIgnoreCase) == 0
							&& string.Compare(backupFolderPath, defaultBackupFolderPath,
										   StringComparison.OrdinalIgnoreCase) == 0)
						{
							// Both conditions must hold: a listed name equal to the entry's file,
							// and the entry's folder equal to the listed folder.
							return secondaryStorageFile;
						}
					}
				}
			}

			// No match among all N entries, or a null listing, gives an empty string.
			return string.Empty;
		}

		/// <summary>
		/// Starts a worker thread for every idle schedule, pausing three seconds between starts.
		/// Unlike CellClick, it does not wait for the threads to finish.
		/// </summary>
		private void RunAllSchedules()
		{
			if (!_kc.InstantProtection(Handle))
			{
				if (_kc.ErrStr != "")
					MessageBox.Show(_kc.ErrStr, LanguageStringManager.GetNlsString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Ensures the helper processes run and then ends ServiceManagerEx, the same order
			// RunSchedule uses.
			StartService();
			Utility.KillProcess("ServiceManagerEx");
			string s = LanguageStringManager.GetNlsString("download_started_all");
			WriteToGarreriaProLog(s);
			string ipPortCombined;
			int port;
			foreach (DataGridViewRow row in dataGridView1.Rows)
			{
				ipPortCombined = row.Cells[2].Value.ToString();
				GetIPAndPort(ipPortCombined, out ipPortCombined, out port);
			}
			foreach (DataGridViewRow row in dataGridView1.Rows)
			{
				// Only rows whose status is "0" or empty are started; rows already running,
				// downloading or importing are skipped.
				if (string.Compare(row.Cells[6].Value.ToString(), "0", StringComparison.OrdinalIgnoreCase) == 0 ||
							  string.IsNullOrEmpty(row.Cells[6].Value.ToString()))
				{
					// A schedule is started only while the GarreriaPro process is running; the
					// check is made again just before the thread starts.
					if (Utility.CheckProcessExist("GarreriaPro"))
					{
						ipPortCombined = row.Cells[2].Value.ToString();
						var userName = string.IsNullOrEmpty(row.Cells["UserName"].Value.ToString()) ? string.Empty : DecryptEncryptManager.Decrypt(row.Cells["UserName"].Value.ToString());
						var pwd = string.IsNullOrEmpty(row.Cells["Password"].Value.ToString()) ? string.Empty : DecryptEncryptManager.Decrypt(row.Cells["Password"].Value.ToString());

						GetIPAndPort(ipPortCombined, out ipPortCombined, out port);

						// Marks the schedule as started before its thread runs, so the next
						// refresh paints it as running.
						CommonDatabase.SetDownloadStatus(ipPortCombined, port, 1);

						GetSchedules();
						var style = new DataGridViewCellStyle();
						style.BackColor = Color.Green;
						row.DefaultCellStyle = style;

						FTPProperties ftpProperties = new FTPProperties
														  {
															  FTPServer = ipPortCombined,
															  UserID = userName,
															  Password = pwd,
															  Port = port,
															  RecvTimeOut = 0
														  };
						if (Utility.CheckProcessExist("GarreriaPro"))
						{
							// Each thread is named after its host and kept in GlobalData._threads;
							// nothing here joins it.
							var thread = new Thread(RunSchedule) { Name = ipPortCombined };
							GlobalData._threads.Add(thread);
							thread.Start(ftpProperties);
						}
						// Three seconds separate thread starts; DoEvents below keeps the window
						// responsive between rows.
						Thread.Sleep(3000);
					}
					Application.DoEvents();
				}
			}
		}

		/// <summary>
		/// Builds a listing of the valid instrument files in a folder and one level of its
		/// subfolders. Files from a subfolder are named "sub/file". Deeper folders are not read.
		/// </summary>
		private static DataTable ListFilesFromSubFolders(ref FtpClient ftpClient, string folder)
		{
			DataTable dtFilesAndDirectory = new DataTable();
			// Columns mirror the FTP listing layout: 0 type, 1 name, 2 path, 3 date, 4 size.
			// DownloadFilesClient reads columns 1, 3 and 4 by position.
			dtFilesAndDirectory.Columns.Add(new DataColumn("FileType", typeof(int)));
			dtFilesAndDirectory.Columns.Add(new DataColumn("FileName", typeof(string)));
			dtFilesAndDirectory.Columns.Add(new DataColumn("FilePath", typeof(string)));
			dtFilesAndDirectory.Columns.Add(new DataColumn("CreatedDate", typeof(string)));
			dtFilesAndDirectory.Columns.Add(new DataColumn("FileSize", typeof(int)));

			//Getting Parent directory files list as data table
			DataTable parentDirectoryFiles = ftpClient.GetList(folder);

			// A null or empty parent listing is returned unchanged, so callers must handle null as
			// well as zero rows.
			if (parentDirectoryFiles == null || parentDirectoryFiles.Rows.Count == 0)
			{
				return parentDirectoryFiles;
			}
			foreach (DataRow dataRow in parentDirectoryFiles.Rows)
			{
				var fileName = dataRow[1].ToString();
				var fileType = int.Parse(dataRow[0].ToString());
				var firstFilePath = dataRow[2].ToString();
				// 2 - A directory, 1 - A file
				if (fileType == 1)
				{
					if (IsValidInstrumentFile(fileName))
					{
						dtFilesAndDirectory.ImportRow(dataRow);
					}
				}
				else if (fileType == 2)// Check the folder has files
				{
					//Process subdirectory
					var subDirectoryFiles = ftpClient.GetList(folder + firstFilePath);
					if (subDirectoryFiles == null)
						continue;
					foreach (DataRow dr in subDirectoryFiles.Rows)
					{
						var subFileName = dr[1].ToString();
						var subFileType = int.Parse(dr[0].ToString());
						if (subFileType == 1)
						{
							if (IsValidInstrumentFile(subFileName))
							{
								var newRow = dtFilesAndDirectory.NewRow();
								newRow[0] = dr[0];
								// Subfolder files keep their parent's name as a prefix, so the
								// download path becomes folder/sub/file.
								newRow[1] = fileName + @"/" + dr[1];
								newRow[2] = dr[2];
								newRow[3] = dr[3];
								newRow[4] = dr[4];
								dtFilesAndDirectory.Rows.Add(newRow);
							}
						}
					}
				}
			}
			return dtFilesAndDirectory;
		}

		/// <summary>
		/// Thread entry point; the argument must be FTPProperties. It connects, finds the archive
		/// folder, lists files, downloads them and imports them, setting the schedule's status to 0
		/// on every handled failure and after the import.
		/// </summary>
		internal void RunSchedule(object ftpProp)
		{
			// New threads do not inherit the UI culture, so it is copied here so that localised
			// log strings match the UI.
			if (GlobalData.globalCultureInfo != null)
			{
				Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
			}
			StartService();
			Utility.KillProcess("ServiceManagerEx");
			var properties = (FTPProperties)ftpProp;
			var ftpClient = new FtpClient(properties);
			WriteToGarreriaProLog(LanguageStringManager.GetNlsString("Connecting_to") + " " +
							 properties.FTPServer + ":" + properties.Port.ToString(CultureInfo.InvariantCulture));

			string errorString;
			// A status of 0 means failure. A failure with no error text is retried once after
			// three seconds; a failure with text is not retried.
			int status = ftpClient.Connect(out errorString);
			if (status == 0 && string.IsNullOrEmpty(errorString))
			{
				Thread.Sleep(3000);
				status = ftpClient.Connect(out errorString);
			}

			if (status == 0)
			{
				CommonDatabase.SetDownloadStatus(properties.FTPServer, properties.Port, 0);
				string messageHeader = LanguageStringManager.GetNlsString("connection_failed");
				string message = messageHeader + ". " + errorString;
				WriteToGarreriaProLog("ERR-172103: " + message + "." + properties.FTPServer + ":" +
								 properties.Port.ToString(CultureInfo.InvariantCulture));
				// Failures are only logged during Run All; a single run also shows a message box
				// from this worker thread.
				if(!_isRunningAll)
					Utility.ErrorMessageBox(message, messageHeader);

				return;
			}
			string folder = GetFtpArchiveFileLocation(ftpClient);
			//Log file information is in folder
			DataTable folderContentDataTable;
			bool isPRIDERIXSchedule = false;
			// PRIDERIX devices are matched by the enum name. Their archive path comes from a
			// copied device file and must differ from the PRIDERIXInternalFlash setting. The
			// PRIDERIXArchivepath setting is then appended, and the listing includes subfolders.
			if (string.Compare(folder, PredefinedDevices.PRIDERIX200.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
			{
				isPRIDERIXSchedule = true;
				folder = Utility.CopyPRIDERIXFileSpecifiesArchiveFilePath(ConfigurationManager.AppSettings["PRIDERIXSecondaryStoragefile"], ftpClient, properties.FTPServer);
				if (!string.IsNullOrEmpty(folder) && string.Compare(folder, ConfigurationManager.AppSettings["PRIDERIXInternalFlash"], StringComparison.OrdinalIgnoreCase) != 0)
				{
					//path of the folder containing the files to be imported
					folder += ConfigurationManager.AppSettings["PRIDERIXArchivepath"];
				}
				else
				{
					CommonDatabase.SetDownloadStatus(properties.FTPServer, properties.Port, 0);
					string messageHeader = LanguageStringManager.GetNlsString("failed_to_retrieve_secondary_storage_path");
					WriteToGarreriaProLog("ERR-172003: " + messageHeader + ": " +
									 properties.FTPServer);
					return;
				}
				folderContentDataTable = ListFilesFromSubFolders(ref ftpClient, folder);
			}
			else
				folderContentDataTable = ftpClient.GetList(folder);


			// Without a listing nothing can be downloaded, so the status is reset and the failure
			// logged.
			if (folderContentDataTable == null || folderContentDataTable.Rows.Count == 0)
			{
				CommonDatabase.SetDownloadStatus(properties.FTPServer, properties.Port, 0);
				string messageHeader = LanguageStringManager.GetNlsString("failed_to_retrieve_file_list");
				WriteToGarreriaProLog("ERR-172003: " + messageHeader + ": " +
								 properties.FTPServer);
				return;
			}

			// An error message longer than nine characters is taken as a broken connection: it is
			// cleared, the user is told, and the run ends with status 0 whatever button the user
			// picks.
			if (ftpClient.ErrorMessage.Length > 9)
			{
				ftpClient.ErrorMessage = string.Empty;
				string message = LanguageStringManager.GetNlsString("device_disconnected_question");
				string messageHeader = LanguageStringManager.GetNlsString("connection_broken");
				MessageBox.Show(message, messageHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
				CommonDatabase.SetDownloadStatus(properties.FTPServer, properties.Port, 0);
				return;
			}
			try
			{
				WriteToGarreriaProLog(LanguageStringManager.GetNlsString("starting_to_download_from") + " " + properties.FTPServer + ":" + properties.Port.ToString(CultureInfo.InvariantCulture));
				var downloadedFiles = DownloadFilesClient(properties, ref ftpClient, folderContentDataTable, folder, isPRIDERIXSchedule);
				// An empty result, which DownloadFilesClient also returns when nothing was new,
				// leads to one more full attempt after three seconds.
				if (downloadedFiles != null && downloadedFiles.Count == 0)
				{
					Thread.Sleep(3000);
					downloadedFiles = DownloadFilesClient(properties, ref ftpClient, folderContentDataTable, folder, isPRIDERIXSchedule);
				}
				// Imports from parallel schedules share GlobalData.mainDbConnection and
				// _fileImporter, so this static lock lets only one thread import at a time.
				lock (DbConnectionLocker)
				{
					GlobalData.mainDbConnection = DatabaseManager.OpenDatabaseConnection();
					ImportFiletoDB(downloadedFiles);

					CommonDatabase.SetDownloadStatus(properties.FTPServer, properties.Port, 0);
					if (downloadedFiles != null && downloadedFiles.Count > 0)
					{
						WriteToGarreriaProLog(LanguageStringManager.GetNlsString("garreria_download_successful_for") + " " + properties.FTPServer);

						WriteToGarreriaProLog(LanguageStringManager.GetNlsString("file_import_completed_for") + " " + properties.FTPServer);
					}
					else
					{
						WriteToGarreriaProLog(LanguageStringManager.GetNlsString("file_download_unsuccessful_for_the_device") + " " + properties.FTPServer);
					}
					DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
				}
			}
			catch (Exception ex)
			{
				Utility.ErrorMessageBox(ex.Message);
			}
		}

		/// <summary>
		/// Downloads one probe file to find the instrument's serial number and folder. It then
		/// fetches every valid file that is missing locally or differs in size or timestamp, and
		/// retries failed files once after reconnecting. It returns the local paths of the files it
		/// saved.
		/// </summary>
		private ArrayList DownloadFilesClient(FTPProperties ftpProperties, ref FtpClient ftpClient, DataTable folderContentDataTable, string folder, bool isPRIDERIXSchedule)
		{
			CommonDatabase.SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, 2);
			// The smallest non-empty valid file is downloaded to the temp folder first, only so
			// its header can be read.
			var file = FindSmallestFile(folderContentDataTable);
			bool relogin = true;

			ArrayList newFiles = new ArrayList();
			ArrayList copiedFiles = new ArrayList();
			string errorString = string.Empty;
			string path1 = string.Empty;
			string path;
			int status = 0;
			if (!string.IsNullOrEmpty(file))
			{
				if (isPRIDERIXSchedule)
				{
					string[] fileSplit = file.Split(new[] { '/' });
					// PRIDERIX names can be "sub/file"; only the second segment is kept, so
					// "sub/log.dat" is saved as "log.dat".
					var fileSplitLength = fileSplit.Length == 1 ? fileSplit[0] : fileSplit[1];

					path1 = Path.GetTempPath() + "\\" + fileSplitLength;
				}
				else
					path1 = Path.GetTempPath() + "\\" + file;
				path = folder + "/" + file;
				try
				{
					status = ftpClient.DownLoadFile(path, path1);
				}
				catch (Exception e)
				{
					WriteToGarreriaProLog(e.Message);
				}
			}
			if (status > 0)
			{
				string deviceName;
				string databaseLocation = DataManagerPro.DataAccess.DTO.DatabaseParameters.databaseLocation;

				// Encrypted PRIDERIX logs need their own header reader; every other type goes
				// through FileHeaderManager.
				ArchivedFileTypes archivedFileType = FileTypeChecker.CheckFileType(path1);

				if (archivedFileType == ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile ||
					archivedFileType == ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile ||
					archivedFileType == ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile ||
					archivedFileType == ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile)
				{
					var rvgfile = new PRIDERIXLogFileHeader(path1);
					deviceName = rvgfile.InstrumentSerialNumber;
					rvgfile.CloseFiles();
				}
				else
				{
					var deviceLogFile = new Classes.FileHeaderManager(path1);
					deviceName = deviceLogFile.InstrumentSerialNumber;
					deviceLogFile.CloseFiles();
				}
				string deviceFolder;
				if (!string.IsNullOrEmpty(deviceName))
				{
					// Slashes in the serial become underscores so it forms one folder name:
					// "AB/12" gives FTPDownload\AB_12.
					deviceName = deviceName.Replace("/", "_");
					deviceName += @"\";
					deviceFolder = databaseLocation + @"\FTPDownload\" + deviceName + @"\";
				}
				else
				{
					// With no serial, files go straight into the FTPDownload folder.
					deviceFolder = databaseLocation + @"\FTPDownload\";
				}
				DirectoryInfo devicefolderDirectory = new DirectoryInfo(deviceFolder);
				if (!devicefolderDirectory.Exists)
					devicefolderDirectory.Create();

				foreach (DataRow dataRow in folderContentDataTable.Rows)
				{
					// Stops when a grid refresh on the UI thread has found no active schedule.
					if (scheduleStatus.Equals("0"))
						break;
					var fileName = dataRow[1].ToString();
					if (IsValidInstrumentFile(fileName))
					{
						var strFileSize = dataRow[4].ToString();
						var fileSize = Int32.Parse(strFileSize);
						var strDate = dataRow[3].ToString();
						// Remote dates are parsed with the invariant culture, so the listing must
						// use a format that culture accepts.
						DateTime dateModified = DateTime.Parse(strDate, CultureInfo.InvariantCulture);
						if (isPRIDERIXSchedule)
						{
							string[] fileSplit = fileName.Split(new[] { '/' });
							var fileSplitLength = fileSplit.Length == 1 ? fileSplit[0] : fileSplit[1];
							path = deviceFolder + fileSplitLength;
						}
						else
							path = deviceFolder + fileName;
						// A file is downloaded when it is missing locally, when its size differs
						// from the listing, or when its size matches but its write time differs
						// from the listed date. Otherwise it is skipped.
						if (!File.Exists(path))
						{
							path1 = folder + @"/" + fileName;
							try
							{
								status = ftpClient.DownLoadFile(path1, path);
							}
							catch (Exception exception)
							{
								Utility.ErrorMessageBox(exception.Message);
							}

							// -2 means the server stopped responding: the loop ends and no
							// reconnect is tried.
							if (status == -2)
							{
								relogin = false;
								WriteToGarreriaProLog(ftpProperties.FTPServer + " :" + LanguageStringManager.GetNlsString("server_is_unable_to_respond"));
								break;
							}
							if (status > 0)
							{
								newFiles.Add(path);
								// Stamping the remote date on the local copy makes the next run
								// find equal times and skip the file.
								SetLastModifiedTime(path, dateModified);
							}
							else
							{
								// Any other failure is queued by remote name for one more try
								// after reconnecting.
								copiedFiles.Add(fileName);
							}
						}
						else if (File.Exists(path))
						{
							FileInfo fileInfo = new FileInfo(path);
							var size = fileInfo.Length;
							if (size != fileSize)
							{
								path1 = folder + @"/" + fileName;
								try
								{
									status = ftpClient.DownLoadFile(path1, path);
								}
								catch (Exception e)
								{
									Utility.ErrorMessageBox(e.Message);
								}
								if (status == -2)
								{
									relogin = false;
									WriteToGarreriaProLog(ftpProperties.FTPServer + " :" + LanguageStringManager.GetNlsString("server_is_unable_to_respond"));
									break;
								}
								else if (status > 0)
								{
									newFiles.Add(path);
									SetLastModifiedTime(path, dateModified);
								}
								else
								{
									copiedFiles.Add(fileName);
								}
							}
							else
							{
								if (dateModified != fileInfo.LastWriteTime)
								{
									path1 = folder + @"/" + fileName;
									try
									{
										status = ftpClient.DownLoadFile(path1, path);
									}
									catch (Exception e)
									{
										Utility.ErrorMessageBox(e.Message);
									}
									if (status == -2)
									{
										relogin = false;
										WriteToGarreriaProLog(ftpProperties.FTPServer + " :" + LanguageStringManager.GetNlsString("server_is_unable_to_respond"));
										break;
									}
									else if (status > 0)
									{
										newFiles.Add(path);
										SetLastModifiedTime(path, dateModified);
									}
									else
									{
										copiedFiles.Add(fileName);
									}
								}
							}
						}
					}
				}
				// Queued files are retried once on a fresh connection, unless the server stopped
				// responding.
				if (copiedFiles.Count > 0)
				{
					if (relogin)
					{
						ftpClient.Disconnect();
						try
						{
							status = ftpClient.Connect(out errorString);
						}
						catch (Exception ex)
						{
							Utility.ErrorMessageBox(ex.Message);
						}
						if (status > 0)
						{
							foreach (string filepath in copiedFiles)
							{
								if (scheduleStatus.Equals("0"))
									break;
								if (IsValidInstrumentFile(filepath))
								{
									path1 = folder + @"/" + filepath;

									if (isPRIDERIXSchedule)
									{
										string[] fileSplit = filepath.Split(new[] { '/' });
										var fileSplitLength = fileSplit.Length == 1 ? fileSplit[0] : fileSplit[1];
										path = deviceFolder + fileSplitLength;
									}
									else
										path = deviceFolder + filepath;

									try
									{
										status = ftpClient.DownLoadFile(path1, path);
									}
									catch (Exception ex)
									{
										Utility.ErrorMessageBox(ex.Message);
									}
									if (status == -2)
									{
										WriteToGarreriaProLog(ftpProperties.FTPServer + " :" + LanguageStringManager.GetNlsString("server_is_unable_to_respond"));
										break;
									}
									if (status <= 0)
									{
										WriteToGarreriaProLog(LanguageStringManager.GetNlsString("download_fail") + " - " + filepath);
									}
									else
									{
										newFiles.Add(path);
										string strDate = string.Empty;
										// The listing is searched again by name to find the remote
										// date for the retried file.
										foreach (DataRow dataRow in folderContentDataTable.Rows)
										{
											string fName1 = dataRow[1].ToString();
											if (fName1 == filepath)
											{
												strDate = dataRow[3].ToString();
												break;
											}
										}
										if (strDate != string.Empty)
										{
											DateTime dateModified = DateTime.Parse(strDate, CultureInfo.InvariantCulture);
											SetLastModifiedTime(path, dateModified);
										}
									}
								}
							}
						}
						else
						{
							CommonDatabase.SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, 0);
							WriteToGarreriaProLog("ERR-172499: " + scheduleName + " - " +
											 LanguageStringManager.GetNlsString("reconnect_fail") + " - " + errorString);
						}
					}
				}
			}
			else
			{
				// When the probe download failed, only the -2 case resets the status and logs;
				// both paths return the empty list.
				if (status == -2)
				{
					CommonDatabase.SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, 0);
					WriteToGarreriaProLog(ftpProperties.FTPServer + " :" + LanguageStringManager.GetNlsString("server_is_unable_to_respond"));
					return newFiles;
				}
			}
			return newFiles;
		}


		/// <summary>
		/// Sets the local file's write time so that later runs can compare it with the remote date.
		/// </summary>
		private void SetLastModifiedTime(string path1, DateTime dateModified)
		{
			File.SetLastWriteTime(path1, dateModified);
		}

		/// <summary>
		/// Starts the ServiceController process when it is not running, showing an error box if it
		/// cannot start. In both branches it then makes sure GarreriaPro runs through
		/// StartGarreriaService.
		/// </summary>
		private void StartService()
		{
			if (!CheckProcessExist("ServiceController"))
			{
				try
				{
					Process.Start("ServiceController");
				}
				catch (FileNotFoundException)
				{
					string message = LanguageStringManager.GetNlsString("problem_starting_ftspro_controller");
					string messageHeader = LanguageStringManager.GetNlsString("start_failed");
					Utility.ErrorMessageBox(message, messageHeader);
				}
				catch (Win32Exception)
				{
					string message = LanguageStringManager.GetNlsString("problem_starting_ftspro_controller");
					string messageHeader = LanguageStringManager.GetNlsString("start_failed");
					Utility.ErrorMessageBox(message, messageHeader);
				}

				if (!CheckProcessExist("GarreriaPro"))
				{
					StartGarreriaService();
				}
			}
			else
			{
				if (!CheckProcessExist("GarreriaPro"))
				{
					StartGarreriaService();
				}
			}
		}

		/// <summary>
		/// Process names are given without ".exe"; any one matching process counts.
		/// </summary>
		private static bool CheckProcessExist(string processName)
		{
			var processes = Process.GetProcessesByName(processName);
			if (processes.Length >= 1)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Only when no GarreriaPro process exists and the "ftspro" Windows service is stopped or
		/// paused does it launch ServiceManagerEx.exe from the startup folder with "start", then
		/// wait one second. ServiceController throws InvalidOperationException when the service is
		/// not installed; every failure is shown as a localised error box.
		/// </summary>
		private void StartGarreriaService()
		{
			try
			{
				if (Process.GetProcessesByName("GarreriaPro").Length <= 0)
				{
					var ctl = new ServiceController("ftspro");
					if (ctl.Status == ServiceControllerStatus.Stopped || ctl.Status == ServiceControllerStatus.Paused)
					{
						var fullPath = Application.StartupPath + @"\ServiceManagerEx.exe";
						System.Diagnostics.Process.Start(fullPath, "start");
						Thread.Sleep(1000);
						if (Process.GetProcessesByName("GarreriaPro").Length <= 0)
						{
							var status = ctl.Status;
						}
					}
				}
			}
			catch (Win32Exception win32Exception)
			{
				string messageHeader = LanguageStringManager.GetNlsString("ftspro_start_failed");
				Utility.ErrorMessageBox(win32Exception.Message, messageHeader);
			}
			catch (FileNotFoundException fileno)
			{
				string messageHeader = LanguageStringManager.GetNlsString("ftspro_start_failed");
				Utility.ErrorMessageBox(fileno.Message, messageHeader);
			}
			catch (InvalidOperationException invalidOperationException)
			{
				string messageHeader = LanguageStringManager.GetNlsString("ftspro_start_failed");
				Utility.ErrorMessageBox(invalidOperationException.Message, messageHeader);
			}
			catch
			{
				string messageHeader = LanguageStringManager.GetNlsString("ftspro_start_failed");
				string message = LanguageStringManager.GetNlsString("unknown_error");
				Utility.ErrorMessageBox(message, messageHeader);
			}
		}

		/// <summary>
		/// Returns the name of the smallest valid file with a size above zero, seeded from row 0,
		/// so the table must have a row. Sizes 500 (row 0), 300, 0, 120 give the 120 file. Row 0 is
		/// the result only when no smaller valid non-zero file follows.
		/// </summary>
		private static string FindSmallestFile(DataTable fileListTable)
		{
			int fileSize = Int32.Parse(fileListTable.Rows[0][4].ToString());
			string file = fileListTable.Rows[0][1].ToString();
			foreach (DataRow row in fileListTable.Rows)
			{
				var fileName = row[1].ToString();
				if (!IsValidInstrumentFile(fileName)) continue;
				var strSize = row[4].ToString();
				int fileSize1 = Int32.Parse(strSize);
				if (!(fileSize1 < fileSize) || fileSize1 == 0) continue;
				fileSize = fileSize1;
				file = fileName;
			}
			return file;
		}

		/// <summary>
		/// Settings, calibration and full configuration files are excluded; every other type,
		/// including unrecognised ones, counts as valid.
		/// </summary>
		private static bool IsValidInstrumentFile(string fileName)
		{
			var fileType = FileTypeChecker.CheckFileType(fileName);
			if (fileType == ArchivedFileTypes.SettingsFile ||
				fileType == ArchivedFileTypes.CalibrationFile ||
				fileType == ArchivedFileTypes.FullConfigurationFile)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Shared by Write and CloseLogFile across all threads; WriteToGarreriaProLog opens and
		/// closes it for each message while holding Locker.
		/// </summary>
		private static FileStream _slFileStream;

		/// <summary>
		/// Imports each downloaded path in order, skipping invalid or empty names. An exception
		/// stops the remaining files and is shown as an error box.
		/// </summary>
		private void ImportFiletoDB(ArrayList downloadedFiles)
		{
			try
			{
				foreach (object o in downloadedFiles)
				{
					string file = o.ToString();
					if (!IsValidInstrumentFile(file) || string.IsNullOrEmpty(file))
						continue;
					ImportFiletoDB(file);
				}
			}
			catch (Exception ex)
			{
				Utility.ErrorMessageBox(ex.Message);
			}
		}

		/// <summary>
		/// Opens a connection for this file only and closes it afterwards. The copy method is
		/// chosen by file type: PRIDERIX alarm and totalizer files, PRIDERIX audit and batch files,
		/// or everything else.
		/// </summary>
		private void ImportFiletoDB(string file)
		{
			if (!string.IsNullOrEmpty(file))
			{
				_fileImporter.Connection = DatabaseManager.OpenDatabaseConnection();
				string errorreason;
				try
				{
					_fileImporter.SourceFile = file;
					bool filecopied;
					FileInfo fileInfo = new FileInfo(file);
					_fileImporter.FileSize = fileInfo.Length;
					bool isStoreAtDefaultLocation;
					switch (FileTypeChecker.CheckFileType(_fileImporter.SourceFile))
					{
						case ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile:
						case ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile:
							filecopied = _fileImporter.CopyPRIDERIXAlarmTotalizerFileToDestination(out errorreason, out isStoreAtDefaultLocation);
							break;
						case ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile:
						case ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile:
							filecopied = _fileImporter.CopyPRIDERIXAuditBatchFileToDestination(out errorreason, out isStoreAtDefaultLocation);
							break;
						default:
							filecopied = _fileImporter.CopyFileToDestination(out errorreason, out isStoreAtDefaultLocation);
							break;
					}
					// A failed copy is logged with its reason and does not stop the following
					// files.
					if (!filecopied)
					{
						WriteToGarreriaProLog(LanguageStringManager.GetNlsString("file_import_failed") + " " + file + " " + LanguageStringManager.GetNlsString("import_failed") + " - " + errorreason);
					}
				}
				catch (Exception ex)
				{
					errorreason = ex.Message;
					WriteToGarreriaProLog(LanguageStringManager.GetNlsString("file_import_failed") + " " + file + " " + LanguageStringManager.GetNlsString("import_failed") + " - " + errorreason);
				}
				DatabaseManager.CloseDatabaseConnection(_fileImporter.Connection);
			}
		}
		#endregion Private Methods

		#region Timer and Key event

		private void ShowAllSchedules_KeyDown(object sender, KeyEventArgs e)
		{
			// F5 reloads the grid and the status-bar count.
			if (e.KeyCode == Keys.F5)
			{
				RefreshScheduleList();
			}
		}

		/// <summary>
		/// Reloads the grid and restores the selected row index. If the list has shrunk past it,
		/// the first row is selected: with row index 6 selected and 5 rows left, row 0 is selected.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			int currentSelectedRow = -1;
			if (dataGridView1.SelectedRows.Count > 0)
			{
				currentSelectedRow = dataGridView1.SelectedRows[0].Index;
			}
			GetSchedules();
			// The designer sets no Interval, so the first tick uses the default of 100 ms; from
			// then on ticks are ten seconds apart.
			timer1.Interval = 10000;
			if (dataGridView1.Rows.Count == 0)
			{
				return;
			}
			if (dataGridView1.Rows.Count < currentSelectedRow + 1)
			{
				dataGridView1.Rows[0].Selected = true;
			}
			else if (currentSelectedRow >= 0)
			{
				dataGridView1.Rows[currentSelectedRow].Selected = true;
			}
		}

		/// <summary>
		/// Pauses the refresh timer while it reads the row under the pointer, so a refresh cannot
		/// rebuild the rows mid-handler. Right clicks select the row as well, so context-menu
		/// actions use the row under the pointer.
		/// </summary>
		private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
		{
			timer1.Enabled = false;
			var ht = dataGridView1.HitTest(e.X, e.Y);
			if (ht.Type == DataGridViewHitTestType.Cell)
			{
				dataGridView1.Rows[ht.RowIndex].Selected = true;

				var schedule = dataGridView1.Rows[ht.RowIndex].Cells[0].Value.ToString();
				_scheduleId = GetScheduleId(schedule);
			}
			else
			{
				// Outside a cell, the current selection is used, or the first row when nothing is
				// selected.
				if (dataGridView1.SelectedRows.Count > 0)
				{
					var schedule = dataGridView1.SelectedRows[0].Cells[0].Value.ToString();
					_scheduleId = GetScheduleId(schedule);
				}
				else if (dataGridView1.Rows.Count > 0)
				{
					var schedule = dataGridView1.Rows[0].Cells[0].Value.ToString();
					_scheduleId = GetScheduleId(schedule);
				}
			}
			timer1.Enabled = true;
		}

		/// <summary>
		/// Finds the id by schedule name through the table's default view, doubling single quotes
		/// so the filter parses ("a'b" becomes 'a''b'). With no match, Rows[0] throws
		/// IndexOutOfRangeException and the result is 0.
		/// </summary>
		private int GetScheduleId(string schedule)
		{
			try
			{
				DataView dv = _garreriaDataTable.DefaultView;
				dv.RowFilter = "ScheduleName='" + schedule.Replace("'", "''") + "'";
				var dataTable = dv.ToTable();
				var scheduleId = Int32.Parse(dataTable.Rows[0][0].ToString());
				return scheduleId;
			}
			catch (IndexOutOfRangeException)
			{
				return 0;
			}
		}

		private void toolStripMenuItemRunAllSchedules_Click(object sender, EventArgs e)
		{
			string message = LanguageStringManager.GetNlsString("are_u_sure_to_run_all_the_schedules_now");
			string header = LanguageStringManager.GetNlsString("confirmation");
			if (DialogResult.Yes == (MessageBox.Show(message, header, MessageBoxButtons.YesNo, MessageBoxIcon.Question)))
			{
				// RunAllSchedules returns once every thread has started, so the flag covers the
				// start of each thread's run.
				_isRunningAll = true;
				RunAllSchedules();
				_isRunningAll = false;
			}
		}
		#endregion Timer and Key event

		private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
		}

		/// <summary>
		/// A left double-click on a cell opens the edit dialog for the schedule chosen by the
		/// preceding mouse-down; right-button double-clicks are ignored.
		/// </summary>
		private void dataGridView1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				return;
			}
			var ht = dataGridView1.HitTest(e.X, e.Y);
			if (ht.Type == DataGridViewHitTestType.Cell)
			{
				ModifySchedule();
			}
		}
		/// <summary>
		/// Serialises GarreriaPro log writes from the UI thread and every worker thread.
		/// </summary>
		private static readonly object Locker = new object();
		/// <summary>
		/// Held during each import in RunSchedule so that only one thread uses the shared database
		/// connection and importer at a time.
		/// </summary>
		private static readonly object DbConnectionLocker = new object();
		/// <summary>
		/// Appends a timestamped line to GarreriaPro.log under the common application data folder.
		/// The stream is opened, written and closed while holding Locker, so no handle stays open
		/// between messages.
		/// </summary>
		private static void WriteToGarreriaProLog(string message)
		{
			bool lockTaken = false;
			try
			{
				// The lockTaken form lets the finally block call Exit only if the lock was
				// actually acquired.
				Monitor.Enter(Locker, ref lockTaken);
				var aaFtpproFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				var applicationFolderPath = aaFtpproFolderPath + @"\DataManagerPro\GarreriaPro.log";
				Write(applicationFolderPath, message, true);
				CloseLogFile();
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(Locker);
				}
			}
		}

		/// <summary>
		/// Closing also sets the field to null, so the next Write opens the file again.
		/// </summary>
		public static void CloseLogFile()
		{
			if (_slFileStream != null)
			{
				_slFileStream.Close();
				_slFileStream = null;
			}
		}


		private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlScheduleDetails;
		/// <summary>
		/// Second grid whose columns bind by DataPropertyName; the methods here fill only
		/// dataGridView1.
		/// </summary>
		private System.Windows.Forms.DataGridView dgvScheduleDetails;
		private System.Windows.Forms.DataGridViewTextBoxColumn scheduleNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn unitIPAddressDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn instrumentTagDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn userNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn instrumentTypeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn scheduledOnDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn firstTransferDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn secondTransferDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn thirdTransferDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn fourthTransferDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn hourlyDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn hourlyStartDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn hourlyEndDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn onProgramStartDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn fileListDataGridViewTextBoxColumn;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemModify;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRefresh;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAdd;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDeleteAllSchedules;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRunAllSchedules;
		private System.Windows.Forms.DataGridViewTextBoxColumn scheduleName;
		private System.Windows.Forms.DataGridViewTextBoxColumn instrumentTag;
		private System.Windows.Forms.DataGridViewTextBoxColumn IPAddress;
		private System.Windows.Forms.DataGridViewTextBoxColumn frequency;
		private System.Windows.Forms.DataGridViewTextBoxColumn On;
		private System.Windows.Forms.DataGridViewTextBoxColumn onProgramStart;
		private System.Windows.Forms.DataGridViewTextBoxColumn status;
		private System.Windows.Forms.DataGridViewTextBoxColumn userName;
		private System.Windows.Forms.DataGridViewTextBoxColumn password;
		private System.Windows.Forms.DataGridViewButtonColumn run;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container, which owns the context menu and the
			// timer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The order of dataGridView1's columns and of the context-menu items sets
		/// the indexes that GetSchedules, CellClick and contextMenuStrip1_ItemClicked rely on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowAllSchedules));
			this.pnlScheduleDetails = new System.Windows.Forms.Panel();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemModify = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDeleteAllSchedules = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemRunAllSchedules = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.dgvScheduleDetails = new System.Windows.Forms.DataGridView();
			this.scheduleNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.unitIPAddressDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.instrumentTagDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.userNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.instrumentTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.scheduledOnDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.firstTransferDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.secondTransferDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.thirdTransferDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.fourthTransferDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.hourlyDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.hourlyStartDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.hourlyEndDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.onProgramStartDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.fileListDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.scheduleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.instrumentTag = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.IPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.frequency = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.On = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.onProgramStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.status = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.userName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.password = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.run = new System.Windows.Forms.DataGridViewButtonColumn();
			this.pnlScheduleDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvScheduleDetails)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlScheduleDetails
			// 
			this.pnlScheduleDetails.Controls.Add(this.dataGridView1);
			this.pnlScheduleDetails.Controls.Add(this.dgvScheduleDetails);
			resources.ApplyResources(this.pnlScheduleDetails, "pnlScheduleDetails");
			this.pnlScheduleDetails.Name = "pnlScheduleDetails";
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.scheduleName,
			this.instrumentTag,
			this.IPAddress,
			this.frequency,
			this.On,
			this.onProgramStart,
			this.status,
			this.userName,
			this.password,
			this.run});
			this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
			resources.ApplyResources(this.dataGridView1, "dataGridView1");
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
			this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
			this.dataGridView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDoubleClick);
			this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
			this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemAdd,
			this.toolStripMenuItemModify,
			this.toolStripMenuItemDelete,
			this.toolStripMenuItemDeleteAllSchedules,
			this.toolStripMenuItem1,
			this.toolStripMenuItemRunAllSchedules,
			this.toolStripMenuItemRefresh});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
			// 
			// toolStripMenuItemAdd
			// 
			this.toolStripMenuItemAdd.Name = "toolStripMenuItemAdd";
			resources.ApplyResources(this.toolStripMenuItemAdd, "toolStripMenuItemAdd");
			// 
			// toolStripMenuItemModify
			// 
			resources.ApplyResources(this.toolStripMenuItemModify, "toolStripMenuItemModify");
			this.toolStripMenuItemModify.Name = "toolStripMenuItemModify";
			// 
			// toolStripMenuItemDelete
			// 
			resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			// 
			// toolStripMenuItemDeleteAllSchedules
			// 
			this.toolStripMenuItemDeleteAllSchedules.Name = "toolStripMenuItemDeleteAllSchedules";
			resources.ApplyResources(this.toolStripMenuItemDeleteAllSchedules, "toolStripMenuItemDeleteAllSchedules");
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// toolStripMenuItemRunAllSchedules
			// 
			this.toolStripMenuItemRunAllSchedules.Name = "toolStripMenuItemRunAllSchedules";
			resources.ApplyResources(this.toolStripMenuItemRunAllSchedules, "toolStripMenuItemRunAllSchedules");
			this.toolStripMenuItemRunAllSchedules.Click += new System.EventHandler(this.toolStripMenuItemRunAllSchedules_Click);
			// 
			// toolStripMenuItemRefresh
			// 
			this.toolStripMenuItemRefresh.Name = "toolStripMenuItemRefresh";
			resources.ApplyResources(this.toolStripMenuItemRefresh, "toolStripMenuItemRefresh");
			// 
			// dgvScheduleDetails
			// 
			this.dgvScheduleDetails.AllowUserToAddRows = false;
			this.dgvScheduleDetails.AllowUserToDeleteRows = false;
			this.dgvScheduleDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvScheduleDetails.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.scheduleNameDataGridViewTextBoxColumn,
			this.unitIPAddressDataGridViewTextBoxColumn,
			this.instrumentTagDataGridViewTextBoxColumn,
			this.userNameDataGridViewTextBoxColumn,
			this.instrumentTypeDataGridViewTextBoxColumn,
			this.scheduledOnDataGridViewTextBoxColumn,
			this.firstTransferDataGridViewTextBoxColumn,
			this.secondTransferDataGridViewTextBoxColumn,
			this.thirdTransferDataGridViewTextBoxColumn,
			this.fourthTransferDataGridViewTextBoxColumn,
			this.hourlyDataGridViewCheckBoxColumn,
			this.hourlyStartDataGridViewTextBoxColumn,
			this.hourlyEndDataGridViewTextBoxColumn,
			this.onProgramStartDataGridViewCheckBoxColumn,
			this.fileListDataGridViewTextBoxColumn});
			this.dgvScheduleDetails.ContextMenuStrip = this.contextMenuStrip1;
			resources.ApplyResources(this.dgvScheduleDetails, "dgvScheduleDetails");
			this.dgvScheduleDetails.Name = "dgvScheduleDetails";
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
			this.dgvScheduleDetails.RowsDefaultCellStyle = dataGridViewCellStyle2;
			this.dgvScheduleDetails.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvScheduleDetails.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvScheduleDetails_KeyPress);
			// 
			// scheduleNameDataGridViewTextBoxColumn
			// 
			this.scheduleNameDataGridViewTextBoxColumn.DataPropertyName = "ScheduleName";
			resources.ApplyResources(this.scheduleNameDataGridViewTextBoxColumn, "scheduleNameDataGridViewTextBoxColumn");
			this.scheduleNameDataGridViewTextBoxColumn.Name = "scheduleNameDataGridViewTextBoxColumn";
			// 
			// unitIPAddressDataGridViewTextBoxColumn
			// 
			this.unitIPAddressDataGridViewTextBoxColumn.DataPropertyName = "UnitIPAddress";
			resources.ApplyResources(this.unitIPAddressDataGridViewTextBoxColumn, "unitIPAddressDataGridViewTextBoxColumn");
			this.unitIPAddressDataGridViewTextBoxColumn.Name = "unitIPAddressDataGridViewTextBoxColumn";
			// 
			// instrumentTagDataGridViewTextBoxColumn
			// 
			this.instrumentTagDataGridViewTextBoxColumn.DataPropertyName = "InstrumentTag";
			resources.ApplyResources(this.instrumentTagDataGridViewTextBoxColumn, "instrumentTagDataGridViewTextBoxColumn");
			this.instrumentTagDataGridViewTextBoxColumn.Name = "instrumentTagDataGridViewTextBoxColumn";
			// 
			// userNameDataGridViewTextBoxColumn
			// 
			this.userNameDataGridViewTextBoxColumn.DataPropertyName = "UserName";
			resources.ApplyResources(this.userNameDataGridViewTextBoxColumn, "userNameDataGridViewTextBoxColumn");
			this.userNameDataGridViewTextBoxColumn.Name = "userNameDataGridViewTextBoxColumn";
			// 
			// instrumentTypeDataGridViewTextBoxColumn
			// 
			this.instrumentTypeDataGridViewTextBoxColumn.DataPropertyName = "InstrumentType";
			resources.ApplyResources(this.instrumentTypeDataGridViewTextBoxColumn, "instrumentTypeDataGridViewTextBoxColumn");
			this.instrumentTypeDataGridViewTextBoxColumn.Name = "instrumentTypeDataGridViewTextBoxColumn";
			// 
			// scheduledOnDataGridViewTextBoxColumn
			// 
			this.scheduledOnDataGridViewTextBoxColumn.DataPropertyName = "ScheduledOn";
			resources.ApplyResources(this.scheduledOnDataGridViewTextBoxColumn, "scheduledOnDataGridViewTextBoxColumn");
			this.scheduledOnDataGridViewTextBoxColumn.Name = "scheduledOnDataGridViewTextBoxColumn";
			// 
			// firstTransferDataGridViewTextBoxColumn
			// 
			this.firstTransferDataGridViewTextBoxColumn.DataPropertyName = "FirstTransfer";
			resources.ApplyResources(this.firstTransferDataGridViewTextBoxColumn, "firstTransferDataGridViewTextBoxColumn");
			this.firstTransferDataGridViewTextBoxColumn.Name = "firstTransferDataGridViewTextBoxColumn";
			// 
			// secondTransferDataGridViewTextBoxColumn
			// 
			this.secondTransferDataGridViewTextBoxColumn.DataPropertyName = "SecondTransfer";
			resources.ApplyResources(this.secondTransferDataGridViewTextBoxColumn, "secondTransferDataGridViewTextBoxColumn");
			this.secondTransferDataGridViewTextBoxColumn.Name = "secondTransferDataGridViewTextBoxColumn";
			// 
			// thirdTransferDataGridViewTextBoxColumn
			// 
			this.thirdTransferDataGridViewTextBoxColumn.DataPropertyName = "ThirdTransfer";
			resources.ApplyResources(this.thirdTransferDataGridViewTextBoxColumn, "thirdTransferDataGridViewTextBoxColumn");
			this.thirdTransferDataGridViewTextBoxColumn.Name = "thirdTransferDataGridViewTextBoxColumn";
			// 
			// fourthTransferDataGridViewTextBoxColumn
			// 
			this.fourthTransferDataGridViewTextBoxColumn.DataPropertyName = "FourthTransfer";
			resources.ApplyResources(this.fourthTransferDataGridViewTextBoxColumn, "fourthTransferDataGridViewTextBoxColumn");
			this.fourthTransferDataGridViewTextBoxColumn.Name = "fourthTransferDataGridViewTextBoxColumn";
			// 
			// hourlyDataGridViewCheckBoxColumn
			// 
			this.hourlyDataGridViewCheckBoxColumn.DataPropertyName = "Hourly";
			resources.ApplyResources(this.hourlyDataGridViewCheckBoxColumn, "hourlyDataGridViewCheckBoxColumn");
			this.hourlyDataGridViewCheckBoxColumn.Name = "hourlyDataGridViewCheckBoxColumn";
			// 
			// hourlyStartDataGridViewTextBoxColumn
			// 
			this.hourlyStartDataGridViewTextBoxColumn.DataPropertyName = "HourlyStart";
			resources.ApplyResources(this.hourlyStartDataGridViewTextBoxColumn, "hourlyStartDataGridViewTextBoxColumn");
			this.hourlyStartDataGridViewTextBoxColumn.Name = "hourlyStartDataGridViewTextBoxColumn";
			// 
			// hourlyEndDataGridViewTextBoxColumn
			// 
			this.hourlyEndDataGridViewTextBoxColumn.DataPropertyName = "HourlyEnd";
			resources.ApplyResources(this.hourlyEndDataGridViewTextBoxColumn, "hourlyEndDataGridViewTextBoxColumn");
			this.hourlyEndDataGridViewTextBoxColumn.Name = "hourlyEndDataGridViewTextBoxColumn";
			// 
			// onProgramStartDataGridViewCheckBoxColumn
			// 
			this.onProgramStartDataGridViewCheckBoxColumn.DataPropertyName = "OnProgramStart";
			resources.ApplyResources(this.onProgramStartDataGridViewCheckBoxColumn, "onProgramStartDataGridViewCheckBoxColumn");
			this.onProgramStartDataGridViewCheckBoxColumn.Name = "onProgramStartDataGridViewCheckBoxColumn";
			// 
			// fileListDataGridViewTextBoxColumn
			// 
			this.fileListDataGridViewTextBoxColumn.DataPropertyName = "FileList";
			resources.ApplyResources(this.fileListDataGridViewTextBoxColumn, "fileListDataGridViewTextBoxColumn");
			this.fileListDataGridViewTextBoxColumn.Name = "fileListDataGridViewTextBoxColumn";
			// 
			// statusStrip1
			// 
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Name = "statusStrip1";
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
			// 
			// toolStripStatusLabel1
			// 
			resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
			this.toolStripStatusLabel1.BackColor = System.Drawing.Color.Red;
			this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// scheduleName
			// 
			this.scheduleName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.scheduleName.Frozen = true;
			resources.ApplyResources(this.scheduleName, "scheduleName");
			this.scheduleName.Name = "scheduleName";
			this.scheduleName.ReadOnly = true;
			// 
			// instrumentTag
			// 
			this.instrumentTag.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.instrumentTag.Frozen = true;
			resources.ApplyResources(this.instrumentTag, "instrumentTag");
			this.instrumentTag.Name = "instrumentTag";
			this.instrumentTag.ReadOnly = true;
			// 
			// IPAddress
			// 
			this.IPAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			resources.ApplyResources(this.IPAddress, "IPAddress");
			this.IPAddress.Name = "IPAddress";
			this.IPAddress.ReadOnly = true;
			// 
			// frequency
			// 
			resources.ApplyResources(this.frequency, "frequency");
			this.frequency.Name = "frequency";
			this.frequency.ReadOnly = true;
			// 
			// On
			// 
			resources.ApplyResources(this.On, "On");
			this.On.Name = "On";
			this.On.ReadOnly = true;
			// 
			// onProgramStart
			// 
			resources.ApplyResources(this.onProgramStart, "onProgramStart");
			this.onProgramStart.Name = "onProgramStart";
			this.onProgramStart.ReadOnly = true;
			// 
			// status
			// 
			resources.ApplyResources(this.status, "status");
			this.status.Name = "status";
			this.status.ReadOnly = true;
			// 
			// userName
			// 
			resources.ApplyResources(this.userName, "userName");
			this.userName.Name = "userName";
			this.userName.ReadOnly = true;
			// 
			// password
			// 
			resources.ApplyResources(this.password, "password");
			this.password.Name = "password";
			this.password.ReadOnly = true;
			// 
			// run
			// 
			resources.ApplyResources(this.run, "run");
			this.run.Name = "run";
			this.run.ReadOnly = true;
			// 
			// ShowAllSchedules
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.pnlScheduleDetails);
			this.Name = "ShowAllSchedules";
			this.ShowInTaskbar = false;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.ShowAllSchedules_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ShowAllSchedules_KeyDown);
			this.pnlScheduleDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvScheduleDetails)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
