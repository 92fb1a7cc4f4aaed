/*
 * Deletes archived data, both database records and the files and folders under
 * DatabaseParameters.databaseLocation, chosen either from a checkable instrument, process group
 * and channel tree or by an age cutoff. The delete button picks one of three paths: the older-than
 * date, the whole database when the root node is checked, or the checked nodes. Each path removes
 * database rows first and then the matching files and folders. Long file and folder deletions run
 * on a worker thread while the UI thread spins Application.DoEvents until that thread ends, so the
 * dialog keeps painting. After every delete the tree is rebuilt from the database, which drops all
 * check marks.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DataManagerProfessional.Classes;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace DataManagerProfessional.UI
{
    public class RemoveData : Form
    {
        public RemoveData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Root of the tree. Every MakeTree call replaces it with a new node, and ShowDatabaseFiles
        /// fills whichever node this field holds at that moment.
        /// </summary>
        private RadTreeNode _rootNode = new RadTreeNode(LanguageStringManager.GetNlsString("instruments"));

        /// <summary>
        /// Runs the chosen deletion only after the user confirms the warning; answering No leaves
        /// everything untouched.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            string message = LanguageStringManager.GetNlsString("data_removal_will_result_the_deletion_of_the_actual_data_files");
            string caption = LanguageStringManager.GetNlsString("warning");
            if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return;
            
            // Both buttons are disabled before any DoEvents call, so a click pumped during the
            // long work cannot start a second deletion or close the form midway. The DoEvents here
            // lets the marquee bar appear before the work begins.
            buttonDelete.Enabled = false;
            buttonClose.Enabled = false;
            progressBar1.Visible = true;
            Application.DoEvents();
            // Older-than mode wins over any tree checks, since the tree is disabled in that mode.
            if (radioButtonOlderThan.Checked)
                DeleteOlderThan(dateTimePicker1.Value);
            else if (radTreeView1.Nodes[0].CheckState.Equals(ToggleState.On))
            {
                // Root checked means everything goes: database rows, all folders under the data
                // location, and every batch log row (both arguments empty). The instrument nodes
                // are then cleared.
                DeleteEntireDB();
                DeleteBatchLogFromDatabase(string.Empty, string.Empty);
                radTreeView1.Nodes[0].Nodes.Clear();
            }
            else
                DeleteSelectedItems();
            
            // Rebuilds the tree from the database so it shows only what survived; the buttons come
            // back only after that.
            MakeTree();
            progressBar1.Visible = false;
            buttonDelete.Enabled = true;
            buttonClose.Enabled = true;
        }

        /// <summary>
        /// Worker-thread entry for DeleteOlderThan. The argument must be a DataTable whose first
        /// column holds file paths relative to databaseLocation.
        /// </summary>
        private void DeleteFiles(object fileList)
        {
            // Gives this thread the application's UI culture, so the localized log texts come out
            // in the application's language rather than the thread's default.
            if (GlobalData.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            }

            var dataTable = (DataTable)fileList;
            foreach (DataRow dataRow in dataTable.Rows)
            {
                string fileName = dataRow[0].ToString();
                string sourceFilePath = DatabaseParameters.databaseLocation + @"\" + fileName;
                // Missing files are skipped silently. The read-only flag is cleared first because
                // FileInfo.Delete fails on read-only files.
                if (File.Exists(sourceFilePath))
                {
                    FileInfo fileInfo = new FileInfo(sourceFilePath) { IsReadOnly = false };
                    fileInfo.Delete();
                    string message = LanguageStringManager.GetNlsString("filedotdot") + fileName + LanguageStringManager.GetNlsString("deleted_from_database");
                    WriteToLog(message);
                }

                // A companion file whose path has ".S" in place of ".D" is removed too, but unlike
                // the main file it is not logged.
                sourceFilePath = sourceFilePath.Replace(".D", ".S");
                if (File.Exists(sourceFilePath))
                {
                    FileInfo fileInfo = new FileInfo(sourceFilePath) { IsReadOnly = false };
                    fileInfo.Delete();
                }
            }

            // Afterwards, empty leaf folders left under the data location are pruned.
            CleanDirectories(new DirectoryInfo(DatabaseParameters.databaseLocation));
        }

        /// <summary>
        /// Each message is written and the log file closed straight away, so nothing here holds the
        /// log open between deletions.
        /// </summary>
        private static void WriteToLog(string message)
        {
            LogManager.ApplicationLog.Write(message,true);
            LogManager.ApplicationLog.CloseLogFile();
        }

        /// <summary>
        /// The file list is read before the rows are deleted, because it comes from those same
        /// records; the other order would leave nothing to find on disk. If no files are older than
        /// the cutoff, nothing at all is deleted, batch data included.
        /// </summary>
        private void DeleteOlderThan(DateTime dateTime)
        {
            DataTable dataTable = DataManagerProDatabase.GetFileList(dateTime);
            if (dataTable.Rows.Count <= 0)
                return;
            
            DataManagerProDatabase.DeleteOlderThanSelectedTime(dateTime);
            BatchData.DeleteOlderThanForBatch(dateTime);            
            // The files are deleted on a worker thread while this loop pumps UI messages, so the
            // window keeps repainting. The loop exits once the thread has finished.
            Thread t = new Thread(DeleteFiles);
            t.Start(dataTable);
            while (t.IsAlive)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Synchronous overload, called on the UI thread for a process-group folder. It makes the
        /// files writable, deletes each subfolder recursively, and then deletes the folder itself
        /// with whatever is left in it.
        /// </summary>
        private void DeleteDirectory(DirectoryInfo directoryInfo)
        {
            if (GlobalData.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            }

            // The folder must exist: the enumeration here and in MakeFilesDeleteable sits outside
            // any try, so a missing folder raises to the caller.
            MakeFilesDeleteable(directoryInfo);
            foreach (DirectoryInfo diInSourceDirectory in directoryInfo.GetDirectories())
            {
                // A failing subfolder only shows a message, and the loop goes on with the rest.
                try
                {
                    diInSourceDirectory.Delete(true);
                    string message = LanguageStringManager.GetNlsString("folderdotdot") + diInSourceDirectory.FullName + LanguageStringManager.GetNlsString("deleted_from_database");
                    WriteToLog(message);
                }
                catch (FileNotFoundException fileNotFoundException) { MessageBox.Show(fileNotFoundException.Message); }
                catch (IOException ioException) { MessageBox.Show(ioException.Message); }
                catch (UnauthorizedAccessException unauthorizedAccessException) { MessageBox.Show(unauthorizedAccessException.Message); }
            }

            // Unlike the subfolder deletes, a failure here is not caught and reaches the caller.
            directoryInfo.Delete(true);
        }

        /// <summary>
        /// Thread entry; the object parameter makes `new Thread(DeleteDirectory)` bind to this
        /// overload as a ParameterizedThreadStart. It removes every subfolder but keeps the folder
        /// itself and the files directly in it, only clearing their read-only flags.
        /// </summary>
        private void DeleteDirectory(object directoryName)
        {
            if (GlobalData.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            }           

            // The argument becomes a path through ToString, so callers pass the path as a string.
            DirectoryInfo directoryInfo = new DirectoryInfo(directoryName.ToString());
            MakeFilesDeleteable(directoryInfo);
            foreach (DirectoryInfo diInSourceDirectory in directoryInfo.GetDirectories())
            {
                try
                {
                    diInSourceDirectory.Delete(true);
                    string message = LanguageStringManager.GetNlsString("folderdotdot") + diInSourceDirectory.FullName + LanguageStringManager.GetNlsString("deleted_from_database");
                    WriteToLog(message);
                }
                catch (FileNotFoundException fileNotFoundException) { MessageBox.Show(fileNotFoundException.Message); }
                catch (IOException ioException) { MessageBox.Show(ioException.Message); }
                catch (UnauthorizedAccessException unauthorizedAccessException) { MessageBox.Show(unauthorizedAccessException.Message); }
            }
        }

        /// <summary>
        /// Thread entry for an instrument's download folder. Unlike DeleteDirectory(object), it
        /// removes the folder itself with all its contents in one call and logs it.
        /// </summary>
        private void DeleteDirectoryFTPDownload(object directoryName)
        {
            if (GlobalData.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            }

            DirectoryInfo directoryInfo = new DirectoryInfo(directoryName.ToString());
            MakeFilesDeleteable(directoryInfo);
            // Any of the three caught errors shows its message from this worker thread and ends
            // the method.
            try
            {
                directoryInfo.Delete(true);
                string message = LanguageStringManager.GetNlsString("folderdotdot") + directoryInfo.FullName + LanguageStringManager.GetNlsString("deleted_from_database");
                WriteToLog(message);
            }
            catch (FileNotFoundException fileNotFoundException) { MessageBox.Show(fileNotFoundException.Message); }
            catch (IOException ioException) { MessageBox.Show(ioException.Message); }
            catch (UnauthorizedAccessException unauthorizedAccessException) { MessageBox.Show(unauthorizedAccessException.Message); }
        }

        /// <summary>
        /// Prunes empty leaf folders under sourceDirectory. A folder with subfolders is only
        /// descended into and never deleted in the same pass, so a parent emptied here stays until
        /// a later call. Example: with A\B and B empty, B is deleted and A remains.
        /// </summary>
        private void CleanDirectories(DirectoryInfo sourceDirectory)
        {
            MakeFilesDeleteable(sourceDirectory);

            // The try wraps the whole loop, so the first error shows its message and stops pruning
            // of the remaining siblings at that level.
            try
            {
                foreach (DirectoryInfo diInSourceDirectory in sourceDirectory.GetDirectories())
                {
                    if (diInSourceDirectory.GetDirectories().Length >= 1)
                    {
                        CleanDirectories(diInSourceDirectory);
                    }
                    else if (diInSourceDirectory.GetFiles().Length.Equals(0))
                    {
                        // Non-recursive Delete throws IOException on a non-empty folder; the
                        // checks above have just seen this one with no subfolders and no files.
                        diInSourceDirectory.Delete();
                    }
                }
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                MessageBox.Show(unauthorizedAccessException.Message);
            }
            catch (IOException ioException)
            {
                MessageBox.Show(ioException.Message);
            }
        }

        /// <summary>
        /// Clears the read-only flag on every file below sourceDirectory, including its own files.
        /// Leaf folders are handled inline; folders with subfolders are handled by recursion, whose
        /// last loop covers that folder's own files. An ArgumentException from setting the flag is
        /// ignored per file.
        /// </summary>
        private void MakeFilesDeleteable(DirectoryInfo sourceDirectory)
        {
            foreach (DirectoryInfo diInSourceDirectory in sourceDirectory.GetDirectories())
            {
                if (diInSourceDirectory.GetDirectories().Length >= 1)
                {
                    //directories contain directories
                    MakeFilesDeleteable(diInSourceDirectory);
                }
                else
                {
                    foreach (FileInfo file in diInSourceDirectory.GetFiles())
                    {
                        try
                        {
                            file.IsReadOnly = false;
                        }
                        catch (ArgumentException) { }
                    }
                }
            }

            foreach (FileInfo file in sourceDirectory.GetFiles())
            {
                try
                {
                    file.IsReadOnly = false;
                }
                catch (ArgumentException) { }
            }
        }

        /// <summary>
        /// Database records go first, then the folders under the data location on a worker thread,
        /// then all chart signatures. The folders are removed through DeleteDirectory(object), so
        /// the data location itself and the files directly in it remain.
        /// </summary>
        private void DeleteEntireDB()
        {
            //Clean whole database
            DataManagerProDatabase.DeleteEntireDatabase();

            //Cleaning directories by removing folders and everything inside them
            Thread t = new Thread(DeleteDirectory);
            t.Start(DatabaseParameters.databaseLocation);
            while (t.IsAlive)
            {
                Application.DoEvents();
            }

            CommonDatabase.DeleteChartSignature(@"Delete from ChartSignature");
        }

        /// <summary>
        /// The order matters because each level clears the children of the nodes it deleted. A
        /// checked instrument's process groups and channels, and a checked process group's
        /// channels, are then not visited again by the later passes.
        /// </summary>
        private void DeleteSelectedItems()
        {
            DeleteSelectedInstruments();
            DeleteSelectedProcessGroups();
            DeleteSelectedChannels();
        }

        /// <summary>
        /// For each checked instrument, removes its file records, batch log rows and chart
        /// signatures, then its data folder and, if present, its download folder.
        /// </summary>
        private void DeleteSelectedInstruments()
        {
            foreach (RadTreeNode instrumentNode in radTreeView1.Nodes[0].Nodes)
            {
                if (instrumentNode.CheckState.Equals(ToggleState.On))
                {
                    // Node text is expected as "<tag> (<serial>)", with one character before the
                    // last "("; without a "(" the Substring calls throw. Example "Oven 1 (AB/12)":
                    // "(" is at index 7, the tag is "Oven 1" (indexes 0–5) and the serial is
                    // "AB/12".
                    string instrumentTag = instrumentNode.Text;
                    var indexOfOpenParanthesis = instrumentTag.LastIndexOf("(", StringComparison.Ordinal);
                    string serialNumber = instrumentTag.Substring(instrumentTag.LastIndexOf("(", StringComparison.Ordinal));
                    string instTag = instrumentTag.Substring(0, indexOfOpenParanthesis - 1);

                    string instrumentSerialNumber = serialNumber.Substring(1, serialNumber.Length - 2);

                    DataManagerProDatabase.DeleteFilesForSelectedInstruments(instTag, instrumentSerialNumber);
                    // Passes the full node text; DeleteBatchLogFromDatabase strips the character
                    // before "(" itself.
                    DeleteBatchLogFromDatabase(instrumentTag, string.Empty);
                    CommonDatabase.DeleteChartSignature(instrumentSerialNumber, instTag);

                    string destinationDirectoryName = DatabaseParameters.databaseLocation;
                    // A "/" in the serial becomes "_" in the folder name, and the tag and "(" are
                    // joined without the separating character. The example gives "<location>\Oven
                    // 1(AB_12)".
                    string fileName = destinationDirectoryName + @"\" + instTag + "(" + instrumentSerialNumber.Replace(@"/", @"_") + ")";
                    Thread t = new Thread(DeleteDirectory);
                    t.Start(fileName);
                    while (t.IsAlive)
                    {
                        Application.DoEvents();
                    }

                    // The download folder, for example "<location>\FTPDownload\AB_12", is removed
                    // only if it exists.
                    fileName = destinationDirectoryName + @"\" + @"FTPDownload\" + instrumentSerialNumber.Replace(@"/", @"_");
                    if (Directory.Exists(fileName))
                    {
                        t = new Thread(DeleteDirectoryFTPDownload);
                        t.Start(fileName);
                        while (t.IsAlive)
                        {
                            Application.DoEvents();
                        }
                    }
                    instrumentNode.Nodes.Clear();
                }
            }

            // Prunes empty leaf folders once, after all checked instruments are done.
            CleanDirectories(new DirectoryInfo(DatabaseParameters.databaseLocation));
        }

        /// <summary>
        /// For each checked process group, deletes its file records and chart signatures and the
        /// batch log rows matched by instrument only. It then removes
        /// "&lt;location&gt;\&lt;tag&gt;(&lt;serial&gt;)\&lt;process group text&gt;" on the UI
        /// thread through the synchronous DeleteDirectory overload, which throws if that folder is
        /// missing.
        /// </summary>
        private void DeleteSelectedProcessGroups()
        {
            foreach (RadTreeNode instrumentNode in radTreeView1.Nodes[0].Nodes)
            {
                foreach (RadTreeNode processGroupNode in instrumentNode.Nodes)
                {
                    if (processGroupNode.CheckState.Equals(ToggleState.On))
                    {
                        // Same parsing of the parent instrument's text as in
                        // DeleteSelectedInstruments.
                        string instrumentTag = instrumentNode.Text;
                        var indexOfOpenParanthesis = instrumentTag.LastIndexOf("(", StringComparison.Ordinal);
                        string serialNumber = instrumentTag.Substring(instrumentTag.LastIndexOf("(", StringComparison.Ordinal));
                        string instTag = instrumentTag.Substring(0, indexOfOpenParanthesis - 1);
                        string instrumentSerialNumber = serialNumber.Substring(1, serialNumber.Length - 2);
                        string processGroupTag = processGroupNode.Text;

                        DataManagerProDatabase.DeleteFilesForSelectedProcessGroups(instTag, processGroupTag, instrumentSerialNumber);
                        DeleteBatchLogFromDatabase(instrumentTag, string.Empty);
                        CommonDatabase.DeleteChartSignature(instrumentSerialNumber, instTag, processGroupTag);

                        string destinationDirectoryName = DatabaseParameters.databaseLocation;
                        string fileName = destinationDirectoryName + @"\" + instTag + "(" + instrumentSerialNumber.Replace(@"/", @"_") + ")";
                        fileName = fileName + @"\" + processGroupTag;
                        var dir = new DirectoryInfo(fileName);
                        DeleteDirectory(dir);
                        processGroupNode.Nodes.Clear();
                    }
                }
            }

            CleanDirectories(new DirectoryInfo(DatabaseParameters.databaseLocation));
        }

        /// <summary>
        /// For each checked channel, finds the files recorded for it and deletes their records,
        /// chart signatures and files, dropping nodes left without children. Afterwards empty
        /// folders are pruned and the tree is rebuilt.
        /// </summary>
        private void DeleteSelectedChannels()
        {
            foreach (RadTreeNode instrumentNode in radTreeView1.Nodes[0].Nodes)
            {
                foreach (RadTreeNode processGroupNode in instrumentNode.Nodes)
                {
                    foreach (RadTreeNode channelNode in processGroupNode.Nodes)
                    {
                        if (channelNode == null)
                            continue;

                        if (channelNode.CheckState.Equals(ToggleState.On))
                        {
                            string instrumentTag = instrumentNode.Text;
                            var indexOfOpenParanthesis = instrumentTag.LastIndexOf("(", StringComparison.Ordinal);
                            string serialNumber = instrumentTag.Substring(instrumentTag.LastIndexOf("(", StringComparison.Ordinal));
                            string instTag = instrumentTag.Substring(0, indexOfOpenParanthesis - 1);
                            string instrumentSerialNumber = serialNumber.Substring(1, serialNumber.Length - 2);
                            string processGroupTag = processGroupNode.Text;
                            string channelTag = string.Empty;

                            // Splits the channel text on ":-": "T1:-Temp" gives channelTag "T1"
                            // and name "Temp". Any other number of parts keeps the whole text as
                            // name with an empty channelTag.
                            string[] sourceString = channelNode.Text.Split(new[] { ":-" }, StringSplitOptions.None);
                            string name;
                            if (sourceString.Length.Equals(2))
                            {
                                name = sourceString[1];
                                channelTag = sourceString[0];
                            }
                            else
                            {
                                name = channelNode.Text;
                            }
                            string destinationDirectoryName = DatabaseParameters.databaseLocation;
                            string fileName = destinationDirectoryName + @"\" + instTag + "(" + instrumentSerialNumber.Replace(@"/", @"_") + ")";
                            string secondFilename = fileName + @"\" + processGroupTag;
                            // name goes into the method's channelTag parameter and the tag part
                            // into channelName. An empty tag part makes the query match name
                            // against either column.
                            ArrayList fileNameList = GetFileNameFromDatabase(instrumentSerialNumber, instTag, processGroupTag, name, channelTag);
                            // Local to this channel node, so the CSV prompt below appears at most
                            // once per checked channel.
                            bool showUpdateMessage = false;
                            for (int fileCount = 0; fileCount < fileNameList.Count; fileCount++)
                            {
                                string fileNmae = fileNameList[fileCount].ToString();
                                // The header is opened to read the file type and channel tags;
                                // each branch closes it before the file is deleted.
                                FileHeaderManager fileHeader = new FileHeaderManager(DatabaseParameters.databaseLocation + @"\" + fileNmae);
                                // A CSV channel data file can hold several channels, so deleting
                                // one channel removes the whole file. The user must confirm, and
                                // No abandons this channel's remaining files.
                                if (fileHeader.FileType.Equals(ArchivedFileTypes.CsvChannelDataFile))
                                {
                                    fileHeader.CloseFiles();
                                    string message = LanguageStringManager.GetNlsString("will_remove_entire_csv_file") + Environment.NewLine + LanguageStringManager.GetNlsString("do_u_want_to_process_question");
                                    if (!showUpdateMessage)
                                    {
                                        if (MessageBox.Show(message, LanguageStringManager.GetNlsString("remove_data"), MessageBoxButtons.YesNo) == DialogResult.No)
                                            break;
                                        showUpdateMessage = true;
                                    }

                                    // Walks the process group's channel nodes backwards, looking
                                    // up each node's Tag in the file's channel list. The first key
                                    // found that also deletes at least one database row leads to
                                    // deleting the chart signature and then the file.
                                    for (int count = processGroupNode.Nodes.Count - 1; count >= 0; count--)
                                    {
                                        string channelKey = (string)processGroupNode.Nodes[count].Tag;
                                        if (!ChannelTagExistInFile(channelKey, DatabaseParameters.databaseLocation + @"\" + fileNmae))
                                            continue;

                                        int noOfAffectedRows = DataManagerProDatabase.DeleteFilesFromDatabase(instrumentSerialNumber, instTag, processGroupTag, fileNmae);
                                        if (noOfAffectedRows == 0)
                                            continue;

                                        CommonDatabase.DeleteChartSignature(instrumentSerialNumber, instTag, processGroupTag, name);

                                        if (File.Exists(DatabaseParameters.databaseLocation + @"\" + fileNmae))
                                        {
                                            FileInfo fileInfo = new FileInfo(DatabaseParameters.databaseLocation + @"\" + fileNmae) { IsReadOnly = false };
                                            fileInfo.Delete();
                                            message = LanguageStringManager.GetNlsString("filedotdot") + fileNmae + LanguageStringManager.GetNlsString("deleted_from_database");
                                            WriteToLog(message);

                                            // The companion name swaps 'D' for 'S' within the last
                                            // four characters, so a name ending ".D12" becomes
                                            // ".S12"; Replace then changes every occurrence of
                                            // those four characters in the name. Once the file is
                                            // deleted, the key loop ends whether or not the
                                            // companion exists.
                                            string subString = fileNmae.Substring(fileNmae.Length - 4);
                                            string str = subString;
                                            subString = subString.Replace('D', 'S');
                                            fileNmae = fileNmae.Replace(str, subString);
                                            if (!File.Exists(DatabaseParameters.databaseLocation + @"\" + fileNmae)) break;
                                            fileInfo = new FileInfo(DatabaseParameters.databaseLocation + @"\" + fileNmae) { IsReadOnly = false };
                                            fileInfo.Delete();
                                            message = LanguageStringManager.GetNlsString("filedotdot") + fileNmae + LanguageStringManager.GetNlsString("deleted_from_database");
                                            WriteToLog(message);
                                            break;
                                        }

                                        // Reached only when the file was already missing, because
                                        // the branch above always leaves the loop. An emptied
                                        // process group or instrument then has its folder removed
                                        // on a worker thread, and its node taken out of the tree.
                                        if (processGroupNode.Nodes.Count.Equals(0))
                                        {
                                            Thread t = new Thread(DeleteDirectory);
                                            t.Start(secondFilename);
                                            while (t.IsAlive)
                                            {
                                                Application.DoEvents();
                                            }

                                            processGroupNode.Nodes.Clear();
                                            processGroupNode.Remove();
                                        }
                                        if (instrumentNode.Nodes.Count.Equals(0))
                                        {
                                            Thread t = new Thread(DeleteDirectory);
                                            t.Start(fileName);
                                            while (t.IsAlive)
                                            {
                                                Application.DoEvents();
                                            }
                                            instrumentNode.Remove();
                                        }
                                    }
                                }
                                else
                                {
                                    // When the header has no channel tag, the six-argument
                                    // overload is called with name twice; otherwise the
                                    // five-argument overload with name once. Rows are deleted
                                    // before the header is closed, and the file after.
                                    int noOfAffectedRows = fileHeader.ChannelTag == string.Empty ? DataManagerProDatabase.DeleteFilesFromDatabase(instrumentSerialNumber, instTag, processGroupTag, fileNmae, name, name) : DataManagerProDatabase.DeleteFilesFromDatabase(instrumentSerialNumber, instTag, processGroupTag, fileNmae, name);
                                    fileHeader.CloseFiles();
                                    // No matching rows means the file stays on disk and nothing
                                    // else is done for it.
                                    if (noOfAffectedRows == 0)
                                        continue;

                                    if (File.Exists(DatabaseParameters.databaseLocation + @"\" + fileNmae))
                                    {
                                        FileInfo fileInfo = new FileInfo(DatabaseParameters.databaseLocation + @"\" + fileNmae) { IsReadOnly = false };
                                        fileInfo.Delete();
                                    }

                                    // Emptied nodes are dropped here, but their folders are left
                                    // for the CleanDirectories call below, which prunes empty leaf
                                    // folders.
                                    if (processGroupNode.Nodes.Count.Equals(0))
                                        processGroupNode.Remove();

                                    if (instrumentNode.Nodes.Count.Equals(0))
                                        instrumentNode.Remove();

                                    CommonDatabase.DeleteChartSignature(instrumentSerialNumber, instTag, processGroupTag, name);
                                }
                            }
                        }
                    }
                }
            }
            
            // Prunes once after all channels and then rebuilds the tree; buttonDelete_Click
            // rebuilds it again afterwards.
            DirectoryInfo directoryInfo = new DirectoryInfo(DatabaseParameters.databaseLocation);
            CleanDirectories(directoryInfo);
            MakeTree();
        }

        /// <summary>
        /// True when actualChannelTag equals one entry of the header's comma-separated ChannelTag,
        /// compared exactly with no trimming: "T1,T2" contains "T2" but not "t2" or " T2". The
        /// header is closed before returning.
        /// </summary>
        private static bool ChannelTagExistInFile(string actualChannelTag, string fileName)
        {
            bool exist = false;
            FileHeaderManager fileHeader = new FileHeaderManager(fileName);
            string foundChannelTag = fileHeader.ChannelTag;
            foreach (string channelTag in foundChannelTag.Split(','))
            {
                if (channelTag.Equals(actualChannelTag))
                {
                    exist = true;
                    break;
                }
            }
            fileHeader.CloseFiles();
            return exist;
        }

        /// <summary>
        /// Returns the FileName column of the matching Filedetails rows as strings, or an empty
        /// list. With channelName null or empty, a row matches when ChannelName or ChannelTag
        /// equals channelTag. Otherwise ChannelName must equal channelName and ChannelTag must
        /// equal channelTag. The "?" placeholders are positional, so the arguments after the query
        /// must follow their order.
        /// </summary>
        private static ArrayList GetFileNameFromDatabase(string serialNumber, string instrumentTag, string processGroup, string channelTag, string channelName)
        {
            string queryString;
            var localDataTable = new DataTable();
            ArrayList retVal = new ArrayList();

            if (string.IsNullOrEmpty(channelName))
            {
                queryString = @"Select FileName from Filedetails where instrumentserialnumber = ? and InstrumentTag=? and ProcessGroup=? and (ChannelName=? Or ChannelTag=?)";
                localDataTable = DataManagerProDatabase.GetFileNameFromFileDetails(queryString, serialNumber, instrumentTag, processGroup, channelTag, channelTag);
            }
            else
            {
                queryString = @"Select FileName from Filedetails where instrumentserialnumber = ? and InstrumentTag=? and ProcessGroup=? and (ChannelName=? and ChannelTag=?)";
                localDataTable = DataManagerProDatabase.GetFileNameFromFileDetails(queryString, serialNumber, instrumentTag, processGroup, channelName, channelTag);
            }

            if (localDataTable.Rows.Count > 0)
            {
                for (int rowCount = 0; rowCount < localDataTable.Rows.Count; rowCount++)
                {
                    retVal.Add(localDataTable.Rows[rowCount][0].ToString());
                }
            }
            return retVal;
        }

        /// <summary>
        /// Fills _rootNode from InstrumentObjectsGenerator and expands it. The root is added only
        /// when the view is empty; after MakeTree it is already there. Always returns true.
        /// </summary>
        private bool ShowDatabaseFiles()
        {
            var instrumentObjectTree = new InstrumentObjectsGenerator();
            instrumentObjectTree.GetRemoveDataInstrumentObjectTree(_rootNode);

            if (radTreeView1.Nodes.Count.Equals(0))
                radTreeView1.Nodes.Add(_rootNode);

            radTreeView1.Nodes[0].Expand();
            radTreeView1.Refresh();
            return true;
        }

        /// <summary>
        /// Starts in selected-items mode; the date picker is already disabled by the designer
        /// settings.
        /// </summary>
        private void RemoveData_Load(object sender, EventArgs e)
        {            
            radioButtonSelectedItems.Checked = true;
            SetNlsLabels();
            MakeTree();
        }

        /// <summary>
        /// Replaces the designer's fixed texts with localized strings.
        /// </summary>
        private void SetNlsLabels()
        {
            Text = LanguageStringManager.GetNlsString("remove_data");
            radioButtonSelectedItems.Text = LanguageStringManager.GetNlsString("selected_items");
            radioButtonOlderThan.Text = LanguageStringManager.GetNlsString("older_than");
            buttonDelete.Text = LanguageStringManager.GetNlsString("delete");
            buttonClose.Text = LanguageStringManager.GetNlsString("close");
            warningLabel.Text = LanguageStringManager.GetNlsString("data_removal_will_result_the_deletion_of_the_actual_data_files");
        }

        /// <summary>
        /// Discards the old tree with all its check marks and builds a fresh one under a new root
        /// node.
        /// </summary>
        private void MakeTree()
        {
            radTreeView1.Nodes.Clear();
            string ttool = LanguageStringManager.GetNlsString("instruments");
            _rootNode = new RadTreeNode(ttool);
            radTreeView1.Nodes.Add(_rootNode);
            if (ShowDatabaseFiles())
                radTreeView1.CheckBoxes = true;
        }

        /// <summary>
        /// Only one input is active at a time: the tree in selected-items mode, the date picker in
        /// older-than mode. Only this radio button's CheckedChanged is wired, and it also fires
        /// when the button is unchecked.
        /// </summary>
        private void radioButtonOlderThan_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonOlderThan.Checked)
            {
                radTreeView1.Enabled = false;
                dateTimePicker1.Enabled = true;
            }
            else
            {
                radTreeView1.Enabled = true;
                dateTimePicker1.Enabled = false;
            }
        }

        /// <summary>
        /// Both arguments empty deletes every batch log row. Otherwise the key is the instrument
        /// text with the character just before its last "(" removed, so "Oven 1 (AB/12)" becomes
        /// "Oven 1(AB/12)". Rows are then deleted by instrument, or by instrument and process group
        /// when one is given. A DataException is shown in a dialog with its stack trace and not
        /// rethrown.
        /// </summary>
        private static void DeleteBatchLogFromDatabase(string instrument, string processGroup)
        {
            try
            {
                string deleteQuery;
                if (string.IsNullOrEmpty(instrument) && string.IsNullOrEmpty(processGroup))
                {
                    deleteQuery = "delete from batchLog";
                    BatchData.DeleteBatchFilesFromDatabase(deleteQuery);
                }
                else
                {
                    if (string.IsNullOrEmpty(processGroup))
                    {
                        var indexOfOpenParanthesis = instrument.LastIndexOf('(');
                        instrument = instrument.Remove(indexOfOpenParanthesis - 1, 1);
                        deleteQuery = "delete from BatchLog where instrument = ?";
                        BatchData.DeleteBatchFilesFromDatabase(deleteQuery, instrument);
                    }
                    else
                    {
                        var indexOfOpenParanthesis = instrument.LastIndexOf('(');
                        instrument = instrument.Remove(indexOfOpenParanthesis - 1, 1);
                        deleteQuery = "delete from BatchLog where instrument = ? and ProcessGroup = ?";
                        BatchData.DeleteBatchFilesFromDatabase(deleteQuery, instrument, processGroup);
                    }
                }
            }
            catch (DataException dataException)
            {
                MessageBoxDialog messageBox = new MessageBoxDialog
                                                  {
                                                      Message = dataException.Message,
                                                      DetailedMessage = dataException.StackTrace,
                                                      Text = LanguageStringManager.GetNlsString("error")
                                                  };
                messageBox.ShowDialog();
            }
        }

        #region WindowsFormDesigner

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private GroupBox groupBox1;
        /// <summary>
        /// Has DialogResult Cancel and is the form's CancelButton, so Escape or a click closes the
        /// dialog; it is disabled while a deletion runs.
        /// </summary>
        private Button buttonClose;
        private Button buttonDelete;
        private Label warningLabel;
        /// <summary>
        /// Marquee bar, hidden except while a deletion runs.
        /// </summary>
        private ProgressBar progressBar1;
        /// <summary>
        /// Shows "dd/MM/yyyy HH:mm:ss" and starts disabled; its value is the cutoff passed to
        /// DeleteOlderThan.
        /// </summary>
        private DateTimePicker dateTimePicker1;
        private RadioButton radioButtonOlderThan;
        private RadioButton radioButtonSelectedItems;
        /// <summary>
        /// Tri-state checkboxes with load on demand; MakeTree refills it after every deletion.
        /// </summary>
        private RadTreeView radTreeView1;
        private RadPanel radPanel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        ///<param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            // Components held by the container are disposed only on an explicit Dispose, not from
            // a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            groupBox1 = new System.Windows.Forms.GroupBox();
            radPanel1 = new Telerik.WinControls.UI.RadPanel();
            radTreeView1 = new Telerik.WinControls.UI.RadTreeView();
            dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            radioButtonOlderThan = new System.Windows.Forms.RadioButton();
            radioButtonSelectedItems = new System.Windows.Forms.RadioButton();
            warningLabel = new System.Windows.Forms.Label();
            buttonClose = new System.Windows.Forms.Button();
            buttonDelete = new System.Windows.Forms.Button();
            progressBar1 = new System.Windows.Forms.ProgressBar();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)radPanel1).BeginInit();
            radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)radTreeView1).BeginInit();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(radPanel1);
            groupBox1.Controls.Add(dateTimePicker1);
            groupBox1.Controls.Add(radioButtonOlderThan);
            groupBox1.Controls.Add(radioButtonSelectedItems);
            groupBox1.Controls.Add(warningLabel);
            groupBox1.Location = new System.Drawing.Point(5, 4);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(472, 421);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            // 
            // radPanel1
            // 
            radPanel1.BackColor = System.Drawing.Color.White;
            radPanel1.Controls.Add(radTreeView1);
            radPanel1.Location = new System.Drawing.Point(9, 43);
            radPanel1.Name = "radPanel1";
            radPanel1.Size = new System.Drawing.Size(425, 326);
            radPanel1.TabIndex = 38;
            // 
            // radTreeView1
            // 
            radTreeView1.AccessibleName = "RadTreeView";
            radTreeView1.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            radTreeView1.AllowDefaultContextMenu = false;
            radTreeView1.BackColor = System.Drawing.Color.White;
            radTreeView1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            radTreeView1.CheckBoxes = true;
            radTreeView1.Font = new System.Drawing.Font("Tahoma", 8.6F);
            radTreeView1.LoadOnDemand = true;
            radTreeView1.Location = new System.Drawing.Point(3, 3);
            radTreeView1.Name = "radTreeView1";
            radTreeView1.Size = new System.Drawing.Size(419, 320);
            radTreeView1.TabIndex = 37;
            radTreeView1.Text = "radTreeView1";
            radTreeView1.TriStateMode = true;
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            dateTimePicker1.Enabled = false;
            dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            dateTimePicker1.Location = new System.Drawing.Point(254, 14);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new System.Drawing.Size(160, 20);
            dateTimePicker1.TabIndex = 36;
            // 
            // radioButtonOlderThan
            // 
            radioButtonOlderThan.AutoSize = true;
            radioButtonOlderThan.Location = new System.Drawing.Point(140, 16);
            radioButtonOlderThan.Name = "radioButtonOlderThan";
            radioButtonOlderThan.Size = new System.Drawing.Size(74, 17);
            radioButtonOlderThan.TabIndex = 35;
            radioButtonOlderThan.TabStop = true;
            radioButtonOlderThan.Text = "Older than";
            radioButtonOlderThan.UseVisualStyleBackColor = true;
            radioButtonOlderThan.CheckedChanged += radioButtonOlderThan_CheckedChanged;
            // 
            // radioButtonSelectedItems
            // 
            radioButtonSelectedItems.AutoSize = true;
            radioButtonSelectedItems.Location = new System.Drawing.Point(9, 16);
            radioButtonSelectedItems.Name = "radioButtonSelectedItems";
            radioButtonSelectedItems.Size = new System.Drawing.Size(95, 17);
            radioButtonSelectedItems.TabIndex = 34;
            radioButtonSelectedItems.TabStop = true;
            radioButtonSelectedItems.Text = "Selected Items";
            radioButtonSelectedItems.UseVisualStyleBackColor = true;
            // 
            // warningLabel
            // 
            warningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            warningLabel.ForeColor = System.Drawing.Color.Red;
            warningLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            warningLabel.Location = new System.Drawing.Point(6, 381);
            warningLabel.Name = "warningLabel";
            warningLabel.Size = new System.Drawing.Size(457, 33);
            warningLabel.TabIndex = 12;
            warningLabel.Text = "Warning: Data Removal will result the deletion of the actual data files from the system which cannot be restored.";
            // 
            // buttonClose
            // 
            buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonClose.AutoSize = true;
            buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            buttonClose.Location = new System.Drawing.Point(377, 431);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new System.Drawing.Size(100, 25);
            buttonClose.TabIndex = 28;
            buttonClose.Text = "&Close";
            buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonDelete
            // 
            buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonDelete.AutoSize = true;
            buttonDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            buttonDelete.Location = new System.Drawing.Point(259, 431);
            buttonDelete.Name = "buttonDelete";
            buttonDelete.Size = new System.Drawing.Size(100, 25);
            buttonDelete.TabIndex = 29;
            buttonDelete.Text = "&Delete";
            buttonDelete.UseVisualStyleBackColor = true;
            buttonDelete.Click += buttonDelete_Click;
            // 
            // progressBar1
            // 
            progressBar1.Location = new System.Drawing.Point(5, 443);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(175, 16);
            progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            progressBar1.TabIndex = 30;
            progressBar1.Visible = false;
            // 
            // RemoveData
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = buttonClose;
            ClientSize = new System.Drawing.Size(480, 463);
            Controls.Add(progressBar1);
            Controls.Add(buttonClose);
            Controls.Add(buttonDelete);
            Controls.Add(groupBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RemoveData";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Remove Data";
            Load += RemoveData_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)radPanel1).EndInit();
            radPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)radTreeView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }


        #endregion
    }
}
