/*
 * Lets the user pick channels from a tree of instruments, process groups and channels, and turns
 * each checked channel into a row of a trace list table. On load, the form builds the tree from
 * the database and checks the channels already named in the trace list given to the constructor.
 * Pressing OK clears that table and rebuilds it from the checked channels: LoadFiles calls
 * GetCheckedChannels, which calls AddRowToDataTable for each accepted channel. Each row is filled
 * from the header of the last file listed for that channel, read through a CSV, binary analog or
 * binary digital parser, plus colour, filter, date and range values read from the files on disk.
 * At most 24 traces are accepted per load, and the caller reads the result back from DtTraceList
 * and chartSettingsUIInfo.
 */
namespace DataManagerProfessional.UI
{
    using DataManagerPro.BusinessLogic.DTO;
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Source Data Class
    /// </summary>
    public partial class SourceData : Form
    {
        /// <summary>
        /// The csv analog file parser instance
        /// </summary>
        private Classes.CsvAnalogFileParser csvAnalogParser = null;

        /// <summary>
        /// The total trace count
        /// </summary>
        private int totalTraceCount = 0;

        /// <summary>
        /// The ole database connection
        /// </summary>
        private OleDbConnection oleDbConnection = null;

        /// <summary>
        /// The number of traces
        /// </summary>
        private long numberOfTraces = 1;

        /// <summary>
        /// Chart name written into the ChartName column of every row that AddRowToDataTable builds.
        /// </summary>
        internal string ChartName;

        /// <summary>
        /// The root node
        /// </summary>
        private Telerik.WinControls.UI.RadTreeNode rootNode = new Telerik.WinControls.UI.RadTreeNode("Instruments");

        /// <summary>
        /// The dt trace list
        /// </summary>
        internal DataTable DtTraceList = new DataTable();

        /// <summary>
        /// Chart settings shared with the caller; AddRowToDataTable loads them when they are null
        /// and writes each trace's colour into their colour collection.
        /// </summary>
        public ChartSettingsUIInfo chartSettingsUIInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="SourceData"/> class.
        /// </summary>
        public SourceData(string chartName, System.Data.DataTable dataTableTraceList, ref DataManagerPro.BusinessLogic.DTO.ChartSettingsUIInfo _chartSettingsUIInfo)
        {
            // The designer controls must exist before the tree is cleared and the root node is
            // added below.
            this.InitializeComponent();
            this.ChartName = chartName;
            // Works on a copy, so the caller's table is untouched while the dialog is open; the
            // caller must read DtTraceList to get the result.
            DtTraceList = dataTableTraceList.Copy();
            this.tvChannelTree.Nodes.Clear();
            // The root caption comes from the language strings, so it replaces the fixed caption
            // given in the field initializer.
            string instrumentTag = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("instruments");
            this.rootNode = new Telerik.WinControls.UI.RadTreeNode(instrumentTag);
            this.tvChannelTree.Nodes.Add(rootNode);
            this.chartSettingsUIInfo = _chartSettingsUIInfo;
        }

        /// <summary>
        /// Handles the KeyDown event of the SourceData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void SourceData_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A checks the root; with tri-state mode on, the check spreads to every
            // instrument, group and channel below it. KeyPreview on the form lets this work while
            // the tree has focus.
            if (e.Control && e.KeyCode == Keys.A)
            {
                this.tvChannelTree.Nodes[0].Checked = true;
            }

            // Ctrl+D clears the root and so every node under it, which also disables OK through
            // the checked-changed handler.
            if (e.Control && e.KeyCode == Keys.D)
            {
                this.tvChannelTree.Nodes[0].Checked = false;
            }
        }

        /// <summary>
        /// Handles the Load event of the SourceData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SourceData_Load(object sender, EventArgs e)
        {
            // Sets the title first; RefillChannelInfo later overwrites the title with the
            // instruments caption, so that caption is the one shown.
            this.SetLabels();

            // A caller may pass a table with no columns; it is given the standard trace list
            // columns so that AddRowToDataTable can fill rows by column name.
            if (this.DtTraceList.Columns.Count == 0)
            {
                this.DtTraceList = Classes.HiDataChartHelper.CreateTraceListTableStructure().Clone();
            }

            // Counts rows through the default view, so any row filter on that view limits the
            // count.
            System.Data.DataView dv = this.DtTraceList.DefaultView;
            DataTable dt = dv.ToTable();
            this.numberOfTraces = dt.Rows.Count;

            // Builds the tree and then checks the channels already present in DtTraceList, so the
            // dialog opens showing the current selection.
            this.RefillChannelInfo();
            this.tvChannelTree.Nodes[0].Expand();
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Disabled so it cannot be clicked again while loading; LoadFiles enables it again
            // when it finishes.
            this.buttonOK.Enabled = false;
            this.statusStrip1.Visible = true;

            Cursor = Cursors.WaitCursor;

            this.toolStripStatusLabel1.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("reading_file_header_dot_dot_dot");
            // Matches the 24-trace limit in GetCheckedChannels: one step per accepted trace fills
            // the bar.
            this.toolStripProgressBar1.Maximum = 24;

            // Lets the status strip and label repaint before the blocking load starts. Because the
            // button's DialogResult is OK, a modal dialog closes after this handler returns.
            Application.DoEvents();
            this.LoadFiles();

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Loads the files.
        /// </summary>
        private void LoadFiles()
        {
            // The rebuilt list replaces the previous one, and TraceIDs start again at 1.
            this.DtTraceList.Rows.Clear();
            // Reset together with the rows because GetCheckedChannels compares this count with the
            // 24-trace limit.
            totalTraceCount = 0;

            // The connection stays open only while the checked channels are read and is closed
            // right after.
            this.oleDbConnection = DataManagerPro.DataAccess.DatabaseManager.OpenDatabaseConnection();

            Classes.DataManager dataMgr = new Classes.DataManager();
            dataMgr.CSVParserInstance = this.csvAnalogParser;

            // All rows are added here; the connection must already be open for the database
            // lookups this triggers.
            this.GetCheckedChannels();

            DataManagerPro.DataAccess.DatabaseManager.CloseDatabaseConnection(this.oleDbConnection);

            // Restores the controls that btnOk_Click changed before the load.
            this.buttonOK.Enabled = true;
            this.statusStrip1.Visible = false;
        }

        /// <summary>
        /// Adds the row to data table.
        /// </summary>
        /// <param name="fileHeader">The file header.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileNamesList">The file names list.</param>
        /// <param name="channelNo">The channel no.</param>
        /// <param name="chHeaderPos">The ch header pos.</param>
        private void AddRowToDataTable(DataManagerPro.BusinessLogic.DTO.DataFileHeader fileHeader, string fileName, System.Collections.ArrayList fileNamesList, int channelNo, int chHeaderPos)
        {
            // Builds one trace row from a parsed file header; chHeaderPos picks the channel entry
            // in ChannelHeaderData, and channelNo picks the channel inside the files.
            System.Data.DataRow row = DtTraceList.NewRow();

            row["ChartName"] = this.ChartName;

            // Add trace ID
            int tempID = DtTraceList.Rows.Count + 1;
            // TraceID is the 1-based position of the new row: with 2 rows already in the table,
            // the new row gets 3.
            row["TraceID"] = tempID;
            // Add instrument tag
            row["InstrumentTag"] = fileHeader.InstrumentTag;
            // Add instrument serial no
            row["SerialNumber"] = fileHeader.InstrumentSerialNumber;
            // Add process group
            row["PG"] = fileHeader.ProcessGroupName;
            // Add channel tag
            row["ChannelTag"] = fileHeader.ChannelHeaderData[chHeaderPos].Tag;
            // Add file name
            row["FileName"] = fileName;

            // Add trace loaded flag
            row["FileLoaded"] = "0";
            // Add file names list
            row["FileList"] = fileNamesList;
            // add unit for channel
            row["Units"] = fileHeader.ChannelHeaderData[chHeaderPos].Unit;
            // Add color
            row["Color"] = string.Empty;

            #region Trace Color Handling

            //Create temporary HiDataChart object for getting associated traces color
            HiDataChart tempHiDataChartObj = new HiDataChart();
            //Get the filetype
            Byte[] headerBuffer = new Byte[470];
            // Reads the first 470 bytes of the file; the byte at offset 1 selects how the trace
            // colour is found.
            FileStream fs = new FileStream(fileName, System.IO.FileMode.Open, FileAccess.Read, System.IO.FileShare.Read);
            fs.Read(headerBuffer, 0, 470);
            // Only the single byte at offset 1 is used as the format value.
            Int16 fileFormat = System.Convert.ToInt16(headerBuffer[1]);
            fs.Close();

            //Read Setting to get the color for the trace
            if (this.chartSettingsUIInfo.chartSettings == null)
            {
                // Settings are loaded only once and are then shared with the caller through
                // chartSettingsUIInfo.
                this.chartSettingsUIInfo.chartSettings = tempHiDataChartObj.DeserializeChartSettings();
            }

            // For format 8, the colour code is the 32-bit integer stored at offset 464 of the
            // header buffer.
            if (fileFormat == 8)
            {
                // Find the color
                int color = Convert.ToInt32(System.BitConverter.ToInt32(headerBuffer, 464));
                // Codes 26 and 27 take the default palette colour at the new row's position, and
                // that colour goes only into the chart settings.
                if (color == 26 || color == 27)
                {
                    // Fills the temporary chart's traceColor list before it is indexed by the
                    // current row count.
                    tempHiDataChartObj.AddTraceColors();
                    if (this.chartSettingsUIInfo.chartSettings != null)
                    {
                        // Indexes the colour collection by the row count before this row is added,
                        // which is the row's 0-based position.
                        this.chartSettingsUIInfo.chartSettings.TraceColorCollection[DtTraceList.Rows.Count].traceColor = Convert.ToInt32(tempHiDataChartObj.traceColor[DtTraceList.Rows.Count]);
                    }
                }
                else if (Enum.IsDefined(typeof(DataManagerPro.BusinessLogic.ENUMS.PRIDERIX.PRIDERIXTraceColorType), color))
                {
                    // Any other code that the enum defines is mapped to its enum name, and that
                    // name is looked up as a named system colour.
                    DataManagerPro.BusinessLogic.ENUMS.PRIDERIX.PRIDERIXTraceColorType colorType = (DataManagerPro.BusinessLogic.ENUMS.PRIDERIX.PRIDERIXTraceColorType)color;
                    String colorName = colorType.ToString();
                    // FromName returns a colour for any string; for a name that is not a known
                    // colour, its ARGB value comes out as 0.
                    Color traceColor = System.Drawing.Color.FromName(colorName);
                    row["ColorValue"] = traceColor.ToArgb();

                    if (this.chartSettingsUIInfo.chartSettings != null)
                    {
                        // Stores the same ARGB value in the settings slot for this row's 0-based
                        // position.
                        this.chartSettingsUIInfo.chartSettings.TraceColorCollection[DtTraceList.Rows.Count].traceColor = traceColor.ToArgb();
                    }
                }
            }
            else
            {

                // Files of other formats take a colour from the default palette, chosen by the
                // row's 1-based position.
                tempHiDataChartObj.AddTraceColors();
                // Uses the 1-based position, for example 3 for the third row, while the colour
                // collection above uses a 0-based index.
                Color channelColor = tempHiDataChartObj.GetChannelColor(DtTraceList.Rows.Count + 1);
                row["ColorValue"] = channelColor.ToArgb();
            }

            #endregion

            // Add width
            row["Width"] = "1";
            // New traces start with location 0 and are not marked as having a changed file type.
            row["Location"] = 0;
            row["IsFileTypeChanged"] = false;

            //Get Filter
            var binParser = new Classes.ArchiveFileParser();
            // The filter type is read from the file passed in, for this row's channel number.
            row["FilterType"] = (int)binParser.GetFilterType(fileName, channelNo);

            //Get End Date
            Classes.FileHeaderManager fileHManager = new Classes.FileHeaderManager(fileName);
            // The end date comes from the file passed in, which GetCheckedChannels picks as the
            // last entry of the list.
            row["EndDate"] = fileHManager.RecordEndDate;  
            fileHManager.CloseFiles();

            //Get Start Date
            fileName = (string)fileNamesList[0];
            // Reuses fileName to open the first file of the list, so the start date comes from the
            // first file and the end date from the last.
            fileHManager = new Classes.FileHeaderManager(fileName);
            // RecordStartDate is passed to the DateTime constructor that takes a single long, so
            // it is read as ticks.
            row["StartDate"] = new System.DateTime(fileHManager.RecordStartDate);
            fileHManager.CloseFiles();
            
            // calculate the range
            double rangeLow, rangeHigh;
            // Gets the lowest and highest engineering values across every file of the channel.
            GetRange(fileHeader, fileNamesList, channelNo, out rangeLow, out rangeHigh);

            if (fileHeader.ChannelHeaderData[chHeaderPos].IsLogScale)
            {
                // A log-scale channel's range is 1E-9 .. 1E9, whatever the files hold.
                rangeLow = System.Math.Pow(10, -9);
                // Both values replace what GetRange found, so the computed range is dropped for
                // log-scale channels.
                rangeHigh = System.Math.Pow(10, 9);
                // Format "0.00E+00" writes 1E-9 as "1.00E-09" and 1E9 as "1.00E+09".
                row["RangeLow"] = rangeLow.ToString("0.00E+00");
                row["RangeHigh"] = rangeHigh.ToString("0.00E+00");
                row["OriginalRangeLow"] = rangeLow.ToString("0.00E+00");
                row["OriginalRangeHigh"] = rangeHigh.ToString("0.00E+00");
            }
            else
            {
                // Invariant culture keeps a dot as the decimal mark whatever the user's locale is,
                // for example "-5.5".
                row["RangeLow"] = rangeLow.ToString(System.Globalization.CultureInfo.InvariantCulture);
                row["RangeHigh"] = rangeHigh.ToString(System.Globalization.CultureInfo.InvariantCulture);
                row["OriginalRangeLow"] = rangeLow.ToString(System.Globalization.CultureInfo.InvariantCulture);
                row["OriginalRangeHigh"] = rangeHigh.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // Digital channels show their two state tags instead of numbers, and the original
            // range holds the off tag as low and the on tag as high, replacing the numbers set
            // above.
            if (fileHeader.ChannelHeaderData[chHeaderPos].ChannelType == ChannelType.Digital)
            {
                // For example, an on tag "Open" and an off tag "Closed" give "Open/Closed".
                row["Range"] = fileHeader.ChannelHeaderData[chHeaderPos].OnTag + "/" + fileHeader.ChannelHeaderData[chHeaderPos].OffTag;
                row["OriginalRangeLow"] = fileHeader.ChannelHeaderData[chHeaderPos].OffTag;
                row["OriginalRangeHigh"] = fileHeader.ChannelHeaderData[chHeaderPos].OnTag;
            }
            else
            {
                // Analog ranges are shown as low and high joined by " - ", for example "-5 - 150".
                row["Range"] = row["RangeLow"] + " - " + row["RangeHigh"];
            }

            row["ChannelType"] = fileHeader.ChannelHeaderData[chHeaderPos].ChannelType;
            row["ChannelName"] = fileHeader.ChannelHeaderData[chHeaderPos].ChannelName;

            // totalTraceCount follows the row count so that the 24-trace limit sees this row at
            // once.
            DtTraceList.Rows.Add(row);
            this.totalTraceCount = DtTraceList.Rows.Count;
        }

        /// <summary>
        /// Gets the range of the channel over all its files.
        /// </summary>
        /// <param name="fileHeader">The file header.</param>
        /// <param name="fileNamesList">The file names list.</param>
        /// <param name="channelNo">The channel no.</param>
        /// <param name="rangeLow">The lowest value.</param>
        /// <param name="rangeHigh">The highest value.</param>
        private static void GetRange(DataManagerPro.BusinessLogic.DTO.DataFileHeader fileHeader, System.Collections.ArrayList fileNamesList, int channelNo, out double rangeLow, out double rangeHigh)
        {
            // calculate the range
            rangeLow = 9999;
            // Starts from 9999 and -9999 so that the first file's values replace both bounds,
            // unless its low is at least 9999 or its high is at most -9999.
            rangeHigh = -9999;
            // Takes the minimum low and the maximum high over all files: lows of -5 and 0 with
            // highs of 100 and 150 give a range of -5 to 150.
            for (int index = 0; index < fileNamesList.Count; index++)
            {
                // Each file gets its own header manager, which is closed before the next file is
                // opened.
                string localFileName = (string)fileNamesList[index];

                Classes.FileHeaderManager fileManagerInstance = new Classes.FileHeaderManager(localFileName);
                float lowValue = fileManagerInstance.EngLowCSV(channelNo);
                if (lowValue < rangeLow)
                {
                    // Going through a string turns the float into a double with its short printed
                    // value, so 0.1f becomes 0.1 and not 0.100000001490116.
                    rangeLow = System.Convert.ToDouble(Convert.ToString(lowValue));
                }

                float highValue = fileManagerInstance.EngHighCSV(channelNo);
                if (highValue > rangeHigh)
                {
                    rangeHigh = System.Convert.ToDouble(Convert.ToString(highValue));
                }

                // Closed on every pass so that no file stays open after the loop ends.
                fileManagerInstance.CloseFiles();
            }
        }

        /// <summary>
        /// Setting labels
        /// </summary>
        private void SetLabels()
        {
            // Title and button captions come from the language strings for the current language.
            this.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("source_data");

            this.buttonOK.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("ok");
            this.btnCancel.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("cancel");
        }

        /// <summary>
        /// Get Channel Information
        /// </summary>
        private void GetCheckedChannels()
        {
            // Ensures the limit message is shown at most once per load, however many extra
            // channels are checked.
            bool exceedMessageDisplayed = false;
            //Look into every instrument
            foreach (Telerik.WinControls.UI.RadTreeNode node in this.tvChannelTree.Nodes[0].Nodes)
            {
                // The tree has three levels below the root: instrument, process group and channel;
                // only channel nodes are read.
                foreach (Telerik.WinControls.UI.RadTreeNode pgNode in node.Nodes)
                {
                    foreach (Telerik.WinControls.UI.RadTreeNode chNode in pgNode.Nodes)
                    {
                        if (chNode.Checked)
                        {
                            // After 24 rows, every further checked channel is unchecked and
                            // skipped, so the tree shows which channels were loaded.
                            if (totalTraceCount >= 24)
                            {
                                if (!exceedMessageDisplayed)
                                {
                                    string message = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("noof_traces_exceed_maximum_limit");
                                    string caption = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("information");
                                    Utility.InformationMessageBox(message, caption);
                                    exceedMessageDisplayed = true;                                   
                                }

                                chNode.Checked = false;
                                continue;
                            }
                            // Instrument nodes read "tag (serial)": for "Pump (A12)", the last
                            // piece after '(' is "A12)", so the serial number is "A12", and
                            // removing 5 + 2 characters from the 10-character text and trimming
                            // leaves "Pump".
                            string[] arrTemp = node.Text.Split('(');
                            // The channel node's Tag holds the channel name; it must not be null
                            // here, or ToString throws.
                            String channelName = ((object)chNode.Tag).ToString();
                            String serialNo = arrTemp[arrTemp.Length - 1].Remove(arrTemp[arrTemp.Length - 1].Length - 1);
                            String instrumentTag = node.Text.Remove(node.Text.Length - serialNo.Length - 2).Trim();

                            // The channel node's text before its first colon is passed as the last
                            // argument, for example "CH1" from "CH1:Temp".
                            System.Collections.ArrayList fileNamesList = GetFilesForChannel(instrumentTag, serialNo, pgNode.Text, channelName, chNode.Text.Split(':')[0]);
                            // A channel with no files, or with any listed file missing from disk,
                            // is skipped with an error shown for that channel, and the rest of the
                            // tree is still read.
                            if (fileNamesList.Count == 0 || !ValidateFileExistInDataBase(fileNamesList))
                            {
                                string captionMessage = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("Files_related_to_Chart_are_missing");
                                Utility.ErrorMessageBox(captionMessage);
                                continue;
                            }
                            
                            numberOfTraces++;

                            //Get the filetype
                            string fileName = fileNamesList[fileNamesList.Count - 1].ToString();
                            ArchivedFileTypes fileType = FileTypeChecker.CheckFileType(fileName);
                            DataManagerPro.BusinessLogic.DTO.ChannelType chType = Classes.ArchiveFileParser.GetChannelType(fileName);
                            
                            Classes.BinaryAnalogFileParser binParser = null;
                            Classes.BinaryDigitalFileParser binDigParser = null;

                            // CSV files are parsed with a parser kept between channels, so several
                            // channels from the same file share one header read.
                            if (fileType == ArchivedFileTypes.CsvChannelDataFile)
                            {
                                // A new parser is made only when there is none yet or the file
                                // name differs from the cached one.
                                if (csvAnalogParser == null)
                                {
                                    csvAnalogParser = new Classes.CsvAnalogFileParser();
                                    csvAnalogParser.ReadFileHeader(fileName);
                                }
                                else if (csvAnalogParser.FileName != fileName)
                                {
                                    csvAnalogParser = new Classes.CsvAnalogFileParser();
                                    csvAnalogParser.ReadFileHeader(fileName);
                                }

                                // The column is found by the channel name from the Tag, or by the
                                // node text when the Tag string is empty; that channel is then
                                // marked TRUE in the parser's channel status.
                                int columnPos = 0;
                                if (!string.IsNullOrEmpty(channelName))
                                {
                                    columnPos = csvAnalogParser.CalculateColumnPos(channelName);
                                    this.csvAnalogParser.ChannelStatus[channelName] = "TRUE";
                                }
                                else
                                {
                                    columnPos = csvAnalogParser.CalculateColumnPos(chNode.Text);
                                    this.csvAnalogParser.ChannelStatus[chNode.Text] = "TRUE";
                                }

                                int chHeaderPos = 0;
                                // The same fallback from Tag to node text picks the channel's
                                // entry in the header's channel list.
                                if (!string.IsNullOrEmpty(((object)chNode.Tag).ToString()))
                                {
                                    chHeaderPos = csvAnalogParser.CalculatePositionInChannelHeader(((object)chNode.Tag).ToString());
                                }
                                else
                                {
                                    chHeaderPos = csvAnalogParser.CalculatePositionInChannelHeader(chNode.Text);
                                }
                                // The channel's header entry is marked selected, and the column
                                // position minus 2 is passed as the channel number for reading the
                                // files.
                                csvAnalogParser.FileHeader.ChannelHeaderData[chHeaderPos].ChannelSelected = true;
                                AddRowToDataTable(csvAnalogParser.FileHeader, fileName, fileNamesList, columnPos - 2, chHeaderPos);
                            }
                            else
                            {
                                // Binary files hold a single channel, so header entry 0 and
                                // channel number 0 are used; a channel type that is neither analog
                                // nor digital leaves this empty header in use.
                                DataFileHeader fileHeader = new DataFileHeader();

                                if (chType == ChannelType.Analog)
                                {
                                    binParser = new Classes.BinaryAnalogFileParser();
                                    binParser.ReadFileHeader(fileName);
                                    binParser.fileHeader.ChannelHeaderData[0].ChannelSelected = true;
                                    fileHeader = binParser.FileHeader;
                                }
                                else if (chType == ChannelType.Digital)
                                {
                                    binDigParser = new Classes.BinaryDigitalFileParser();
                                    binDigParser.ReadFileHeader(fileName);
                                    binDigParser.fileHeader.ChannelHeaderData[0].ChannelSelected = true;
                                    fileHeader = binDigParser.FileHeader;
                                }
                                AddRowToDataTable(fileHeader, fileName, fileNamesList, 0, 0);

                            }
                            // Updated after every channel so that the next limit check sees the
                            // new count.
                            totalTraceCount = DtTraceList.Rows.Count;
                            // One step per accepted trace; DoEvents repaints the bar and the form
                            // during the long loop.
                            this.toolStripProgressBar1.PerformStep();
                            Application.DoEvents();
                        }
                    }
                }
            }

            // Fills the bar at the end even when fewer than 24 traces were added.
            this.toolStripProgressBar1.Value = this.toolStripProgressBar1.Maximum;
        }

        /// <summary>
        /// Gets the files list for the selected channel.
        /// </summary>
        /// <param name="instrumentTag">The instrument tag.</param>
        /// <param name="instrumentSerialNumber">The instrument serial number.</param>
        /// <param name="processGroup">The process group.</param>
        /// <param name="channelTag">The channel tag.</param>
        /// <param name="channelName">The channel name.</param>
        /// <returns>returns the fileslist</returns>
        private System.Collections.ArrayList GetFilesForChannel(string instrumentTag, string instrumentSerialNumber, string processGroup, String channelTag, String channelName)
        {
            // Each row of the query result holds a file name in its first column.
            DataTable dt = DataManagerPro.DataAccess.DataManagerProDatabase.GetFilesForSelectedChannel(instrumentTag, instrumentSerialNumber, processGroup, channelTag, channelName);

            System.Collections.ArrayList fileList = new System.Collections.ArrayList();
            // Each name is joined to the database folder with a backslash, in the order the query
            // returns them.
            string databasePath = DataManagerPro.DataAccess.DTO.DatabaseParameters.databaseLocation;

            for (int count = 0; count < dt.Rows.Count; count++)
            {
                fileList.Add(databasePath + @"\" + dt.Rows[count][0]);
            }

            return fileList;
        }

        /// <summary>
        /// Validates the file exist in data base.
        /// </summary>
        /// <param name="fileNameList">The file name list.</param>
        private static bool ValidateFileExistInDataBase(System.Collections.ArrayList fileNameList)
        {
            // Returns false at the first file not found on disk; an empty list returns true, so
            // callers check the count separately.
            bool fileExist = true;
            for (int index = 0; index < fileNameList.Count; index++)
            {
                string fileName = fileNameList[index].ToString();
                if (System.IO.File.Exists(fileName) != true)
                {
                    fileExist = false;
                    break;
                }
            }

            return fileExist;
        }

        /// <summary>
        /// Method to Show the Channels which is in the Database
        /// </summary>
        /// <returns>returns true on sucess</returns>
        private bool ShowDatabaseFiles()
        {
            // Fills the current rootNode with the instrument, process group and channel nodes read
            // from the database.
            var objTree = new Classes.InstrumentObjectsGenerator();
            objTree.GetInstrumentobjectTree(rootNode);

            // The root is added here only when the tree is empty; RefillChannelInfo has already
            // added it before calling this method.
            if (this.tvChannelTree.Nodes.Count == 0)
            {
                this.tvChannelTree.Nodes.Add(this.rootNode);
                this.tvChannelTree.CheckBoxes = true;
            }

            this.tvChannelTree.Nodes[0].Expand();
            this.tvChannelTree.Refresh();

            // Returns true on every path, so RefillChannelInfo always goes on to check the
            // existing traces.
            return true;
        }

        /// <summary>
        /// Method to check the channels of the current trace list in the tree
        /// when loading session 
        /// </summary>
        private void ShowDatabaseFilesLoad()
        {
            // Check the channel node of every trace in the trace list.
            for (int count = 0; count < DtTraceList.Rows.Count; count++)
            {
                // Set when this row's channel node is found, to stop the search for the row.
                bool isExitanceValue = false;
                foreach (Telerik.WinControls.UI.RadTreeNode insttempNode in rootNode.Nodes)
                {
                    // Matches instrument nodes with the same "tag (serial)" text that
                    // GetCheckedChannels parses back apart.
                    if (insttempNode.Text == DtTraceList.Rows[count]["InstrumentTag"] + " (" + DtTraceList.Rows[count]["SerialNumber"] + ")")
                    {
                        foreach (Telerik.WinControls.UI.RadTreeNode pgtempNode in insttempNode.Nodes)
                        {
                            if (pgtempNode.Text == DtTraceList.Rows[count]["PG"].ToString())
                            {
                                // Counts checked channel nodes in the group, to decide whether to
                                // check the whole group or just expand it.
                                int expandCount = 0;
                                foreach (Telerik.WinControls.UI.RadTreeNode chtempNode in pgtempNode.Nodes)
                                {
                                    // Channels that are already checked are counted and passed
                                    // over, so two rows never check the same node.
                                    if (chtempNode.Checked == true)
                                    {
                                        expandCount++;
                                        continue;
                                    }
                                    // Opens the row's file, read from column index 6, to get its
                                    // file type and channel name.
                                    string fileName = DtTraceList.Rows[count][6].ToString();
                                    string chnlTag = string.Empty;

                                    var tmpHeaderMngr = new Classes.FileHeaderManager(fileName);
                                    // For binary and CSV channel files, the row's ChannelTag is
                                    // used, and the file's channel name when that tag differs from
                                    // the node text.
                                    if (tmpHeaderMngr.FileType == ArchivedFileTypes.BinaryChannelDataFile || tmpHeaderMngr.FileType == ArchivedFileTypes.CsvChannelDataFile)
                                    {
                                        chnlTag = DtTraceList.Rows[count]["ChannelTag"].ToString();
                                        if (chnlTag != chtempNode.Text)
                                        {
                                            chnlTag = tmpHeaderMngr.ChannelName;
                                        }
                                    }
                                    else if (tmpHeaderMngr.FileType == ArchivedFileTypes.CsvChannelDataFile)
                                    {
                                        chnlTag = DtTraceList.Rows[count]["ChannelName"].ToString();
                                    }
                                    tmpHeaderMngr.CloseFiles();

                                    // The name found is compared with the node text before its
                                    // first colon, the same part that GetCheckedChannels passes
                                    // on.
                                    if (chnlTag == chtempNode.Text.Split(':')[0])
                                    {
                                        expandCount++;
                                        chtempNode.Checked = true;
                                        isExitanceValue = true;
                                        break;
                                    }
                                }
                                // When every channel of the group is counted as checked, the group
                                // node is checked; otherwise a group with any checked channel is
                                // expanded to show it.
                                if (expandCount == pgtempNode.Nodes.Count)
                                {
                                    pgtempNode.Checked = true;
                                }
                                else if (expandCount > 0)
                                {
                                    pgtempNode.Expand();
                                }
                            }
                            // Once the row's channel is found, the group and instrument loops stop
                            // and the next row is searched.
                            if (isExitanceValue)
                            {
                                break;
                            }
                        }
                    }
                    if (isExitanceValue)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Method to Refill the Channel Info from the Database
        /// </summary>
        private void RefillChannelInfo()
        {
            string instrumentTag;
            // Rebuilds the tree from scratch, so checks from earlier runs are dropped.
            this.tvChannelTree.Nodes.Clear();
            this.tvChannelTree.Visible = true;
            instrumentTag = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("instruments");
            // Replaces the title set by SetLabels with the instruments caption.
            this.Text = instrumentTag;

            this.rootNode.Nodes.Clear();
            // A new root node is made with that caption, and ShowDatabaseFiles fills this new
            // node.
            this.rootNode = new Telerik.WinControls.UI.RadTreeNode(this.Text);
            this.tvChannelTree.Nodes.Add(rootNode);

            if (this.ShowDatabaseFiles())
            {
                this.tvChannelTree.CheckBoxes = true;
                // Runs after the tree is filled so that nodes exist for the existing traces to
                // check.
                this.ShowDatabaseFilesLoad();
            }

            this.tvChannelTree.Nodes[0].Expand();
        }

        /// <summary>
        /// Handles the NodeCheckedChanged event of the tvChannelTree control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Telerik.WinControls.UI.RadTreeViewEventArgs"/> instance containing the event data.</param>
        private void tvChannelTree_NodeCheckedChanged(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
        {
            // Disable the OK button if there is no selection
            this.buttonOK.Enabled = (this.tvChannelTree.Nodes[0].CheckState == Telerik.WinControls.Enumerations.ToggleState.Off) ? false : true;
        }

        /// <summary>
        /// Handles the KeyDown event of the tvChannelTree control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void tvChannelTree_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape in the tree closes the dialog without loading anything.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
    }
}
