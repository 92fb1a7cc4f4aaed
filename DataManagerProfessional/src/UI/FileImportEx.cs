/*
 * Lets the user browse either the local file system or the folders of instruments reached over
 * FTP, filter the listed files by recorder file type and import the chosen files into the
 * database. Browsing fills a folder tree and a ten-column list view whose last five columns have
 * zero width and carry sort keys; FTP listings arrive as DataTables in which column 0 equal to 2
 * marks a folder. Import opens the shared database connection and collects paths, downloading
 * remote files first into a folder under CommonApplicationData. It then imports them directly
 * through a FileImporter or through an ImportFileList dialog, and shows a summary built from the
 * failure and integrity lists. Long steps run on worker threads while the UI thread spins
 * Application.DoEvents until ThreadState is Stopped, so Cancel stays responsive; results come back
 * through shared fields such as _dtFolderContent, _subFolder and _systemFileList.
 */
#region USING DIRECTIVES

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using DataManagerProfessional.Classes;
using DataManagerPro.DataAccess;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using LogManager;
using NetworkAccess;
using Utility = DataManagerProfessional.Utility;
#endregion

namespace DataManagerProfessional.UI
{
    public partial class FileImportEx : Form
    {
        /// <summary>
        /// Static, so shared by every instance of the form: counts the files AddFilesToList accepts
        /// during one scan, is reset to 0 before each scan and is handed to ImportFileList as
        /// FileCount.
        /// </summary>
        private static int _count;
        /// <summary>
        /// True while the tree shows instruments instead of local disks; most handlers branch on it
        /// to choose between directory calls and FTP calls.
        /// </summary>
        private bool _isFtpFileSystem;
        /// <summary>
        /// Local paths of the files DownLoadFiles fetched successfully; ImportFromFtpServer imports
        /// them and then deletes them.
        /// </summary>
        private readonly List<string> _systemFileList = new List<string>();
        private readonly FileImporter _fileImporter;
        /// <summary>
        /// Remote paths whose download returned zero or less; cleared at the start of each
        /// DownLoadFiles run.
        /// </summary>
        private readonly ArrayList _failedDownloadList = new ArrayList();
        /// <summary>
        /// FailedImports entries for files whose import failed; filled by ImportFileToDatabase or
        /// replaced by the ImportFileList dialog's list, then read by ShowImportSummaryDialog.
        /// </summary>
        private ArrayList _failedImportArrayList = new ArrayList();
        /// <summary>
        /// FailedImports entries for files that were imported but whose FileImporter.IsValid was
        /// above zero; shown in the second section of the summary.
        /// </summary>
        private ArrayList _invalidIntigrityArrayList = new ArrayList();
        /// <summary>
        /// Names of the list items selected for an FTP import; CopyRemoteFilestoLocalSystem
        /// downloads each one from _selectedFolder.
        /// </summary>
        private readonly ArrayList _fileListArray = new ArrayList();
        /// <summary>
        /// Connection settings of the current FTP session; ConnectToDeviceAndListFolders replaces
        /// them, together with the client in _ftpClient, when the server name changes or no
        /// connection is recorded.
        /// </summary>
        private FileTransferProtocol.FTPProperties _ftpPropertiesInstance;
        private FileTransferProtocol.FtpClient _ftpClient;
        /// <summary>
        /// Remote folder path built from tree node texts with each name wrapped in slashes, for
        /// example "/a//b/" for folder b inside folder a; download paths append "/" and a file name
        /// to it.
        /// </summary>
        private string _selectedFolder;
        /// <summary>
        /// Listing from the last ConnectToDeviceAndListFoldersBridge run; written on the worker
        /// thread and read by the UI thread only after that thread has stopped.
        /// </summary>
        private DataTable _dtFolderContent;
        /// <summary>
        /// Listing written by GetSubFolders and read by AddSubFolders once its worker thread stops;
        /// rows use the same column layout as _dtFolderContent.
        /// </summary>
        private DataTable _subFolder = new DataTable();
        /// <summary>
        /// Kept so the dialog's results can be copied back after it closes; disposed at the end of
        /// ImportFiles.
        /// </summary>
        private ImportFileList _fileListDialog;
        /// <summary>
        /// File type filters: comboBox1_SelectedIndexChanged clears all of them and sets at most
        /// one, and GetFileData and PopulateListViewForFTP test them.
        /// </summary>
        private bool _isCSVChannelData;
        private bool _isBinaryChannelData;
        private bool _isBatchData;
        private bool _isBatchLog;
        private bool _isAuditLog;
        private bool _isAlarmLog;
        private bool _isTotalizerLog;
        private bool _isAllRecorderFiles;
        /// <summary>
        /// Worker threads for the local folder scan and for the FTP download; button1_Click aborts
        /// whichever is running.
        /// </summary>
        private Thread _importThread;
        private Thread _ftpDownloadThread;
        /// <summary>
        /// Set by button1_Click when a worker is aborted; each wait loop checks it after its thread
        /// stops and returns early.
        /// </summary>
        private bool _isImportThreadAborted;
        /// <summary>
        /// Return value of FtpClient.Connect; zero means no connection, which forces a fresh
        /// connection on the next listing and stops PopulateDirectories from fetching subfolders.
        /// </summary>
        private int _connectionState;
        /// <summary>
        /// Counts of files the importer reported as valid or invalid; reset by ImportFiles and
        /// inserted into the summary message.
        /// </summary>
        private int _validFileCount;
        private int _inValidFileCount;
        private string[] _strArrFolders;
        /// <summary>
        /// Tree node whose contents are shown; set by PopulateNodeContents callers and
        /// BeforeExpand, and reused when the file type filter changes.
        /// </summary>
        private TreeNode _nodeCurrent;
        /// <summary>
        /// True once the list selection changes and false after any tree selection or tree click;
        /// import then takes only the selected items instead of the whole folder.
        /// </summary>
        private bool _isFileListSelected;
        /// <summary>
        /// True when instrument rows carry user name and password columns; SaveUserDetails does
        /// nothing unless it is set.
        /// </summary>
        private bool _isNewDatabase;
        /// <summary>
        /// Every FTP file item from the last PopulateFiles call, kept so PopulateListViewForFTP can
        /// refilter without asking the server again.
        /// </summary>
        private List<ListViewItem> ftpListview = new List<ListViewItem>();
        /// <summary>
        /// Guard counter for listViewFileList_ColumnWidthChanged.
        /// </summary>
        private int _count1;

        private IContainer components;
        private TreeView tvFolders;
        private ListView listViewFileList;
        private ImageList m_imageListTreeView;
        private SplitContainer splitContainer1;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbLocalFileSystem;
        private ToolStripButton tsbFTPFileSystem;
        private ToolStripButton tsbImport;
        private ToolStripDropDownButton tsbView;
        private ToolStripMenuItem listToolStripMenuItem;
        private ToolStripMenuItem detailsToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem addInstrumentToolStripMenuItem;
        private ToolStripMenuItem deleteInstrumentToolStripMenuItem;
        private Button connectButton;
        private TextBox passwordTextBox;
        private TextBox userNameTextBox;
        private Label labelPassword;
        private Label labelUserName;
        private TextBox ftpAddressTextBox;
        private Label labelFtpAddress;
        /// <summary>
        /// Root of the instrument tree built by PopulateWithInstrument; new instruments are added
        /// under it.
        /// </summary>
        private TreeNode rootNode;
        /// <summary>
        /// Node last clicked or selected; FTP folder listings add their child nodes here and
        /// disconnect clears its children.
        /// </summary>
        private TreeNode selectedNode;
        private StatusStrip statusStrip;
        /// <summary>
        /// Local tree root kept while the FTP tree is shown, so tsbLocalFileSystem_Click can put it
        /// back.
        /// </summary>
        private TreeNode localSystemTreeNode;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem importToTheDatabaseToolStripMenuItem;
        private ImageList smallImageList;
        private Panel panel1;
        private Panel panel2;
        private Button importButton;
        private Button closeButton;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel currentFolderToolStripStatusLabel;
        private Label labelFilesOfType;
        private ComboBox comboBoxFilesOfType;
        private Panel connectionDetailPanel;
        private Button cancelButton;
        private ToolStripMenuItem disconnectInstrumentToolStripMenuItem;
        private ProgressBar progressBar1;
        /// <summary>
        /// listViewFileList_ColumnClick sets its SortColumn to one of the hidden key columns five
        /// to nine.
        /// </summary>
        private ListViewColumnSorter listViewColumnSorter;
        private HelpProvider helpProvider1;
        private ToolStripButton toolStripButtonGoToParentFolder;
        private Panel panel4;
        private Panel panel5;
        private TextBox textBoxAddress;
        private Panel panel3;
        private Label lblAddress;
        private ProgressBar progressBarFtpDownload;
        private CheckBox checkBoxSaveUserDetails;
        #region OnLoad

        /// <summary>
        /// The desktop node must exist before PopulateDriveList and AddDesktopContentsNode, because
        /// both attach their nodes under tvFolders.Nodes[0]; the sorter is attached after the tree
        /// is built.
        /// </summary>
        public FileImportEx()
        {
            // Required for Windows Form Designer support.
            InitializeComponent();

            // Only the initial empty table gets this locale; GetSubFolders later replaces the
            // table with the one the FTP client returns.
            _subFolder.Locale = System.Globalization.CultureInfo.InvariantCulture;
            AddDesktopNode();
            PopulateDriveList();
            AddDesktopContentsNode();
            _fileImporter = new FileImporter();
            listViewColumnSorter = new ListViewColumnSorter();
            listViewFileList.ListViewItemSorter = listViewColumnSorter;
        }

        /// <summary>
        /// Replaces the whole tree with one root holding a node per instrument row from the
        /// database, then resets the list view columns.
        /// </summary>
        private void PopulateWithInstrument()
        {
            tvFolders.Nodes.Clear();
            string rootNodeString = LanguageStringManager.GetNlsString("instruments");
            rootNode = new TreeNode(rootNodeString);
            DataTable dtInstrumentDetails = CommonDatabase.PopulateInstruments();

            string instrumentName;
            foreach (DataRow drInstDetails in dtInstrumentDetails.Rows)
            {
                // When column 1 holds "21", the default port used in ConnectToDeviceAndListFolders
                // and SaveUserDetails, the node shows column 0 alone; otherwise its text is
                // "column0:column1", which later code splits at ':' to recover the server name.
                if (drInstDetails[1].ToString() == "21")
                    instrumentName = drInstDetails[0].ToString();
                else
                    instrumentName = drInstDetails[0] + ":" + drInstDetails[1];
                TreeNode tn = rootNode.Nodes.Add(instrumentName);

                // Four-column rows also carry user name and password; the tag "user:::password" is
                // parsed back in tvFolders_NodeMouseClick, which decrypts the password part, so
                // column 3 is used as stored, already encrypted.
                if (drInstDetails.ItemArray.Length == 4)
                {
                    _isNewDatabase = true;
                    string ftpUsername = drInstDetails[2].ToString();
                    string ftpPassword = drInstDetails[3].ToString();
                    // Instruments without a stored user name get no tag, which makes the
                    // connection panel start with empty boxes.
                    if (!string.IsNullOrEmpty(ftpUsername))
                        tn.Tag = ftpUsername + ":::" + ftpPassword;
                }
            }
            tvFolders.Nodes.Add(rootNode);

            InitListView();
        }

        /// <summary>
        /// Adds the top desktop node with image 9, the index PopulateNodeContents tests to
        /// recognise it.
        /// </summary>
        private void AddDesktopNode()
        {
            string rootNodeString = LanguageStringManager.GetNlsString("desktop");
            TreeNode rootNode = new TreeNode(rootNodeString,9,9);
            tvFolders.Nodes.Add(rootNode);
        }

        /// <summary>
        /// Adds a computer node (image 0) under the desktop node and one child per logical drive,
        /// with an icon pair chosen from the drive type.
        /// </summary>
        private void PopulateDriveList()
        {
            Cursor = Cursors.WaitCursor;
            string rootNodeString = LanguageStringManager.GetNlsString("my_computer");
            TreeNode rootNode = new TreeNode(rootNodeString, 0, 0);

            // Nodes[0] is the desktop node, so the computer node becomes its first child, the node
            // the Load handler selects.
            tvFolders.Nodes[0].Nodes.Add(rootNode);
            TreeNodeCollection nodes = rootNode.Nodes; 
            string[] strDrives = Directory.GetLogicalDrives();
            int imageIndex;
            int selectedImageIndex;

            foreach (string strDrive in strDrives)
            {
                DriveInfo driveInfo = new DriveInfo(strDrive);
                DriveType dType = driveInfo.DriveType;

                switch (dType)
                {
                    case DriveType.Removable:
                        imageIndex = 1;
                        selectedImageIndex = 1;
                        break;
                    case DriveType.Fixed:
                        imageIndex = 6;
                        selectedImageIndex = 6;
                        break;
                    case DriveType.CDRom:
                        imageIndex = 7;
                        selectedImageIndex = 7;
                        break;
                    case DriveType.Network:
                        imageIndex = 8;
                        selectedImageIndex = 8;
                        break;
                    // Unknown and other drive types use the 2/3 pair that folder nodes use
                    // elsewhere in this form.
                    default:
                        imageIndex = 2;
                        selectedImageIndex = 3;
                        break;
                }
                rootNode = new TreeNode(strDrive, imageIndex, selectedImageIndex);
                nodes.Add(rootNode);
            }

            // Rebuilding the columns also empties the list.
            InitListView();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Adds each desktop subfolder under the desktop node together with its own subfolders, so
        /// those nodes can show an expand glyph before they are opened.
        /// </summary>
        private void AddDesktopContentsNode()
        {
            string desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            string[] strDrives = Directory.GetDirectories(desktopFolder);
            string strDriveLetter;
            TreeNode tn;

            foreach (string strDrive in strDrives)
            {
                strDriveLetter = GetPathName(strDrive);
                tn = new TreeNode(strDriveLetter, 2, 3);
                tvFolders.Nodes[0].Nodes.Add(tn);

                string[] childDrives = Directory.GetDirectories(strDrive);

                foreach (string childDrive in childDrives)
                {
                    string childDriveLetter = GetPathName(childDrive);
                    TreeNode childNode = new TreeNode(childDriveLetter, 2, 3);
                    if (!tn.Nodes.Contains(childNode))
                        tn.Nodes.Add(childNode);
                }
            }
        }

        /// <summary>
        /// Removes every child of the desktop node and clears the list so PopulateNodeContents can
        /// rebuild them.
        /// </summary>
        private void RemoveDesktopContent()
        {
            tvFolders.Nodes[0].Nodes.Clear();
            listViewFileList.Clear();
        }

        #endregion

        #region Events

        public TreeNode SelectedNode
        {
            get { return selectedNode; }
            set { selectedNode = value; }
        }

        /// <summary>
        /// Handles only the local file system; the image index tells which kind of node is current:
        /// 9 is the desktop node, 0 the computer node and anything else a drive or folder.
        /// </summary>
        private void PopulateNodeContents(FileSource fileSource)
        {
            if (fileSource == FileSource.LocalSystem && _nodeCurrent.SelectedImageIndex == 9)
            {
                textBoxAddress.Text = _nodeCurrent.Text;
                if (!_nodeCurrent.IsExpanded)
                {
                    // Children are rebuilt only while the desktop node is collapsed, so an open
                    // tree keeps its expanded state.
                    RemoveDesktopContent();
                    PopulateDriveList();
                    AddDesktopContentsNode();
                }
                PopulateListView(tvFolders.Nodes[0]);                
            }
            else if (fileSource == FileSource.LocalSystem && _nodeCurrent.SelectedImageIndex == 0)
            {
                textBoxAddress.Text = _nodeCurrent.Text;
                // The computer node lists nothing itself; expanding it shows the drives instead.
                tvFolders.Nodes[0].Expand();
                tvFolders.Nodes[0].Nodes[0].Expand();
                listViewFileList.Clear();
            }
            else if (fileSource == FileSource.LocalSystem)
            {
                // Temp bundles the node and its child collection for PopulateDirectory, which
                // takes a single object argument.
                Temp temp;
                temp.nodeCurrent = _nodeCurrent;
                temp.nodeCurrentCollection = _nodeCurrent.Nodes;
                PopulateDirectory(temp);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Windows.Forms.Control.set_Text(System.String)")]
        private void tvFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            importButton.Enabled = true;
            var strFolderName = string.Empty;
            _isFileListSelected = false;
            selectedNode = e.Node;
            // Going up is possible only from a node that has a parent.
            toolStripButtonGoToParentFolder.Enabled = !(tvFolders.SelectedNode.Parent == null);

            try
            {
                if (!_isFtpFileSystem)
                {
                    Cursor = Cursors.WaitCursor;
                    _nodeCurrent = e.Node;
                    PopulateNodeContents(FileSource.LocalSystem);
                    Cursor = Cursors.Default;
                }
                else
                {
                    // Level 0 is the instruments root and level 1 an instrument; only deeper nodes
                    // are remote folders that can be listed.
                    importButton.Enabled = false;
                    TreeNode curNode = e.Node;
                    TreeNode parent = curNode.Parent;

                    if (parent == null)
                    {
                        textBoxAddress.Text = "ftp://";
                    }
                    else if (curNode.Level == 1)
                    {
                        textBoxAddress.Text = "ftp://" + curNode.Text;
                    }

                    if (e.Node.Level >= 2)
                    {
                        parent = e.Node;

                        // Walks from the node up to level 2, prepending "/name/" each time. For
                        // folder b at level 3 inside folder a: first "/b/", then "/a//b/".
                        for (int i = 1; i < e.Node.Level; i++)
                        {
                            strFolderName = "/" + parent.Text + "/" + strFolderName;
                            parent = parent.Parent;
                        }

                        if (_selectedFolder != strFolderName)
                            _selectedFolder = strFolderName;

                        // see the ftp address.
                        string ipFtpAddress = string.Empty;
                        parent = e.Node;
                        // This second walk also takes in the instrument level and builds
                        // "host/a/b/" style text for the address bar only.
                        for (int i = 1; i <= e.Node.Level; i++)
                        {
                            ipFtpAddress = parent.Text + "/" + ipFtpAddress;
                            parent = parent.Parent;
                        }
                        textBoxAddress.Text = "ftp://" + ipFtpAddress;

                        ArrayList arrList = new ArrayList();
                        arrList.Add(_selectedFolder);
                        arrList.Add(parent.Text.Split(':')[0]);
                        // The listing runs on its own thread while this loop keeps pumping
                        // messages, so the form repaints until ThreadState becomes Stopped.
                        Thread connectToDeviceAndListFolders = new Thread(ConnectToDeviceAndListFoldersBridge);
                        Cursor = Cursors.WaitCursor;
                        connectToDeviceAndListFolders.Start(arrList);

                        //Wait till the connect to device and list folders thread completes.
                        while (connectToDeviceAndListFolders.ThreadState != ThreadState.Stopped)
                            Application.DoEvents();

                        Cursor = Cursors.Default;
                        connectionDetailPanel.Visible = false;
                        listViewFileList.Items.Clear();
                        // PopulateFiles reads _dtFolderContent, which the stopped thread has just
                        // written.
                        PopulateFiles(_dtFolderContent);                        
                    }

                    if (listViewFileList.Items.Count > 0)
                        importButton.Enabled = true;
                    
                }
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Adds five visible columns and five zero-width key columns, then replaces the visible
        /// headings with localized text. By index the keys are zero-padded size (5), created ticks
        /// (6), modified ticks (7), name key (8) and type key (9), as filled by GetFileData and
        /// GetDirectoryInfo. Clear also removes every item, so callers use this to empty the list.
        /// </summary>
        private void InitListView()
        {
            listViewFileList.Clear();
            listViewFileList.Columns.Add("Name", 250, HorizontalAlignment.Left);
            listViewFileList.Columns.Add("Size", 75, HorizontalAlignment.Right);
            listViewFileList.Columns.Add("Type", 100, HorizontalAlignment.Left);
            listViewFileList.Columns.Add("Created", 140, HorizontalAlignment.Left);
            listViewFileList.Columns.Add("Modified", 140, HorizontalAlignment.Left);
            //Not for display: Use for sorting.
            //Name
            listViewFileList.Columns.Add(string.Empty, 0);
            //Size
            listViewFileList.Columns.Add(string.Empty, 0);
            //Created
            listViewFileList.Columns.Add(string.Empty, 0);
            //Modified
            listViewFileList.Columns.Add(string.Empty, 0);
            //Type
            listViewFileList.Columns.Add(string.Empty, 0);

            listViewFileList.Columns[0].Text = LanguageStringManager.GetNlsString("name1");
            listViewFileList.Columns[1].Text = LanguageStringManager.GetNlsString("size");
            listViewFileList.Columns[2].Text = LanguageStringManager.GetNlsString("type");
            listViewFileList.Columns[3].Text = LanguageStringManager.GetNlsString("created");
            listViewFileList.Columns[4].Text = LanguageStringManager.GetNlsString("modified");
        }

        /// <summary>
        /// Lists a folder node and, if it is collapsed, replaces its children with one node per
        /// subdirectory. A missing path, an unreadable drive or denied access ends with a message
        /// box instead of an exception.
        /// </summary>
        private void PopulateDirectory(object obj)
        {
            Temp tmp = (Temp)obj;
            TreeNode nodeCurrent = tmp.nodeCurrent;
            TreeNodeCollection nodeCurrentCollection = tmp.nodeCurrentCollection;

            if (nodeCurrent.SelectedImageIndex != 0)
            {
                try
                {
                    string fullPathName = Utility.GetFullPath(nodeCurrent.FullPath);
                    // Doubled backslashes are collapsed only for the address bar; the directory
                    // calls below use the path as Utility.GetFullPath returned it.
                    string correctFolderName = fullPathName.Replace(@"\\", @"\");
                    textBoxAddress.Text = correctFolderName;

                    if (!Directory.Exists(fullPathName))
                    {
                        string warningMessage = LanguageStringManager.GetNlsString("path_does_not_exist_or_not_ready");
                        ArrayList arrList = new ArrayList();
                        arrList.Add(fullPathName);
                        warningMessage = Utility.InsertVariableText(warningMessage, arrList);
                        Utility.ErrorMessageBox(warningMessage);
                        return;
                    }

                    // A false return means the listing hit an IO or access error, so the tree is
                    // left as it was.
                    if (!PopulateListView(nodeCurrent))
                        return;

                    if (!nodeCurrent.IsExpanded)
                    {
                        nodeCurrent.Nodes.Clear();
                        string[] dirs = Directory.GetDirectories(Utility.GetFullPath(nodeCurrent.FullPath));

                        foreach (string dir in dirs)
                        {
                            string path = dir;
                            string nodeName = GetPathName(path);
                            TreeNode treenode = new TreeNode(nodeName, 2, 3);

                            if (!nodeCurrentCollection.ContainsKey(nodeName))
                                nodeCurrentCollection.Add(treenode);
                        }
                    }
                }
                catch (IOException) //for a floppy drive
                {
                    string message = LanguageStringManager.GetNlsString("ERR_162005");
                    Utility.ErrorMessageBox(message);
                }
                catch (UnauthorizedAccessException)
                {
                    string message = LanguageStringManager.GetNlsString("ERR_162006");
                    Utility.ErrorMessageBox(message);
                }
            }
        }

        /// <summary>
        /// Returns the last '\\'- or '/'-separated segment, so "C:\\a\\b" becomes "b". A path ending in
        /// '\\', such as a drive root "C:\\", returns an empty string.
        /// </summary>
        private static string GetPathName(string path)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;

            char[] separator = { '\\', '/' };
            string[] folderName = path.Split(separator);
            int count = folderName.Length;

            return folderName[count - 1];
        }

        /// <summary>
        /// Refills the list for a local node: subdirectories first, then files that pass
        /// GetFileData's type filter. Returns false only when reading the directory throws; a
        /// missing directory shows a message and still returns true, and the computer node (image
        /// 0) leaves the list empty.
        /// </summary>
        private bool PopulateListView(TreeNode nodeCurrentValue)
        {
            int iIndex = 0;
            InitListView();
            smallImageList.Images.Add(m_imageListTreeView.Images[2]);

            if (nodeCurrentValue.SelectedImageIndex != 0)
            {
                if (!Directory.Exists(Utility.GetFullPath(nodeCurrentValue.FullPath)))
                {
                    string strErr = LanguageStringManager.GetNlsString("directory_or_path") + ' ';
                    strErr += nodeCurrentValue + " " + LanguageStringManager.GetNlsString("does_not_exist");
                    Utility.ErrorMessageBox(strErr);
                }
                else
                {
                    try
                    {
                        string[] strArrDir = Directory.GetDirectories(Utility.GetFullPath(nodeCurrentValue.FullPath));
                        _strArrFolders = new string[strArrDir.Length];

                        foreach (string dir in strArrDir)
                        {
                            string[] arrListStr = GetDirectoryInfo(dir);

                            if (arrListStr != null)
                            {
                                //Create new item
                                var itm = new ListViewItem(arrListStr, 1) { UseItemStyleForSubItems = false };

                                // Colours the hidden key columns five to nine white.
                                for (int colIndex = 5; colIndex < 10; colIndex++)
                                {
                                    itm.SubItems[colIndex].ForeColor = Color.White;
                                }

                                //Add to List
                                listViewFileList.Items.Add(itm);

                                //Adding File to arraylist to compare with Ftp file
                                _strArrFolders[iIndex] = itm.Text;
                                iIndex++;
                            }
                        }

                        string[] strArrFile = Directory.GetFiles(Utility.GetFullPath(nodeCurrentValue.FullPath));

                        foreach (string file in strArrFile)
                        {
                            string[] arrListStr = GetFileData(file);

                            if (arrListStr != null)
                            {
                                // The icon index comes from UtilityEx.GetIcon, which is given
                                // smallImageList along with the path.
                                int iconID = UtilityEx.GetIcon(file, smallImageList);
                                //Create new Item
                                var itm = new ListViewItem(arrListStr, iconID) { UseItemStyleForSubItems = false };

                                for (int colIndex = 5; colIndex < 10; colIndex++)
                                {
                                    itm.SubItems[colIndex].ForeColor = Color.White;
                                }

                                //Add to List
                                listViewFileList.Items.Add(itm);
                            }
                        }
                    }
                    catch (IOException) //for a floppy drive
                    {
                        return false;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the ten cells for a folder row: name, localized folder type and two dates, plus
        /// hidden keys; the size cells stay null. The name key starts with "A" and the type key is
        /// a run of zeros while files use "B" prefixes, so under an ordinal text sort folders come
        /// before files; folder tick keys start with "Z".
        /// </summary>
        private static string[] GetDirectoryInfo(string directoryName)
        {
            string[] arrListStr = new string[10];

            var objDirectory = new DirectoryInfo(directoryName);
            DateTime dCreated = objDirectory.CreationTime;
            DateTime dtLastModified = objDirectory.LastAccessTime;

            arrListStr[0] = GetPathName(directoryName);
            arrListStr[8] = "A" + GetPathName(directoryName);

            // Outside daylight saving time one hour is added to both the display text and the tick
            // key, so a creation time of 10:00 in winter shows as 11:00; during daylight saving
            // the time is used unchanged.
            if (!TimeZone.CurrentTimeZone.IsDaylightSavingTime(dCreated))
            {
                arrListStr[3] = Utility.FormatDate(dCreated.AddHours(1));
                arrListStr[6] = "Z" + dCreated.AddHours(1).Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                arrListStr[3] = Utility.FormatDate(dCreated);
                arrListStr[6] = "Z" + dCreated.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (!TimeZone.CurrentTimeZone.IsDaylightSavingTime(dtLastModified))
            {
                arrListStr[4] = Utility.FormatDate(dtLastModified.AddHours(1));
                arrListStr[7] = "Z" + dtLastModified.AddHours(1).Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                arrListStr[4] = Utility.FormatDate(dtLastModified);
                arrListStr[7] = "Z" + dtLastModified.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            arrListStr[2] = LanguageStringManager.GetNlsString("file_folder");
            arrListStr[9] = "0000000000000";

            return arrListStr;
        }

        /// <summary>
        /// Returns null when the extension fails the active type filter, which makes
        /// PopulateListView skip the file; otherwise returns the ten cells of a file row.
        /// </summary>
        private string[] GetFileData(string fileName)
        {
            string[] arrListStr = new string[10];

            FileInfo objFile = new FileInfo(fileName);

            // Each flag is tested against its own unanchored pattern on the extension, dot
            // included: with binary channel data selected ".B01" and ".DX0" pass while ".D01"
            // returns null. With "All Files" chosen no flag is set and every file passes.
            if ((_isBinaryChannelData && !Regex.IsMatch(objFile.Extension, @"[.](([B][0-9][0-9])|([D][X][0])|([d][x][0]))"))
                || (_isCSVChannelData && !Regex.IsMatch(objFile.Extension, @"[.][D][0-9][0-9]"))
                || (_isBatchData && !Regex.IsMatch(objFile.Extension, @"[.](([V][0-9][0-9])|([D][X][0])|([d][x][0]))"))
                || (_isBatchLog && !Regex.IsMatch(objFile.Extension, @"[.](([X][E][0-9])|([B][X][0])|([b][x][0]))"))
                || (_isAuditLog && !Regex.IsMatch(objFile.Extension, @"[.](([A][E,0-9][0-9])|([a][x][0])|([A][X][0]))"))
                || (_isAlarmLog && !Regex.IsMatch(objFile.Extension, @"[.](([E][E,0-9][0-9])|([e][x][0])|([E][X][0]))"))
                || (_isTotalizerLog && !Regex.IsMatch(objFile.Extension, @"[.](([T][E,0-9][0-9])|([t][x][0])|([T][X][0]))"))
                // ELITE/PRIDERIX/BABYRVG/BABYDM files proper prefix and suffix
                || (_isAllRecorderFiles && !Regex.IsMatch(objFile.Extension, @"[.][A,B,D,E,V,X,T,d,e,a,t,b][E,0-9,x,X][0-9]")))
                return null;

            // FileInfo.Length throws FileNotFoundException, an IOException, if the file vanished
            // after listing; PopulateListView's handler then returns false.
            long l = objFile.Length;
            DateTime dCreated = objFile.CreationTime;
            DateTime dtLastModified = objFile.LastWriteTime;

            arrListStr[0] = GetPathName(fileName);
            arrListStr[8] = "B" + GetPathName(fileName);

            arrListStr[1] = Utility.FormatSize(l);
            string typeString = UtilityEx.GetFileType(fileName);
            arrListStr[2] = typeString;
            arrListStr[9] = "B" + typeString;


            // Same daylight saving adjustment as in GetDirectoryInfo, but file tick keys carry no
            // "Z" prefix.
            if (!TimeZone.CurrentTimeZone.IsDaylightSavingTime(dCreated))
            {
                arrListStr[3] = Utility.FormatDate(dCreated.AddHours(1));
                arrListStr[6] = dCreated.AddHours(1).Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                arrListStr[3] = Utility.FormatDate(dCreated);
                arrListStr[6] = dCreated.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (!TimeZone.CurrentTimeZone.IsDaylightSavingTime(dtLastModified))
            {
                arrListStr[4] = Utility.FormatDate(dtLastModified.AddHours(1));
                arrListStr[7] = dtLastModified.AddHours(1).Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                arrListStr[4] = Utility.FormatDate(dtLastModified);
                arrListStr[7] = dtLastModified.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // The size key is padded to eleven digits so a text sort orders sizes numerically:
            // 1536 bytes becomes "00000001536".
            arrListStr[5] = l.ToString("00000000000", System.Globalization.CultureInfo.InvariantCulture);

            return arrListStr;
        }

        /// <summary>
        /// Adds a child under selectedNode for each folder row (column 0 equal to 2) whose text is
        /// not already there; while a connection is recorded it also loads the subtree of each
        /// folder through AddSubFolders, using _selectedFolder plus "/" and the folder name as the
        /// path.
        /// </summary>
        private void PopulateDirectories(DataTable dataTable)
        {
            if (dataTable != null)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    if (int.Parse(dr[0].ToString(), System.Globalization.CultureInfo.InvariantCulture).Equals(2))
                    {
                        TreeNode treeNode = new TreeNode(dr[1].ToString());

                        if (!CheckNodeExists(treeNode))
                            selectedNode.Nodes.Add(treeNode);

                        if (_connectionState != 0)
                            AddSubFolders(_selectedFolder + @"/" + dr[1], treeNode);
                    }
                }
            }
        }

        /// <summary>
        /// Compares texts with case-sensitive string equality against the direct children of
        /// selectedNode only.
        /// </summary>
        private bool CheckNodeExists(TreeNode treeNode)
        {
            bool result = false;
            foreach (TreeNode node in selectedNode.Nodes)
            {
                if (treeNode.Text == node.Text)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Fills the list from an FTP listing, taking every row whose column 0 is not 2 as a file,
        /// and caches the items in ftpListview for later refiltering; no type filter is applied
        /// here.
        /// </summary>
        private void PopulateFiles(DataTable dataTable)
        {
            InitListView();
            if (listViewFileList.Columns.Count == 4)
                listViewFileList.Columns.RemoveAt(3);
            string[] arrListStr = new string[10];
            ftpListview.Clear();
            // if the connection type and the selected folder are the same , fill the list view
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    if (!int.Parse(dr[0].ToString(), System.Globalization.CultureInfo.InvariantCulture).Equals(2))
                    {
                        string strItem = dr[1].ToString();//name of the file
                        long size = Convert.ToInt64(dr[4], System.Globalization.CultureInfo.InvariantCulture);
                        // Column 3 is read as "MM-dd-yyyy hh:mmAM" style text: splitting at '-'
                        // and ' ' yields month, day, year and the time, in that order.
                        string[] dateToEdit = dr[3].ToString().Split("- ".ToCharArray());
                        bool pm = (dateToEdit[3].Contains("PM") || dateToEdit[3].Contains("pm"));
                        if (dateToEdit[3].Contains("PM") || dateToEdit[3].Contains("pm") || dateToEdit[3].Contains("AM") || dateToEdit[3].Contains("am"))
                        {
                            dateToEdit[3] = dateToEdit[3].Remove(dateToEdit[3].Length - 2);
                        }
                        string[] time = dateToEdit[3].Split(":".ToCharArray());
                        // Converts to 24-hour time: "02:30" with PM gives hour 14, "12:05" with PM
                        // stays 12, and "12:05" with AM becomes hour 0. Seconds are always zero.
                        if (pm) // pm
                        {
                            int fhour = Convert.ToInt32(time[0]);
                            if (fhour != 12)
                            {
                                fhour = fhour + 12;
                                time[0] = fhour.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }
                        else // am
                        {
                            int ihour = Convert.ToInt32(time[0]);
                            if (ihour == 12)
                            {
                                ihour = ihour - 12;
                                time[0] = ihour.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }
                        DateTime modifytime = new DateTime(int.Parse(dateToEdit[2], System.Globalization.CultureInfo.InvariantCulture),
                            int.Parse(dateToEdit[0], System.Globalization.CultureInfo.InvariantCulture), int.Parse(dateToEdit[1], System.Globalization.CultureInfo.InvariantCulture), int.Parse(time[0], System.Globalization.CultureInfo.InvariantCulture),
                            int.Parse(time[1], System.Globalization.CultureInfo.InvariantCulture), int.Parse("0", System.Globalization.CultureInfo.InvariantCulture));

                        // The display text uses the current short date pattern plus " HH:mm",
                        // formatted with the invariant culture.
                        if (System.Globalization.DateTimeFormatInfo.CurrentInfo != null)
                        {
                            string dateTimeformat = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                            dateTimeformat = dateTimeformat + " HH:mm";

                            string strDate = modifytime.ToString(dateTimeformat, System.Globalization.CultureInfo.InvariantCulture);

                            arrListStr[0] = strItem;
                            arrListStr[8] = "B" + strItem;

                            arrListStr[1] = size.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            arrListStr[5] = size.ToString("00000000000", System.Globalization.CultureInfo.InvariantCulture);

                            string typeString = UtilityEx.GetFtpFileType(strItem);
                            arrListStr[2] = typeString;
                            arrListStr[9] = "B" + typeString;
                            arrListStr[3] = strDate;
                        }

                        // The tick key uses the FTP time as parsed, without the daylight saving
                        // shift applied to local files.
                        arrListStr[6] = modifytime.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        int iconID = UtilityEx.GetIconForFtp(strItem, smallImageList);
                        var itm = new ListViewItem(arrListStr, iconID);
                        listViewFileList.Items.Add(itm);
                        // The same item objects go into ftpListview so PopulateListViewForFTP can
                        // put them back after a filter change.
                        ftpListview.Add(itm);
                    }
                }
            }
        }

        /// <summary>
        /// The two view items work as a pair: each sets the view and checks itself while unchecking
        /// the other.
        /// </summary>
        private void listToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listViewFileList.View = View.List;
            detailsToolStripMenuItem.Checked = false;
            listToolStripMenuItem.Checked = true;
        }

        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listViewFileList.View = View.Details;
            detailsToolStripMenuItem.Checked = true;
            listToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Switches to the FTP tree. The flag is set first so the selection change below goes
        /// through the FTP branch of tvFolders_AfterSelect, and the local root is saved before
        /// PopulateWithInstrument clears the tree so tsbLocalFileSystem_Click can restore it.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                _isFtpFileSystem = true;
                localSystemTreeNode = tvFolders.Nodes[0];
                tvFolders.ContextMenuStrip = contextMenuStrip1;
                PopulateWithInstrument();
                tvFolders.Nodes[0].Expand();
                tvFolders.SelectedNode = tvFolders.Nodes[0];
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
                ApplicationLog.Write("ERR-162009: " + ex.Message, true);
                ApplicationLog.CloseLogFile();
            }
        }

        /// <summary>
        /// In FTP mode a click on the root hides the instrument menu items and the connection
        /// panel. A right click on an instrument shows the context menu with delete and disconnect,
        /// and a left click opens the connection panel filled from the node tag.
        /// </summary>
        private void tvFolders_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            _isFileListSelected = false;
            try
            {
                selectedNode = e.Node;

                if (_isFtpFileSystem)
                {
                    TreeNode curNode = e.Node;
                    TreeNode parent = curNode.Parent;

                    if (parent == null)
                    {
                        deleteInstrumentToolStripMenuItem.Visible = false;
                        disconnectInstrumentToolStripMenuItem.Visible = false;
                        connectionDetailPanel.Visible = false;
                        return;
                    }

                    if (e.Button == MouseButtons.Right && e.Node.Level < 2)
                    {
                        tvFolders.SelectedNode = e.Node;
                        deleteInstrumentToolStripMenuItem.Visible = true;
                        disconnectInstrumentToolStripMenuItem.Visible = true;
                        contextMenuStrip1.Show();
                    }

                    if (e.Button == MouseButtons.Left && e.Node.Level == 1)
                    {
                        listViewFileList.Clear();
                        connectionDetailPanel.Visible = true;
                        ftpAddressTextBox.Text = curNode.Text;
                        var ftpDetail = curNode.Tag;

                        if (ftpDetail != null)
                        {
                            string ftpCombination = ftpDetail.ToString();
                            // Split takes each ':' as a separator, so the tag "user:::pw" gives
                            // "user", "", "" and "pw"; only exactly four parts fill the boxes, so
                            // a user name or stored password containing ':' leaves them as they
                            // were.
                            string[] ftpArray = ftpCombination.Split(":::".ToCharArray());
                            if (ftpArray.Length == 4)
                            {
                                userNameTextBox.Text = ftpArray[0];
                                passwordTextBox.Text = string.IsNullOrEmpty(ftpArray[3]) ? string.Empty : DecryptEncryptManager.Decrypt(ftpArray[3]);
                                checkBoxSaveUserDetails.Checked = true;
                            }
                        }
                        else
                        {
                            // An untagged instrument clears both boxes, while the save-details
                            // check box keeps its last state.
                            userNameTextBox.Text = string.Empty;
                            passwordTextBox.Text = string.Empty;
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
                ApplicationLog.Write("ERR-162010: " + ex.Message, true);
                ApplicationLog.CloseLogFile();
            }
        }

        /// <summary>
        /// Worker-thread entry: unpacks folder and server name from the ArrayList and stores the
        /// listing in _dtFolderContent for the waiting UI thread. The application culture is copied
        /// first so culture-dependent work on this thread matches the user's choice.
        /// </summary>
        public void ConnectToDeviceAndListFoldersBridge(object value)
        {
            if (GlobalData.globalCultureInfo != null)
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            ArrayList arrList = (ArrayList)value;
            string strFolderName = (string)arrList[0];
            string strServerName = (string)arrList[1];
            _dtFolderContent = ConnectToDeviceAndListFolders(strFolderName, strServerName);
        }

        /// <summary>
        /// Does nothing unless the FTP tree is showing; it clears the flag, swaps the saved local
        /// root back in and selects it, which lists it again through tvFolders_AfterSelect.
        /// </summary>
        private void tsbLocalFileSystem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_isFtpFileSystem)
                {
                    _isFtpFileSystem = false;
                    connectionDetailPanel.Visible = false;
                    tvFolders.ContextMenuStrip = null;
                    tvFolders.Nodes.Clear();
                    tvFolders.Nodes.Add(localSystemTreeNode);
                    tvFolders.SelectedNode = tvFolders.Nodes[0];
                    textBoxAddress.Text = tvFolders.SelectedNode.Text;
                }
            }
            catch (IOException ex)
            {
                ApplicationLog.Write("ERR-162003: " + ex.Message, true);
                ApplicationLog.CloseLogFile();
            }
        }

        private void addInstrumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAddInstrumentDialog();
        }

        /// <summary>
        /// Opens the add-instrument dialog. An address whose exact text already exists under the
        /// root is rejected with a message; otherwise the node is added, saved through
        /// CommonDatabase and the tree root expanded.
        /// </summary>
        private void ShowAddInstrumentDialog()
        {
            AddInstrumentDialog addInstrumentDialog = new AddInstrumentDialog();
            try
            {
                if (addInstrumentDialog.ShowDialog() == DialogResult.OK)
                {
                    foreach (TreeNode tn in rootNode.Nodes)
                    {
                        if (tn.Text.Equals(addInstrumentDialog.IPAddress))
                        {
                            string msg = LanguageStringManager.GetNlsString("instrument_already_exist_in_tree");
                            Utility.ErrorMessageBox(msg);
                            return;
                        }
                    }

                    rootNode.Nodes.Add(addInstrumentDialog.IPAddress);
                    CommonDatabase.SaveInstruments(addInstrumentDialog.IPAddress);
                    tvFolders.Nodes[0].Expand();
                }
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
                ApplicationLog.Write("ERR-162011: " + ex.Message, true);
                ApplicationLog.CloseLogFile();
            }
        }

        /// <summary>
        /// Toolbar import; unlike importButton_Click it leaves the Import and Close buttons enabled
        /// while running.
        /// </summary>
        private void tsbImport_Click(object sender, EventArgs e)
        {
            // A database on a network share with no network up ends the import before the
            // connection is opened.
            if (!IsNetworkAvailable()) return;
            
            try
            {
                Cursor = Cursors.WaitCursor;
                ImportFiles();
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
                ApplicationLog.Write("ERR-162004: " + ex.Message, true);
                ApplicationLog.CloseLogFile();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Drops every path whose first character after the last '.' is 's' or 'S', so "run.S01" is
        /// removed and "run.B01" kept; a name without a dot is tested on its first character, since
        /// LastIndexOf returns -1.
        /// </summary>
        private static List<string> RemoveSignatureFile(IEnumerable<string> fileList)
        {
            List<string> result = new List<string>();

            foreach (string item in fileList)
            {
                string item1 = item.Substring(item.LastIndexOf('.') + 1, 1);

                if (string.Compare(item1, "S", StringComparison.OrdinalIgnoreCase) != 0)
                    result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// With the tree folder chosen and the list selection untouched, every file from the last
        /// listing is downloaded and imported; with list items selected, only those are. Either way
        /// files are downloaded to a local folder, imported, then deleted; with neither, a message
        /// says nothing was selected.
        /// </summary>
        private void ImportFromFtpServer(ref List<string> fileList, ref int successImport, ref int failedImport)
        {
            if (!tvFolders.SelectedNode.Equals(null) && !_isFileListSelected)
            {
                // Paths are _selectedFolder plus "/" plus the name, for example "/a//run.B01";
                // DownLoadFiles relies on that last "//" to cut out the file name.
                GetFilesinFolder(_selectedFolder, fileList);

                if (fileList != null && fileList.Count > 0)
                {         
                    progressBarFtpDownload.Maximum = fileList.Count;
                    progressBarFtpDownload.Step = 1;
                    progressBarFtpDownload.Visible = true;
                    cancelButton.Visible = true;
                    toolStripStatusLabel1.Visible = true;
                    currentFolderToolStripStatusLabel.Visible = true;
                    toolStripStatusLabel1.Text = LanguageStringManager.GetNlsString("status") + ": ";
                    currentFolderToolStripStatusLabel.Text = LanguageStringManager.GetNlsString("downloading_from_remote_loc");

                    _ftpDownloadThread = new Thread(DownLoadFiles);
                    _ftpDownloadThread.Start(fileList);

                    // While this loop pumps messages, Cancel can abort the thread and set
                    // _isImportThreadAborted.
                    while (_ftpDownloadThread.ThreadState != ThreadState.Stopped)
                        Application.DoEvents();

                    if (_isImportThreadAborted)
                    {
                        toolStripStatusLabel1.Visible = false;
                        currentFolderToolStripStatusLabel.Visible = false;
                        cancelButton.Visible = false;
                        progressBarFtpDownload.Visible = false;
                        // The connection ImportFiles opened is closed here because ImportFiles
                        // returns at once when the abort flag is set.
                        DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
                        return;
                    }

                    toolStripStatusLabel1.Text = LanguageStringManager.GetNlsString("status") + ": ";
                    currentFolderToolStripStatusLabel.Text = LanguageStringManager.GetNlsString("importing_file_to_database");
                    // Signature files are left out of the import but still deleted with the rest
                    // below.
                    List<string> afterRemovingSigFile = RemoveSignatureFile(_systemFileList);
                    ImportFileToDatabase(afterRemovingSigFile, ref successImport, ref failedImport);
                    toolStripStatusLabel1.Visible = false;
                    currentFolderToolStripStatusLabel.Visible = false;
                    progressBar1.Visible = false;
                    DeleteFiles(_systemFileList);
                }
            }
            else if (listViewFileList.SelectedItems.Count > 0)
            {
                toolStripStatusLabel1.Visible = true;
                currentFolderToolStripStatusLabel.Visible = true;
                toolStripStatusLabel1.Text = LanguageStringManager.GetNlsString("status") + ": ";
                currentFolderToolStripStatusLabel.Text = LanguageStringManager.GetNlsString("downloading_from_remote_loc");
                _fileListArray.Clear();

                foreach (ListViewItem itm in listViewFileList.SelectedItems)
                {
                    // Column 0 text is the bare remote file name.
                    _fileListArray.Add(itm.SubItems[0].Text); // add the filenames to the filelist array , which contains the file names to download.
                }
                progressBarFtpDownload.Maximum = _fileListArray.Count;
                progressBarFtpDownload.Step = 1;
                progressBarFtpDownload.Visible = true;
                cancelButton.Visible = true;
                _ftpDownloadThread = new Thread(CopyRemoteFilestoLocalSystem);
                // The thread receives the caller's fileList and appends each downloaded local
                // path, so the import and delete below see those paths.
                _ftpDownloadThread.Start(fileList);
                
                while (_ftpDownloadThread.ThreadState != ThreadState.Stopped)
                    Application.DoEvents();

                if (_isImportThreadAborted)
                {
                    toolStripStatusLabel1.Visible = false;
                    currentFolderToolStripStatusLabel.Visible = false;
                    cancelButton.Visible = false;
                    progressBarFtpDownload.Visible = false;
                    DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
                    return;
                }

                toolStripStatusLabel1.Text = LanguageStringManager.GetNlsString("status") + ": ";
                currentFolderToolStripStatusLabel.Text = LanguageStringManager.GetNlsString("importing_file_to_database");
                toolStripStatusLabel1.Visible = false;
                currentFolderToolStripStatusLabel.Visible = false;
                progressBar1.Visible = false;
                ImportFileToDatabase(fileList, ref successImport, ref failedImport);
                DeleteFiles(fileList);
            }
            else
            {
                string message = LanguageStringManager.GetNlsString("no_files_selected");
                Utility.ErrorMessageBox(message);
            }
        }

        /// <summary>
        /// Shared by both import buttons. It opens the shared database connection, resets the
        /// counters and failure lists and takes one of three routes: FTP, a whole local folder
        /// scanned on a worker thread and confirmed in the ImportFileList dialog, or the selected
        /// list items. The summary appears only when at least one path was collected.
        /// </summary>
        private void ImportFiles()
        {
            int failedCount = 0;
            int successCount = 0;
            _validFileCount = 0;
            _inValidFileCount = 0;

            GlobalData.mainDbConnection = DatabaseManager.OpenDatabaseConnection();
            _failedImportArrayList.Clear();
            _invalidIntigrityArrayList.Clear();
            var fileList = new List<string>();

            // Stops only when neither a list item nor a tree node is selected.
            if (listViewFileList.SelectedItems.Count == 0 && tvFolders.SelectedNode == null)
            {
                string message = LanguageStringManager.GetNlsString("no_file_to_import");
                Utility.ErrorMessageBox(message);
                return;
            }

            if (_isFtpFileSystem)
            {
                _isImportThreadAborted = false;
                // ImportFromFtpServer closes the connection itself before returning with the abort
                // flag set.
                ImportFromFtpServer(ref fileList, ref successCount, ref failedCount);
                if (_isImportThreadAborted)
                    return;
                if (fileList.Count != 0)
                    ShowImportSummaryDialog();
                DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
                return;
            }

            // Whole-folder route: a tree node is chosen and the list selection was not touched
            // since.
            if (!tvFolders.SelectedNode.Equals(null) && !_isFileListSelected)
            {
                DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
                _isImportThreadAborted = false;
                string fullPathName = Utility.GetFullPath(tvFolders.SelectedNode.FullPath);
                DirectoryInfo selectedDirectory = new DirectoryInfo(fullPathName);
                toolStripStatusLabel1.Visible = true;
                currentFolderToolStripStatusLabel.Visible = true;
                Application.DoEvents();
                fileList.Clear();
                // The static counter restarts so FileCount reflects only this scan.
                _count = 0;

                ArrayList directoryAndFileList = new ArrayList();
                directoryAndFileList.Add(selectedDirectory);
                directoryAndFileList.Add(fileList);
                // AddFileToList1 gets the folder and the list in one ArrayList because a
                // ParameterizedThreadStart takes a single object.
                _importThread = new Thread(AddFileToList1);
                _importThread.Start(directoryAndFileList);
                cancelButton.Visible = true;
                cancelButton.Focus();

                while (_importThread.ThreadState != ThreadState.Stopped)
                    Application.DoEvents();

                cancelButton.Visible = false;

                if (_isImportThreadAborted)
                {
                    toolStripStatusLabel1.Visible = false;
                    currentFolderToolStripStatusLabel.Visible = false;
                    DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
                    return;
                }

                toolStripStatusLabel1.Visible = false;
                currentFolderToolStripStatusLabel.Visible = false;
                Application.DoEvents();
                // The dialog receives the collected paths; when confirmed, its results replace
                // this form's lists and counters, and a cancelled dialog ends the import without a
                // summary.
                _fileListDialog = new ImportFileList(fileList);
                _fileListDialog.FileCount = _count;
                _fileListDialog.ParentForm1 = this;

                if (fileList.Count != 0)
                {
                    if (_fileListDialog.ShowDialog() == DialogResult.OK)
                    {
                        _failedImportArrayList = _fileListDialog.FailedImportsArrayList;
                        _invalidIntigrityArrayList = _fileListDialog.IntegrityInvalidArrayList;
                        _validFileCount = _fileListDialog.ValidFileCount;
                        _inValidFileCount = _fileListDialog.InvalidFileCount;
                    }
                    else
                    {
                        DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
                        return;
                    }
                }
            }
            else if (listViewFileList.SelectedItems.Count > 0)
            {
                string directoryName = Utility.GetFullPath(tvFolders.SelectedNode.FullPath);
                fileList.Clear();
                _count = 0;

                // If any selected item is a folder, selected folders are scanned recursively and
                // selected files added as they are, and the whole set goes through the dialog;
                // otherwise the selected files are imported directly with no dialog.
                if (IsAnyDirectorySelected())
                {
                    foreach (ListViewItem itm in listViewFileList.SelectedItems)
                    {
                        // Item text holds only the name, so the path is rebuilt from the selected
                        // tree node.
                        string fullPathName = directoryName + @"\" + itm.Text;

                        if (Directory.Exists(fullPathName))
                        {
                            ArrayList directoryAndFileList = new ArrayList();
                            DirectoryInfo directory = new DirectoryInfo(fullPathName);
                            directoryAndFileList.Add(directory);
                            directoryAndFileList.Add(fileList);
                            _importThread = new Thread(AddFileToList1);
                            _importThread.Start(directoryAndFileList);
                            cancelButton.Visible = true;
                            cancelButton.Focus();

                            while (_importThread.ThreadState != ThreadState.Stopped)
                                Application.DoEvents();

                            cancelButton.Visible = false;

                            if (_isImportThreadAborted)
                            {
                                toolStripStatusLabel1.Visible = false;
                                currentFolderToolStripStatusLabel.Visible = false;
                                DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
                                return;
                            }
                        }
                        else
                        {
                            fileList.Add(fullPathName);
                        }
                    }

                    toolStripStatusLabel1.Visible = false;
                    currentFolderToolStripStatusLabel.Visible = false;
                    Application.DoEvents();

                    _fileListDialog = new ImportFileList(fileList);
                    _fileListDialog.FileCount = _count;
                    _fileListDialog.ParentForm1 = this;

                    if (fileList.Count != 0)
                    {
                        if (_fileListDialog.ShowDialog() == DialogResult.OK)
                        {
                            _failedImportArrayList = _fileListDialog.FailedImportsArrayList;
                            _invalidIntigrityArrayList = _fileListDialog.IntegrityInvalidArrayList;
                            _validFileCount = _fileListDialog.ValidFileCount;
                            _inValidFileCount = _fileListDialog.InvalidFileCount;
                        }
                        else
                        {
                            DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
                            return;
                        }
                    }
                }
                else
                {
                    foreach (ListViewItem itm in listViewFileList.SelectedItems)
                    {
                        string filePath = directoryName + @"\" + itm.Text;
                        fileList.Add(filePath);
                    }

                    ImportFileToDatabase(fileList, ref successCount, ref failedCount);
                }
            }
            
            if (fileList.Count != 0)
                ShowImportSummaryDialog();
            else
            {
                string noFilesToImport = LanguageStringManager.GetNlsString("no_instrument_files_to_import");
                Utility.ErrorMessageBox(noFilesToImport);
            }

            DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
            // Disposes the dialog created by either dialog route.
            if (_fileListDialog != null) 
                _fileListDialog.Dispose();
        }
     
        /// <summary>
        /// Returns true on the first selected item whose name, joined to the tree node's path, is
        /// an existing directory.
        /// </summary>
        private bool IsAnyDirectorySelected()
        {
            string directoryName = Utility.GetFullPath(tvFolders.SelectedNode.FullPath);

            foreach (ListViewItem itm in listViewFileList.SelectedItems)
            {
                string fullPathName = directoryName + @"\" + itm.Text;
                if (Directory.Exists(fullPathName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the detail text in two sections, failed imports and invalid integrity, each with
        /// a heading and dashed rule only when non-empty and one file name and cause pair per
        /// entry, then shows it under a message whose placeholders receive the valid and invalid
        /// counts.
        /// </summary>
        private void ShowImportSummaryDialog()
        {
            string commonMessageDetail = string.Empty;
            if (_failedImportArrayList.Count != 0)
            {
                commonMessageDetail = LanguageStringManager.GetNlsString("following_files_could_not_be_imported") + ":" + Environment.NewLine;
                commonMessageDetail = commonMessageDetail + "----------------------------------------------------------" + Environment.NewLine + Environment.NewLine;
            }
            for (int i = 0; i < _failedImportArrayList.Count; i++)
            {
                FailedImports failedImports = ((FailedImports)_failedImportArrayList[i]);
                string fileNameString = LanguageStringManager.GetNlsString("file_name") + ": " + failedImports.fileName + Environment.NewLine;
                string errorMessageString = LanguageStringManager.GetNlsString("cause") + ": " + failedImports.errorMessage;
                commonMessageDetail += fileNameString + errorMessageString + Environment.NewLine + Environment.NewLine;
            }

            if (_invalidIntigrityArrayList.Count != 0)
            {
                commonMessageDetail += Environment.NewLine + LanguageStringManager.GetNlsString("following_files_have_invalid_data_integrity") + ":" + Environment.NewLine;
                commonMessageDetail = commonMessageDetail + "----------------------------------------------------------" + Environment.NewLine + Environment.NewLine;
            }

            for (int i = 0; i < _invalidIntigrityArrayList.Count; i++)
            {
                FailedImports failedImports = ((FailedImports)_invalidIntigrityArrayList[i]);
                string fileNameString = LanguageStringManager.GetNlsString("file_name") + ": " + failedImports.fileName + Environment.NewLine;
                string errorMessageString = LanguageStringManager.GetNlsString("cause") + ": " + failedImports.errorMessage;
                commonMessageDetail += fileNameString + errorMessageString + Environment.NewLine + Environment.NewLine;
            }

            MessageBoxDialog messageBoxDialog = new MessageBoxDialog();
            string commonMessage = LanguageStringManager.GetNlsString("file_import_completed_count_valid_count_invalid");

            ArrayList arrList = new ArrayList();
            arrList.Add(_validFileCount);
            arrList.Add(_inValidFileCount);
            commonMessage = Utility.InsertVariableText(commonMessage, arrList);
            messageBoxDialog.Message = commonMessage;
            messageBoxDialog.DetailedMessage = commonMessageDetail;
            messageBoxDialog.Text = LanguageStringManager.GetNlsString("import_summary");
            messageBoxDialog.ShowDialog();

        }

        /// <summary>
        /// Download worker: connects the shared client once, downloads each path into a folder
        /// under CommonApplicationData, records successes in _systemFileList and failures in
        /// _failedDownloadList, steps the progress bar per file, then hides the progress controls
        /// and disconnects.
        /// </summary>
        private void DownLoadFiles(object obj)
        {
            if (GlobalData.globalCultureInfo != null)
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            List<string> fileList = (List<string>)obj;
            _systemFileList.Clear();
            _failedDownloadList.Clear();
            string errStr;
            _ftpClient.Connect(out errStr);
            string destFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            destFolder += "\\DataManagerPro\\";

            foreach (string fileName in fileList)
            {
                currentFolderToolStripStatusLabel.Text = LanguageStringManager.GetNlsString("downloading_files_colon") + fileName;
                // For "/a//run.B01" the target is the folder followed by "//run.B01", while the
                // local path recorded below drops the two slashes, giving the folder plus
                // "run.B01".
                int result = _ftpClient.DownLoadFile(fileName, destFolder + fileName.Substring(fileName.LastIndexOf("//", StringComparison.Ordinal)));
                // A return value of 0, or -2 when the recorder does not answer, means the download failed.
                if (result <= 0) // failed
                {
                    _failedDownloadList.Add(fileName);
                }
                else // success
                {
                    _systemFileList.Add(destFolder + fileName.Substring(fileName.LastIndexOf("//", StringComparison.Ordinal) + 2));
                }
                progressBarFtpDownload.PerformStep();
            }
            cancelButton.Visible = false;
            progressBarFtpDownload.Visible = false;
            _ftpClient.Disconnect();
        }

        /// <summary>
        /// Deletes each path; an IOException on one file is ignored so the remaining files are
        /// still deleted.
        /// </summary>
        private static void DeleteFiles(IEnumerable<string> fileList)
        {
            foreach (string lstr in fileList)
            {
                try
                {
                    File.Delete(lstr);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Copy files from remote System to Local System
        /// </summary>
        /// <param name="fileList1"></param>
        private void CopyRemoteFilestoLocalSystem(object fileList1)
        {
            if (GlobalData.globalCultureInfo != null)
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            List<string> fileList = (List<string>)fileList1;
            string destFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            destFolder += "\\DataManagerPro\\";
            foreach (object obj in _fileListArray)
            {
                string filename = obj.ToString();
                string errStr;
                // Connects again before every file, then downloads _selectedFolder + "/" + name
                // into the same local folder; a failure shows a message for that file and leaves
                // it out of fileList.
                _ftpClient.Connect(out errStr);
                int value = _ftpClient.DownLoadFile(_selectedFolder + @"/" + filename, destFolder + filename);
                
                if (value <= 0) // failed
                {
                    string msg = LanguageStringManager.GetNlsString("download_failed");
                    Utility.ErrorMessageBox(msg + " : " + filename);
                }
                else // success
                {
                    fileList.Add(destFolder + filename);
                }
                progressBarFtpDownload.PerformStep();
            }
        }

        /// <summary>
        /// Adds folderName + "/" + name for every non-folder row of the last listing; with no
        /// listing the list stays unchanged. folderName is expected to be the _selectedFolder that
        /// listing was made for.
        /// </summary>
        private void GetFilesinFolder(string folderName, List<string> fileList)
        {
            if (_dtFolderContent != null)
            {
                foreach (DataRow dr in _dtFolderContent.Rows)
                {
                    if (int.Parse(dr[0].ToString(), System.Globalization.CultureInfo.InvariantCulture) != 2)
                    {
                        fileList.Add(folderName + @"/" + dr[1]);
                    }
                }
            }
        }

        /// <summary>
        /// Imports each path through _fileImporter and updates the valid/invalid counters, the
        /// failure list and the integrity list. Files with an unidentified or PRIDERIX_BABYRVG/PRIDERIX_Elite
        /// base type are skipped without being counted.
        /// </summary>
        internal void ImportFileToDatabase(IList selectedItems, ref int successImport, ref int failedImport)
        {
            foreach (object selItem in selectedItems)
            {
                string strFileName;
                string strErrMsg;

                _fileImporter.SourceFile = selItem.ToString();
                var source = new FileInfo(_fileImporter.SourceFile);
                // FileInfo.Length throws FileNotFoundException, an IOException, for a missing
                // path; that leaves this loop and reaches the caller's IOException handler.
                _fileImporter.FileSize = source.Length;

                // CheckFileType runs once per comparison and once more for the switch, so each
                // file is inspected up to four times.
                if ((FileTypeChecker.CheckFileType(_fileImporter.SourceFile) != ArchivedFileTypes.PRIDERIX_BABYRVG)
                    && (FileTypeChecker.CheckFileType(_fileImporter.SourceFile) != ArchivedFileTypes.PRIDERIX_Elite)
                    && (FileTypeChecker.CheckFileType(_fileImporter.SourceFile) != ArchivedFileTypes.UnknownArchiveFileType))
                {
                    // copy the file to the destination
                    bool success;
                    bool isValid;
                    switch (FileTypeChecker.CheckFileType(_fileImporter.SourceFile))
                    {
                        case ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile:
                        case ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile:
                            success = _fileImporter.CopyPRIDERIXAlarmTotalizerFileToDestination(out strErrMsg, out isValid);
                            break;
                        case ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile:
                        case ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile:
                            success = _fileImporter.CopyPRIDERIXAuditBatchFileToDestination(out strErrMsg, out isValid);
                            break;
                        default:
                            success = _fileImporter.CopyFileToDestination(out strErrMsg, out isValid);
                            break;
                    }

                    // Validity and success are counted separately: a file can be copied yet
                    // counted invalid, and a failed copy still adds to one of the two counts.
                    if (isValid)
                        _validFileCount++;
                    else
                        _inValidFileCount++;

                    if (success) // success
                    {
                        successImport = successImport + 1;                            
                        // write a log file stating that the import is complete.
                        strFileName = LanguageStringManager.GetNlsString("import_successful_imported_to_destination");
                        ArrayList arrList = new ArrayList();
                        arrList.Add(source.Name);
                        strFileName = Utility.InsertVariableText(strFileName, arrList);
                        FailedImports Invalidfiles;
                        // A successful import whose importer reports IsValid above zero is listed
                        // under invalid data integrity, by file name only.
                        if (_fileImporter.IsValid > 0)
                        {
                            Invalidfiles.fileName = source.Name;
                            Invalidfiles.errorMessage = LanguageStringManager.GetNlsString("data_integrity_invalid");
                            _invalidIntigrityArrayList.Add(Invalidfiles);
                        }
                        ApplicationLog.Write(strFileName, true);
                        ApplicationLog.CloseLogFile();
                    }
                    else //failure
                    {
                        failedImport = failedImport + 1;
                        FailedImports FailedImport;
                        // Failure entries keep the full source path, while integrity entries keep
                        // only the file name.
                        FailedImport.fileName = _fileImporter.SourceFile;
                        FailedImport.errorMessage = strErrMsg;
                        _failedImportArrayList.Add(FailedImport);
                        strFileName = LanguageStringManager.GetNlsString("import_failed_filename_error_message");
                        ArrayList arrList = new ArrayList();
                        arrList.Add(source.Name);
                        arrList.Add(strErrMsg);
                        strFileName = Utility.InsertVariableText(strFileName, arrList);
                        ApplicationLog.Write(strFileName, true);
                        ApplicationLog.CloseLogFile();
                    }
                }
            }
        }

        /// <summary>
        /// Thread entry for the local scan: unpacks the folder and list, copies the UI culture like
        /// the other workers and shows a message on an IOException instead of letting it end the
        /// thread.
        /// </summary>
        private void AddFileToList1(object value)
        {
            if( GlobalData.globalCultureInfo != null )
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            try
            {
                ArrayList arrList = (ArrayList)value;
                DirectoryInfo _selectedDirectory = (DirectoryInfo)arrList[0];
                List<string> _fileList = (List<string>)arrList[1];
                AddFilesToList(_selectedDirectory, _fileList);
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Recursively collects files whose names CheckFileType accepts, skipping the database
        /// folder itself. A subfolder with its own subfolders is handled by recursion, which also
        /// picks up its files; a leaf subfolder's files are read directly. Errors inside one
        /// subfolder or file are logged and the rest continue, and _count rises with every path
        /// added.
        /// </summary>
        private void AddFilesToList(DirectoryInfo selectedDirectory, List<string> fileList)
        {
            if (!selectedDirectory.FullName.Equals(DatabaseParameters.databaseLocation))
            {
                foreach (DirectoryInfo directoryInfo in selectedDirectory.GetDirectories())
                {
                    Application.DoEvents();
                    try
                    {
                        if (directoryInfo.GetDirectories().Length >= 1)
                        {
                            AddFilesToList(directoryInfo, fileList);
                            // The status label shows the folder just finished.
                            currentFolderToolStripStatusLabel.Text = directoryInfo.FullName;
                            Application.DoEvents();
                        }
                        else
                        {
                            foreach (FileInfo arrayFile in directoryInfo.GetFiles())
                            {
                                ArchivedFileTypes strFileType = FileTypeChecker.CheckFileType(arrayFile.Name);
                                if ((strFileType != ArchivedFileTypes.PRIDERIX_BABYRVG) && (strFileType != ArchivedFileTypes.PRIDERIX_Elite) && (strFileType != ArchivedFileTypes.UnknownArchiveFileType))
                                {
                                    fileList.Add(arrayFile.FullName);
                                    ++_count;
                                }
                            }
                        }
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        ApplicationLog.Write(e.Message, true);
                    }
                    catch (IOException e)
                    {
                        ApplicationLog.Write(e.Message, true);
                    }
                }
                foreach (FileInfo selectedFile in selectedDirectory.GetFiles())
                {
                    Application.DoEvents();
                    try
                    {
                        ArchivedFileTypes strFileType = FileTypeChecker.CheckFileType(selectedFile.Name);
                        if ((strFileType != ArchivedFileTypes.PRIDERIX_BABYRVG) && (strFileType != ArchivedFileTypes.PRIDERIX_Elite) && (strFileType != ArchivedFileTypes.UnknownArchiveFileType))
                        {
                            fileList.Add(selectedFile.FullName);
                            ++_count;
                        }
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        ApplicationLog.Write(e.Message, true);
                    }
                    catch (IOException e)
                    {
                        ApplicationLog.Write(e.Message, true);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the connection details through CommonDatabase, only for databases with credential
        /// columns. "host:2121" is saved as host and port 2121; "host:abc" gives port 21, and text
        /// with more than one ':' is kept whole with port 21.
        /// </summary>
        private void SaveUserDetails()
        {
            if (!_isNewDatabase)
                return;

            string ip = ftpAddressTextBox.Text;
            int port = 21;
            string[] ipaddress_port = ip.Split(":".ToCharArray());
            if (ipaddress_port.Length == 2)
            {
                ip = ipaddress_port[0];
                if (!int.TryParse(ipaddress_port[1], out port))
                {
                    port = 21;
                }
            }
            var userName = userNameTextBox.Text;
            // The password is encrypted before it is passed on, together with the check box state.
            var encPassword = Utility.Encrypt(passwordTextBox.Text);
            CommonDatabase.SaveUserDetails(ip, encPassword, port, userName, checkBoxSaveUserDetails.Checked);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1302:DoNotHardcodeLocaleSpecificStrings", MessageId = "My Documents")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1302:DoNotHardcodeLocaleSpecificStrings", MessageId = "Program Files")]
        private void connectButton_Click(object sender, EventArgs e)
        {
            // Runs before the checks below, so the details are stored even when one of the boxes
            // is empty.
            SaveUserDetails();
            try
            {
                if (string.IsNullOrEmpty(userNameTextBox.Text.Trim()))
                {
                    string message = LanguageStringManager.GetNlsString("please_provide_user_name");
                    Utility.ErrorMessageBox(message);
                    userNameTextBox.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(passwordTextBox.Text.Trim()))
                {
                    string message = LanguageStringManager.GetNlsString("please_provide_password");
                    Utility.ErrorMessageBox(message);
                    passwordTextBox.Focus();
                    return;
                }

                ArrayList arrList = new ArrayList();
                string ftpServerName = ftpAddressTextBox.Text.Split(':')[0];
                arrList.Add("/");
                arrList.Add(ftpServerName);
                Cursor = Cursors.WaitCursor;
                // Resetting to 0 makes ConnectToDeviceAndListFolders build a new client from the
                // boxes.
                _connectionState = 0;
                progressBar1.Visible = true;
                toolStripStatusLabel1.Visible = true;
                currentFolderToolStripStatusLabel.Visible = true;
                toolStripStatusLabel1.Text = LanguageStringManager.GetNlsString("status") + ": ";
                currentFolderToolStripStatusLabel.Text = LanguageStringManager.GetNlsString("connection_to_device_retrieving_file_list");

                Thread connectToDeviceAndListFolders = new Thread(ConnectToDeviceAndListFoldersBridge);
                connectToDeviceAndListFolders.Start(arrList);

                while (connectToDeviceAndListFolders.ThreadState != ThreadState.Stopped)
                    Application.DoEvents();

                DataTable tempTable = _dtFolderContent;

                if (tempTable != null)
                {
                    //check for "Archives" folder
                    var priderixFilePath = Utility.CopyPRIDERIXFileSpecifiesArchiveFilePath(System.Configuration.ConfigurationManager.AppSettings["PRIDERIXSecondaryStoragefile"], _ftpClient, ftpServerName);
                    if (!string.IsNullOrEmpty(priderixFilePath))
                    {
                        for (int i = 0; i < tempTable.Rows.Count; i++)
                        {
                            if (tempTable.Rows[i][1].ToString() == priderixFilePath.Trim())
                            {
                                TreeNode treeNode = new TreeNode(tempTable.Rows[i][1].ToString());

                                if (!CheckNodeExists(treeNode))
                                {
                                    AddSubFolders(@"/" + tempTable.Rows[i][1], treeNode);
                                    selectedNode.Nodes.Add(treeNode);
                                    selectedNode.Expand();
                                    Application.DoEvents();
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < tempTable.Rows.Count; i++)
                        {
                            // Without such a name every entry is added except six fixed names.
                            if (tempTable.Rows[i][1].ToString() != "www" && tempTable.Rows[i][1].ToString() != "My Documents" && tempTable.Rows[i][1].ToString() != "Program Files"
                                && tempTable.Rows[i][1].ToString() != "Temp" && tempTable.Rows[i][1].ToString() != "Windows" && tempTable.Rows[i][1].ToString() != "Configuration")
                            {
                                TreeNode treeNode = new TreeNode(tempTable.Rows[i][1].ToString());
                                if (!CheckNodeExists(treeNode))
                                {
                                    AddSubFolders(@"/" + tempTable.Rows[i][1], treeNode);
                                    selectedNode.Nodes.Add(treeNode);
                                    selectedNode.Expand();
                                    Application.DoEvents();
                                }                                
                            }
                        }
                    }
                }
                
                connectionDetailPanel.Visible = false;
                Cursor = Cursors.Default;
            }
            catch (IOException ex)
            {
                ApplicationLog.Write("ERR-162002: " + ex.Message, true);
                ApplicationLog.CloseLogFile();
            }
            progressBar1.Visible = false;
            toolStripStatusLabel1.Visible = false;
            currentFolderToolStripStatusLabel.Visible = false;

            // Finds the instrument node whose text equals the address box, ignoring case, and
            // stores "user:::encrypted" in its tag when saving is checked or clears the tag
            // otherwise; tvFolders_NodeMouseClick reads that tag next time.
            TreeNodeCollection nodes = tvFolders.Nodes[0].Nodes;
            foreach (TreeNode node in nodes)
            {
              if(string.Compare(node.Text, ftpAddressTextBox.Text, StringComparison.OrdinalIgnoreCase) == 0)
              {
                  if (checkBoxSaveUserDetails.Checked)
                  {
                      var tempUserName = userNameTextBox.Text;
                      var encPassword = Utility.Encrypt(passwordTextBox.Text);
                      node.Tag = tempUserName + ":::" + encPassword;
                  }                    
                  else
                      node.Tag = null;
              }
            }
        }

        /// <summary>
        /// Loads the whole subtree below a remote folder: each folder row of the listing becomes a
        /// child of treeNode and is filled recursively. The listing runs on a worker thread while
        /// messages are pumped; with no client, the current contents of _subFolder are used.
        /// </summary>
        private void AddSubFolders(String folderName, TreeNode treeNode)
        {
            if (_ftpClient != null)
            {
                var getFolders = new Thread(GetSubFolders);
                getFolders.Start(folderName);
                while (getFolders.ThreadState != ThreadState.Stopped)
                    Application.DoEvents();
            }

            if (_subFolder != null)
            {
                // foreach keeps the table it started with, so the recursive call that replaces
                // _subFolder does not change the rows walked here.
                foreach (DataRow dr in _subFolder.Rows)
                {
                    if (int.Parse(dr[0].ToString(), System.Globalization.CultureInfo.InvariantCulture).Equals(2))
                    {
                        TreeNode temp = new TreeNode(dr[1].ToString());
                        // The child path is folderName followed by the row's column 2.
                        AddSubFolders(folderName + dr.ItemArray[2], temp);
                        treeNode.Nodes.Add(temp);
                    }
                }
            }
        }

        /// <summary>
        /// Worker body that stores the listing of one remote path in _subFolder.
        /// </summary>
        private void GetSubFolders(object folderName)
        {
            if (GlobalData.globalCultureInfo != null)
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            string str = folderName.ToString();
            _subFolder = _ftpClient.GetList(str);
        }

        /// <summary>
        /// Reuses the current client unless there are no properties, the server name differs or no
        /// connection is recorded; then it builds new properties from the address, user name and
        /// password boxes and connects. A connected client lists the folder; a failed connect shows
        /// the error and returns null, as does an IOException.
        /// </summary>
        private DataTable ConnectToDeviceAndListFolders(string folder, string servername)
        {
            DataTable dt = null;

            try
            {
                string errStr = string.Empty;

                if (_ftpPropertiesInstance == null || _ftpPropertiesInstance.FTPServer != servername || _connectionState == 0)
                {
                    _ftpPropertiesInstance = new FileTransferProtocol.FTPProperties();
                    string[] ip_port = ftpAddressTextBox.Text.Split(':');
                    _ftpPropertiesInstance.FTPServer = ftpAddressTextBox.Text.Split(':')[0];
                    _ftpPropertiesInstance.UserID = userNameTextBox.Text;
                    _ftpPropertiesInstance.Password = passwordTextBox.Text;
                    // "host:2121" gives port 2121; an address without ':' uses 21.
                    _ftpPropertiesInstance.Port = ip_port.Length == 2 ? int.Parse(ftpAddressTextBox.Text.Split(':')[1], System.Globalization.CultureInfo.InvariantCulture) : 21;
                    _ftpClient = new FileTransferProtocol.FtpClient(_ftpPropertiesInstance);
                    _connectionState = _ftpClient.Connect(out errStr);
                }

                if (_connectionState != 0)
                {
                    dt = _ftpClient.GetList(folder);

                    // An error text longer than nine characters after listing is taken as a lost
                    // connection: the user may reconnect and list again, or decline, which sets
                    // _connectionState to 1 and keeps what the first listing returned.
                    if (_ftpClient.ErrorMessage.Length > 9)
                    {
                        _ftpClient.ErrorMessage = string.Empty;
                        string connectionBroken = LanguageStringManager.GetNlsString("connection_broken");
                        string deviceDisconnected = LanguageStringManager.GetNlsString("device_disconnected_connect_again");
                        if (MessageBox.Show(deviceDisconnected, connectionBroken, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            _connectionState = _ftpClient.Connect(out errStr);
                            dt = _ftpClient.GetList(folder);
                        }
                        else
                            _connectionState = 1;
                    }
                }
                else
                {
                    string connectionFailed = LanguageStringManager.GetNlsString("connection_failed");
                    Utility.ErrorMessageBox(errStr, connectionFailed);
                    // Clears the form's DialogResult so the modal form stays open after the error.
                    DialogResult = DialogResult.None;
                }
            }
            catch (IOException)
            {
            }
            return dt;
        }

        /// <summary>
        /// Fills the file type combo with localized labels, falling back to fixed English text when
        /// a key is missing, and selects "All Files", which runs comboBox1_SelectedIndexChanged
        /// with no filter. Selecting the computer node then expands the drives through
        /// tvFolders_AfterSelect.
        /// </summary>
        private void FileImportEx_Load(object sender, EventArgs e)
        {
            SetLabels();
            string strBinaryChannel = LanguageStringManager.GetNlsString("binary_channel_data_files_parenthes_extensions");
            if (string.IsNullOrEmpty(strBinaryChannel))
                strBinaryChannel = "Binary Channel Data Files (*.B*;*.DX0)";

            string strCSVChannel = LanguageStringManager.GetNlsString("csv_channel_data_files_parenthes_extensions");
            if (string.IsNullOrEmpty(strCSVChannel))
                strCSVChannel = "CSV Channel Data Files (*.D*)";

            string strBatch = LanguageStringManager.GetNlsString("batch_data_files_parenthes_extensions");
            if (string.IsNullOrEmpty(strBatch))
                strBatch = "Batch Data Files (*.V*;*.DX0)";

            string strAudit = LanguageStringManager.GetNlsString("audit_log_files_parenthes_extensions");
            if (string.IsNullOrEmpty(strAudit))
                strAudit = "Audit Log Files (*.A*;*.EA*;*.AX0)";

            string strAlarmEvent = LanguageStringManager.GetNlsString("alarm_event_log_files_parenthes_extensions");
            if (string.IsNullOrEmpty(strAlarmEvent))
                strAlarmEvent = "Alarm Event Log Files (*.E*;*.EE*;*.EX0)";

            string strBatchLog = LanguageStringManager.GetNlsString("batch_log_files_parenthes_extensions");
            if (string.IsNullOrEmpty(strBatchLog))
                strBatchLog = "Batch Log Files (*.XE*;*.BX0)";

            string strTotalizerLog = LanguageStringManager.GetNlsString("totalizer_log_files_parenthes_extensions");
            if (string.IsNullOrEmpty(strTotalizerLog))
                strTotalizerLog = "Totalizer Log Files (*.TE*;*.TX0)";

            string strAllRecorderFiles = LanguageStringManager.GetNlsString("all_archived_files");
            if (string.IsNullOrEmpty(strAllRecorderFiles))
                strAllRecorderFiles = "All Archived Files";

            string strAllFiles = LanguageStringManager.GetNlsString("all_files_parenthes_extensions");
            if (string.IsNullOrEmpty(strAllFiles))
                strAllFiles = "All Files (*.*)";

            // Order matters: comboBox1_SelectedIndexChanged maps indexes 0 to 7 to the filter
            // flags in this order, and index 8 sets none.
            comboBoxFilesOfType.Items.AddRange(new object[] {
                strBinaryChannel,
                strCSVChannel,
                strBatch,
                strAudit,
                strAlarmEvent,
                strBatchLog,
                strTotalizerLog,
                strAllRecorderFiles,
                strAllFiles});
            comboBoxFilesOfType.SelectedIndex = 8;
            tvFolders.SelectedNode = tvFolders.Nodes[0].Nodes[0];
            listViewFileList.View = View.Details;
            detailsToolStripMenuItem.Checked = true;
        }

        /// <summary>
        /// Applies localized text to the form's captions, buttons, menu items and tooltips; called
        /// from the Load handler.
        /// </summary>
        private void SetLabels()
        {
            Text = LanguageStringManager.GetNlsString("file_import");
            lblAddress.Text = LanguageStringManager.GetNlsString("address");
            labelFtpAddress.Text = LanguageStringManager.GetNlsString("ftp_address");
            labelUserName.Text = LanguageStringManager.GetNlsString("user_name");
            labelPassword.Text = LanguageStringManager.GetNlsString("password");
            checkBoxSaveUserDetails.Text = LanguageStringManager.GetNlsString("save_user_details");
            connectButton.Text = LanguageStringManager.GetNlsString("connect");
            importButton.Text = LanguageStringManager.GetNlsString("import");
            closeButton.Text = LanguageStringManager.GetNlsString("close");
            labelFilesOfType.Text = LanguageStringManager.GetNlsString("files_of_type");
            cancelButton.Text = LanguageStringManager.GetNlsString("cancel");
            tsbLocalFileSystem.ToolTipText = LanguageStringManager.GetNlsString("local_file_system");
            tsbFTPFileSystem.ToolTipText = LanguageStringManager.GetNlsString("ftp_file_system");
            tsbImport.ToolTipText = LanguageStringManager.GetNlsString("import");
            tsbView.ToolTipText = LanguageStringManager.GetNlsString("views");
            listToolStripMenuItem.Text = LanguageStringManager.GetNlsString("list_menu");
            detailsToolStripMenuItem.Text = LanguageStringManager.GetNlsString("details_menu");
            toolStripButtonGoToParentFolder.ToolTipText = LanguageStringManager.GetNlsString("go_to_parent_folder");
            addInstrumentToolStripMenuItem.Text = LanguageStringManager.GetNlsString("add_instrument");
            deleteInstrumentToolStripMenuItem.Text = LanguageStringManager.GetNlsString("delete_instrument");
            disconnectInstrumentToolStripMenuItem.Text = LanguageStringManager.GetNlsString("disconnect_instrument");
            importToTheDatabaseToolStripMenuItem.Text = LanguageStringManager.GetNlsString("import_to_database");
        }

        /// <summary>
        /// Clears every type filter so the combo handler can set just the chosen one.
        /// </summary>
        private void SetAllToFalse()
        {
            _isAlarmLog = false;
            _isAuditLog = false;
            _isBatchData = false;
            _isBatchLog = false;
            _isBinaryChannelData = false;
            _isCSVChannelData = false;
            _isTotalizerLog = false;
            _isAllRecorderFiles = false;
        }

        /// <summary>
        /// Keeps the split container under the tool strip and filling the form.
        /// </summary>
        private void FileImportEx_Resize(object sender, EventArgs e)
        {
            splitContainer1.Top = toolStrip1.Height;
            splitContainer1.Width = Width;
            splitContainer1.Height = Height - toolStrip1.Height - 22; //22 is the height of TollStrip
        }

        /// <summary>
        /// The list's context menu runs the toolbar import.
        /// </summary>
        private void importToTheDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbImport_Click(null, null);
        }

        /// <summary>
        /// Import from the context menu is offered only while list items are selected.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            importToTheDatabaseToolStripMenuItem.Enabled = (listViewFileList.SelectedItems.Count > 0);
        }

        private void tvFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            BeforeExpand(e.Node);
        }

        /// <summary>
        /// Prepares one level ahead. In the local tree each unexpanded child of the expanding node
        /// gets its subdirectories as nodes, so it can show an expand glyph. In the FTP tree a node
        /// at level 2 or deeper is listed and its folders added through PopulateDirectories; errors
        /// on one child are skipped.
        /// </summary>
        private void BeforeExpand(TreeNode node)
        {
            string strFolderName = string.Empty;
            _nodeCurrent = node;

            foreach (TreeNode node1 in _nodeCurrent.Nodes)
            {
                if (!node1.IsExpanded)
                {
                    try
                    {
                        if (!_isFtpFileSystem)
                        {
                            string fullPathName = Utility.GetFullPath(node1.FullPath);
                            try
                            {
                                // Missing paths leave the child unchanged; unreadable or denied
                                // ones are skipped by the handlers below.
                                string[] dirs = Directory.Exists(fullPathName) ? Directory.GetDirectories(fullPathName) : null;
                                
                                if (dirs != null)
                                {
                                    node1.Nodes.Clear();
                                    foreach (string dir in dirs)
                                    {
                                        string path = dir;
                                        string nodeName = GetPathName(path);
                                        var tn = new TreeNode(nodeName, 2, 3);

                                        if (!node1.Nodes.Contains(tn))
                                            node1.Nodes.Add(tn);
                                    }
                                }
                                // continue keeps the local branch from falling into the FTP code
                                // below.
                                continue;
                            }
                            catch (IOException) //for a floppy drive
                            {
                                continue;
                            }
                            catch (UnauthorizedAccessException)
                            {
                                continue;
                            }
                        }

                        // This FTP branch lists the parent folder once, on the first unexpanded
                        // child, and then leaves the loop.
                        if (node.Level >= 2)
                        {
                            TreeNode parent = node;
                            // For node a at level 2, one pass gives "/a/" and stops on the
                            // instrument node, whose text before ':' is the server name.
                            for (int i = 1; i < node.Level; i++)
                            {
                                strFolderName = "/" + parent.Text + "/" + strFolderName;
                                parent = parent.Parent;
                            }

                            if (_selectedFolder != strFolderName)
                                _selectedFolder = strFolderName;

                            ArrayList arrList = new ArrayList();
                            arrList.Add(_selectedFolder);
                            arrList.Add(parent.Text.Split(':')[0]);
                            var connectToDeviceAndListFolders = new Thread(ConnectToDeviceAndListFoldersBridge);
                            Cursor = Cursors.WaitCursor;
                            connectToDeviceAndListFolders.Start(arrList);

                            //Wait till the connect to device and list folders thread completes.
                            while (connectToDeviceAndListFolders.ThreadState != ThreadState.Stopped)
                                Application.DoEvents();

                            connectionDetailPanel.Visible = false;
                            listViewFileList.Items.Clear();
                            PopulateDirectories(_dtFolderContent);
                            Cursor = Cursors.Default;
                            break;
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Same as the toolbar import, but disables Import and Close while it runs and re-enables
        /// them in finally, also after an IOException.
        /// </summary>
        private void importButton_Click(object sender, EventArgs e)
        {
            if (!IsNetworkAvailable())
                return;

            try
            {
                Cursor = Cursors.WaitCursor;
                importButton.Enabled = false;
                closeButton.Enabled = false;
                ImportFiles();
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
                ApplicationLog.Write("ERR-162001: " + ex.Message, true);
                ApplicationLog.CloseLogFile();
            }
            finally
            {
                Cursor = Cursors.Default;
                importButton.Enabled = true;
                closeButton.Enabled = true;
            }
        }

        /// <summary>
        /// Checks the network only when the database location starts with two backslashes, a
        /// network share path; any other location returns true. With no interface up a dialog
        /// explains that import is impossible and false is returned; an IOException also gives
        /// false.
        /// </summary>
        private static bool IsNetworkAvailable()
        {
            try
            {
                if (DatabaseParameters.databaseLocation.StartsWith(@"\\", StringComparison.Ordinal))
                {
                    if (!NetworkInterface.GetIsNetworkAvailable()) // the function returns true if any interface is marked as up, including the loopback interface.
                    {
                        var networkUnavailable = new NetworkAvailability(false)
                        {
                            Title = LanguageStringManager.GetNlsString("no_network_connection_detected"),
                            Message = LanguageStringManager.GetNlsString("no_network_file_import_not_possible")
                        };

                        networkUnavailable.ShowDialog();
                        return false;
                    }
                }
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //    Set all to false.
            SetAllToFalse();

            switch (comboBoxFilesOfType.SelectedIndex)
            {
                case 0:
                    _isBinaryChannelData = true;
                    break;
                case 1:
                    _isCSVChannelData = true;
                    break;
                case 2:
                    _isBatchData = true;
                    break;
                case 3:
                    _isAuditLog = true;
                    break;
                case 4:
                    _isAlarmLog = true;
                    break;
                case 5:
                    _isBatchLog = true;
                    break;
                case 6:
                    _isTotalizerLog = true;
                    break;
                case 7:
                    _isAllRecorderFiles = true;
                    break;
            }
            // In FTP mode the cached items are refiltered; locally the current folder is read
            // again; the import button then follows whether anything is listed.
            if (_isFtpFileSystem)
            {
                PopulateListViewForFTP();
            }
            else
            {
                if (_nodeCurrent != null)
                    PopulateListView(_nodeCurrent);
            }
            importButton.Enabled = (listViewFileList.Items.Count > 0);
        }

        /// <summary>
        /// Rebuilds the list from ftpListview, keeping items whose second dot-separated part passes
        /// the active filter. The patterns lack a leading dot because the split removed it:
        /// "run.B01" is tested on "B01" and passes the binary filter, while "a.b.B01" is tested on
        /// "b".
        /// </summary>
        private void PopulateListViewForFTP()
        {
            InitListView();
            foreach (ListViewItem ltem in ftpListview)
            {
                var names = ltem.SubItems[0].Text.Split(".".ToCharArray());
                if (names.Length < 2)
                    names = new[] { names[0], string.Empty };
                // Matches on the part after the first '.'. A name with no dot is matched
                // against an empty extension.
                if ((!_isBinaryChannelData || Regex.IsMatch(names[1], @"(([B][0-9][0-9])|([D][X][0])|([d][x][0]))"))
                    && (!_isCSVChannelData || Regex.IsMatch(names[1], @"[D][0-9][0-9]"))
                    && (!_isBatchData || Regex.IsMatch(names[1], @"(([V][0-9][0-9])|([D][X][0])|([d][x][0]))"))
                    && (!_isBatchLog || Regex.IsMatch(names[1], @"(([X][E][0-9])|([B][X][0])|([b][x][0]))"))
                    && (!_isAuditLog || Regex.IsMatch(names[1], @"(([A][E,0-9][0-9])|([a][x][0])|([A][X][0]))"))
                    && (!_isAlarmLog || Regex.IsMatch(names[1], @"(([E][E,0-9][0-9])|([e][x][0])|([E][X][0]))"))
                    && (!_isTotalizerLog || Regex.IsMatch(names[1], @"(([T][E,0-9][0-9])|([t][x][0])|([T][X][0]))"))
                    && (!_isAllRecorderFiles || Regex.IsMatch(names[1], @"[A,B,D,E,V,X,T,d,e,a,t,b][E,0-9,x,X][0-9]")))
                {
                    listViewFileList.Items.Add(ltem);
                }
            }            
        }

        /// <summary>
        /// Closes the shared database connection; the button's DialogResult of Cancel then closes
        /// the form.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);
            Application.DoEvents();
        }

        /// <summary>
        /// During an FTP download asks for confirmation, defaulting to No, before aborting the
        /// download thread; otherwise aborts a running local scan without asking. The abort flag
        /// makes the waiting loop return early.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (_isFtpFileSystem && _ftpDownloadThread != null && _ftpDownloadThread.ThreadState != ThreadState.Stopped)
            {
                string sttpdnld = LanguageStringManager.GetNlsString("stop_download");
                string confirmationText = LanguageStringManager.GetNlsString("confirmation");
                DialogResult result = MessageBox.Show(sttpdnld, confirmationText, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    _ftpDownloadThread.Abort();
                    _isImportThreadAborted = true;
                }
            }
            else if (_importThread != null && _importThread.IsAlive)
            {
                _importThread.Abort();
                _isImportThreadAborted = true;
            }
        }

        /// <summary>
        /// Deletes the selected instrument from the database, passing its text split at ':' as key
        /// parts, and removes it from the tree only when the database reports success; OleDb errors
        /// are logged.
        /// </summary>
        private void deleteInstrumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_isFtpFileSystem && tvFolders.SelectedNode.Level == 1)
            {
                try
                {
                    string[] arrValues = selectedNode.Text.Split(':');
                    if (CommonDatabase.DeleteInstrumentFromDb(arrValues))
                    {
                        tvFolders.Nodes.Remove(selectedNode);
                    }
                }
                catch (System.Data.OleDb.OleDbException ex)
                {
                    ApplicationLog.Write("ERR-162" + LanguageStringManager.GetNlsString("err_013") + ":"
                                         + ex.Message, true);
                    ApplicationLog.CloseLogFile();
                }
            }
        }

        /// <summary>
        /// Disconnects only when connected to the server whose name equals the selected node's
        /// text, then drops that node's children.
        /// </summary>
        private void disconnectInstrumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_isFtpFileSystem && tvFolders.SelectedNode.Level == 1)
            {
                if (_ftpClient != null && _connectionState != 0 && _ftpPropertiesInstance.FTPServer == tvFolders.SelectedNode.Text)
                // if connected to the ftp server , then disconnect.
                {
                    _ftpClient.Disconnect();
                    RemoveChildNodes();
                }
            }
        }

        private void RemoveChildNodes()
        {
            SelectedNode.Nodes.Clear();
        }

        /// <summary>
        /// Carries a node and its child collection through the single object parameter of
        /// PopulateDirectory.
        /// </summary>
        internal struct Temp
        {
            internal TreeNode nodeCurrent;
            internal TreeNodeCollection nodeCurrentCollection;
        }

        /// <summary>
        /// Any change of list selection makes the next import use the selected items.
        /// </summary>
        private void listViewFileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            _isFileListSelected = true;
        }

        /// <summary>
        /// Sorting always uses the hidden key columns: visible Name, Size, Type, Created and
        /// Modified map to keys 8, 5, 9, 6 and 7. The first block maps the current key back to its
        /// visible column; clicking that column reverses the order, any other column sorts
        /// ascending by its key. Clicking Size sets key 5 ascending; clicking it again maps key 5
        /// to column 1 and switches to descending.
        /// </summary>
        private void listViewFileList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int colIndex;
            if (listViewColumnSorter.SortColumn == 9)
                colIndex = 2;
            else if (listViewColumnSorter.SortColumn == 5)
                colIndex = 1;
            else if (listViewColumnSorter.SortColumn == 6)
                colIndex = 3;
            else if (listViewColumnSorter.SortColumn == 7)
                colIndex = 4;
            else if (listViewColumnSorter.SortColumn == 8)
                colIndex = 0;
            else if (listViewColumnSorter.SortColumn == 0)
                colIndex = 8;
            else
                colIndex = listViewColumnSorter.SortColumn;

            if (e.Column == colIndex)
            {
                // Reverse the current sort direction for this column.
                listViewColumnSorter.Order = (listViewColumnSorter.Order == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                if (e.Column == 1)
                    colIndex = 5;
                else if (e.Column == 3)
                    colIndex = 6;
                else if (e.Column == 4)
                    colIndex = 7;
                else if (e.Column == 0)
                    colIndex = 8;
                else if (e.Column == 2)
                    colIndex = 9;
                else
                    colIndex = e.Column;

                // Set the column number that is to be sorted; default to ascending.
                listViewColumnSorter.SortColumn = colIndex;
                listViewColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            listViewFileList.Sort();
        }

        /// <summary>
        /// Selects the child node whose text matches the double-clicked item, ignoring case, which
        /// lists that folder through tvFolders_AfterSelect; a file has no matching node, so nothing
        /// happens.
        /// </summary>
        private void listViewFileList_DoubleClick(object sender, EventArgs e)
        {
            string strFolderPath = listViewFileList.SelectedItems[0].Text;
            if (string.IsNullOrEmpty(strFolderPath)) return;
            string fullPathName = Utility.GetFullPath(tvFolders.SelectedNode.FullPath);
            
            if (Directory.Exists(fullPathName))
            {
                for (int i = 0; i < tvFolders.SelectedNode.Nodes.Count; i++)
                {
                    if (string.Compare(strFolderPath, tvFolders.SelectedNode.Nodes[i].Text, StringComparison.OrdinalIgnoreCase) == 0)
                    tvFolders.SelectedNode = tvFolders.SelectedNode.Nodes[i];
                }
            }
        }

        /// <summary>
        /// Moves the selection to the parent; the button is enabled only while the selected node
        /// has a parent, as set here and in tvFolders_AfterSelect.
        /// </summary>
        private void toolStripButtonGoToParentFolder_Click(object sender, EventArgs e)
        {
            if (tvFolders.SelectedNode!=null)
            {
                tvFolders.SelectedNode = tvFolders.SelectedNode.Parent;  
                toolStripButtonGoToParentFolder.Enabled = !(tvFolders.SelectedNode.Parent == null);
            }
            
        }

        /// <summary>
        /// Keeps the five key columns at zero width when the user drags them. Setting Width can
        /// raise this event again; _count1 counts those calls and, once it exceeds Columns.Count
        /// (ten after InitListView), resets and returns without changing the width.
        /// </summary>
        private void listViewFileList_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex > 4) // other than the first 5 columns
            {
                _count1++;
                if (_count1 > listViewFileList.Columns.Count) // to overcome the infinitive loop
                {
                    _count1 = 0;
                    return;
                }

                listViewFileList.Columns[e.ColumnIndex].Width = 0; // hide other than the first 5 columns.
            }
        }

        #endregion Events

        #region Dispose

        /// <summary>
        /// Disposes the designer components held in components, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built layout; it also wires the event handlers above, for example cancelButton
        /// to button1_Click and tsbFTPFileSystem to toolStripButton2_Click, and gives the tree
        /// m_imageListTreeView, whose entry 9 is the desktop image.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FileImportEx));
            tvFolders = new TreeView();
            m_imageListTreeView = new ImageList(components);
            contextMenuStrip1 = new ContextMenuStrip(components);
            addInstrumentToolStripMenuItem = new ToolStripMenuItem();
            deleteInstrumentToolStripMenuItem = new ToolStripMenuItem();
            disconnectInstrumentToolStripMenuItem = new ToolStripMenuItem();
            listViewFileList = new ListView();
            contextMenuStrip2 = new ContextMenuStrip(components);
            importToTheDatabaseToolStripMenuItem = new ToolStripMenuItem();
            smallImageList = new ImageList(components);
            splitContainer1 = new SplitContainer();
            connectionDetailPanel = new Panel();
            checkBoxSaveUserDetails = new CheckBox();
            ftpAddressTextBox = new TextBox();
            connectButton = new Button();
            labelFtpAddress = new Label();
            userNameTextBox = new TextBox();
            labelPassword = new Label();
            passwordTextBox = new TextBox();
            labelUserName = new Label();
            toolStrip1 = new ToolStrip();
            tsbLocalFileSystem = new ToolStripButton();
            tsbFTPFileSystem = new ToolStripButton();
            tsbImport = new ToolStripButton();
            tsbView = new ToolStripDropDownButton();
            listToolStripMenuItem = new ToolStripMenuItem();
            detailsToolStripMenuItem = new ToolStripMenuItem();
            toolStripButtonGoToParentFolder = new ToolStripButton();
            statusStrip = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            currentFolderToolStripStatusLabel = new ToolStripStatusLabel();
            panel1 = new Panel();
            progressBarFtpDownload = new ProgressBar();
            progressBar1 = new ProgressBar();
            cancelButton = new Button();
            labelFilesOfType = new Label();
            comboBoxFilesOfType = new ComboBox();
            importButton = new Button();
            closeButton = new Button();
            panel2 = new Panel();
            helpProvider1 = new HelpProvider();
            panel4 = new Panel();
            textBoxAddress = new TextBox();
            panel3 = new Panel();
            lblAddress = new Label();
            panel5 = new Panel();
            contextMenuStrip1.SuspendLayout();
            contextMenuStrip2.SuspendLayout();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            connectionDetailPanel.SuspendLayout();
            toolStrip1.SuspendLayout();
            statusStrip.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            panel4.SuspendLayout();
            panel3.SuspendLayout();
            panel5.SuspendLayout();
            SuspendLayout();
            // 
            // tvFolders
            // 
            resources.ApplyResources(tvFolders, "tvFolders");
            tvFolders.ImageList = m_imageListTreeView;
            tvFolders.Name = "tvFolders";
            tvFolders.BeforeExpand += tvFolders_BeforeExpand;
            tvFolders.AfterSelect += tvFolders_AfterSelect;
            tvFolders.NodeMouseClick += tvFolders_NodeMouseClick;
            // 
            // m_imageListTreeView
            // 
            m_imageListTreeView.ImageStream = (ImageListStreamer)resources.GetObject("m_imageListTreeView.ImageStream");
            m_imageListTreeView.TransparentColor = Color.Transparent;
            m_imageListTreeView.Images.SetKeyName(0, "");
            m_imageListTreeView.Images.SetKeyName(1, "");
            m_imageListTreeView.Images.SetKeyName(2, "");
            m_imageListTreeView.Images.SetKeyName(3, "");
            m_imageListTreeView.Images.SetKeyName(4, "");
            m_imageListTreeView.Images.SetKeyName(5, "");
            m_imageListTreeView.Images.SetKeyName(6, "");
            m_imageListTreeView.Images.SetKeyName(7, "");
            m_imageListTreeView.Images.SetKeyName(8, "");
            m_imageListTreeView.Images.SetKeyName(9, "desktop.bmp");
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                addInstrumentToolStripMenuItem,
                deleteInstrumentToolStripMenuItem,
                disconnectInstrumentToolStripMenuItem});
            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            // 
            // addInstrumentToolStripMenuItem
            // 
            addInstrumentToolStripMenuItem.Name = "addInstrumentToolStripMenuItem";
            resources.ApplyResources(addInstrumentToolStripMenuItem, "addInstrumentToolStripMenuItem");
            addInstrumentToolStripMenuItem.Click += addInstrumentToolStripMenuItem_Click;
            // 
            // deleteInstrumentToolStripMenuItem
            // 
            deleteInstrumentToolStripMenuItem.Name = "deleteInstrumentToolStripMenuItem";
            resources.ApplyResources(deleteInstrumentToolStripMenuItem, "deleteInstrumentToolStripMenuItem");
            deleteInstrumentToolStripMenuItem.Click += deleteInstrumentToolStripMenuItem_Click;
            // 
            // disconnectInstrumentToolStripMenuItem
            // 
            disconnectInstrumentToolStripMenuItem.Name = "disconnectInstrumentToolStripMenuItem";
            resources.ApplyResources(disconnectInstrumentToolStripMenuItem, "disconnectInstrumentToolStripMenuItem");
            disconnectInstrumentToolStripMenuItem.Click += disconnectInstrumentToolStripMenuItem_Click;
            // 
            // listViewFileList
            // 
            listViewFileList.ContextMenuStrip = contextMenuStrip2;
            resources.ApplyResources(listViewFileList, "listViewFileList");
            listViewFileList.FullRowSelect = true;
            listViewFileList.Name = "listViewFileList";
            listViewFileList.ShowItemToolTips = true;
            listViewFileList.SmallImageList = smallImageList;
            listViewFileList.UseCompatibleStateImageBehavior = false;
            listViewFileList.View = View.List;
            listViewFileList.ColumnClick += listViewFileList_ColumnClick;
            listViewFileList.ColumnWidthChanged += listViewFileList_ColumnWidthChanged;
            listViewFileList.SelectedIndexChanged += listViewFileList_SelectedIndexChanged;
            listViewFileList.DoubleClick += listViewFileList_DoubleClick;
            // 
            // contextMenuStrip2
            // 
            contextMenuStrip2.Items.AddRange(new ToolStripItem[] {
                importToTheDatabaseToolStripMenuItem});
            contextMenuStrip2.Name = "contextMenuStrip2";
            resources.ApplyResources(contextMenuStrip2, "contextMenuStrip2");
            contextMenuStrip2.Opening += contextMenuStrip2_Opening;
            // 
            // importToTheDatabaseToolStripMenuItem
            // 
            importToTheDatabaseToolStripMenuItem.Name = "importToTheDatabaseToolStripMenuItem";
            resources.ApplyResources(importToTheDatabaseToolStripMenuItem, "importToTheDatabaseToolStripMenuItem");
            importToTheDatabaseToolStripMenuItem.Click += importToTheDatabaseToolStripMenuItem_Click;
            // 
            // smallImageList
            // 
            smallImageList.ImageStream = (ImageListStreamer)resources.GetObject("smallImageList.ImageStream");
            smallImageList.TransparentColor = Color.Fuchsia;
            smallImageList.Images.SetKeyName(0, "UnknownFile.ico");
            // 
            // splitContainer1
            // 
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(tvFolders);
            splitContainer1.Panel2.Controls.Add(connectionDetailPanel);
            splitContainer1.Panel2.Controls.Add(listViewFileList);
            // 
            // connectionDetailPanel
            // 
            connectionDetailPanel.BorderStyle = BorderStyle.FixedSingle;
            connectionDetailPanel.Controls.Add(checkBoxSaveUserDetails);
            connectionDetailPanel.Controls.Add(ftpAddressTextBox);
            connectionDetailPanel.Controls.Add(connectButton);
            connectionDetailPanel.Controls.Add(labelFtpAddress);
            connectionDetailPanel.Controls.Add(userNameTextBox);
            connectionDetailPanel.Controls.Add(labelPassword);
            connectionDetailPanel.Controls.Add(passwordTextBox);
            connectionDetailPanel.Controls.Add(labelUserName);
            resources.ApplyResources(connectionDetailPanel, "connectionDetailPanel");
            connectionDetailPanel.Name = "connectionDetailPanel";
            // 
            // checkBoxSaveUserDetails
            // 
            resources.ApplyResources(checkBoxSaveUserDetails, "checkBoxSaveUserDetails");
            checkBoxSaveUserDetails.Name = "checkBoxSaveUserDetails";
            checkBoxSaveUserDetails.UseVisualStyleBackColor = true;
            // 
            // ftpAddressTextBox
            // 
            resources.ApplyResources(ftpAddressTextBox, "ftpAddressTextBox");
            ftpAddressTextBox.Name = "ftpAddressTextBox";
            ftpAddressTextBox.ReadOnly = true;
            // 
            // connectButton
            // 
            resources.ApplyResources(connectButton, "connectButton");
            connectButton.Name = "connectButton";
            connectButton.UseVisualStyleBackColor = true;
            connectButton.Click += connectButton_Click;
            // 
            // labelFtpAddress
            // 
            resources.ApplyResources(labelFtpAddress, "labelFtpAddress");
            labelFtpAddress.Name = "labelFtpAddress";
            // 
            // userNameTextBox
            // 
            resources.ApplyResources(userNameTextBox, "userNameTextBox");
            userNameTextBox.Name = "userNameTextBox";
            // 
            // labelPassword
            // 
            resources.ApplyResources(labelPassword, "labelPassword");
            labelPassword.Name = "labelPassword";
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(passwordTextBox, "passwordTextBox");
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.UseSystemPasswordChar = true;
            // 
            // labelUserName
            // 
            resources.ApplyResources(labelUserName, "labelUserName");
            labelUserName.Name = "labelUserName";
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                tsbLocalFileSystem,
                tsbFTPFileSystem,
                tsbImport,
                tsbView,
                toolStripButtonGoToParentFolder});
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.Name = "toolStrip1";
            // 
            // tsbLocalFileSystem
            // 
            tsbLocalFileSystem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLocalFileSystem.Image = global::DataManagerProfessional.Properties.Resources.MyComputer;
            resources.ApplyResources(tsbLocalFileSystem, "tsbLocalFileSystem");
            tsbLocalFileSystem.Name = "tsbLocalFileSystem";
            tsbLocalFileSystem.Click += tsbLocalFileSystem_Click;
            // 
            // tsbFTPFileSystem
            // 
            tsbFTPFileSystem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFTPFileSystem.Image = global::DataManagerProfessional.Properties.Resources.RemoteFileSystem;
            resources.ApplyResources(tsbFTPFileSystem, "tsbFTPFileSystem");
            tsbFTPFileSystem.Name = "tsbFTPFileSystem";
            tsbFTPFileSystem.Click += toolStripButton2_Click;
            // 
            // tsbImport
            // 
            tsbImport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbImport.Image = global::DataManagerProfessional.Properties.Resources.ImportFile;
            resources.ApplyResources(tsbImport, "tsbImport");
            tsbImport.Name = "tsbImport";
            tsbImport.Click += tsbImport_Click;
            // 
            // tsbView
            // 
            tsbView.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbView.DropDownItems.AddRange(new ToolStripItem[] {
                listToolStripMenuItem,
                detailsToolStripMenuItem});
            tsbView.Image = global::DataManagerProfessional.Properties.Resources.View;
            resources.ApplyResources(tsbView, "tsbView");
            tsbView.Name = "tsbView";
            // 
            // listToolStripMenuItem
            // 
            listToolStripMenuItem.Name = "listToolStripMenuItem";
            resources.ApplyResources(listToolStripMenuItem, "listToolStripMenuItem");
            listToolStripMenuItem.Click += listToolStripMenuItem_Click;
            // 
            // detailsToolStripMenuItem
            // 
            detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            resources.ApplyResources(detailsToolStripMenuItem, "detailsToolStripMenuItem");
            detailsToolStripMenuItem.Click += detailsToolStripMenuItem_Click;
            // 
            // toolStripButtonGoToParentFolder
            // 
            toolStripButtonGoToParentFolder.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonGoToParentFolder.Image = global::DataManagerProfessional.Properties.Resources.GoToParentFolder2;
            resources.ApplyResources(toolStripButtonGoToParentFolder, "toolStripButtonGoToParentFolder");
            toolStripButtonGoToParentFolder.Name = "toolStripButtonGoToParentFolder";
            toolStripButtonGoToParentFolder.Click += toolStripButtonGoToParentFolder_Click;
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new ToolStripItem[] {
                toolStripStatusLabel1,
                currentFolderToolStripStatusLabel});
            resources.ApplyResources(statusStrip, "statusStrip");
            statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // currentFolderToolStripStatusLabel
            // 
            currentFolderToolStripStatusLabel.Name = "currentFolderToolStripStatusLabel";
            resources.ApplyResources(currentFolderToolStripStatusLabel, "currentFolderToolStripStatusLabel");
            // 
            // panel1
            // 
            panel1.Controls.Add(progressBarFtpDownload);
            panel1.Controls.Add(progressBar1);
            panel1.Controls.Add(cancelButton);
            panel1.Controls.Add(labelFilesOfType);
            panel1.Controls.Add(comboBoxFilesOfType);
            panel1.Controls.Add(importButton);
            panel1.Controls.Add(closeButton);
            panel1.Controls.Add(statusStrip);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // progressBarFtpDownload
            // 
            resources.ApplyResources(progressBarFtpDownload, "progressBarFtpDownload");
            progressBarFtpDownload.Name = "progressBarFtpDownload";
            // 
            // progressBar1
            // 
            resources.ApplyResources(progressBar1, "progressBar1");
            progressBar1.Name = "progressBar1";
            progressBar1.Style = ProgressBarStyle.Marquee;
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += button1_Click;
            // 
            // labelFilesOfType
            // 
            resources.ApplyResources(labelFilesOfType, "labelFilesOfType");
            labelFilesOfType.Name = "labelFilesOfType";
            // 
            // comboBoxFilesOfType
            // 
            resources.ApplyResources(comboBoxFilesOfType, "comboBoxFilesOfType");
            comboBoxFilesOfType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFilesOfType.FormattingEnabled = true;
            comboBoxFilesOfType.Name = "comboBoxFilesOfType";
            comboBoxFilesOfType.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            // 
            // importButton
            // 
            resources.ApplyResources(importButton, "importButton");
            importButton.Name = "importButton";
            importButton.UseVisualStyleBackColor = true;
            importButton.Click += importButton_Click;
            // 
            // closeButton
            // 
            resources.ApplyResources(closeButton, "closeButton");
            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.Name = "closeButton";
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += closeButton_Click;
            // 
            // panel2
            // 
            panel2.Controls.Add(toolStrip1);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // helpProvider1
            // 
            resources.ApplyResources(helpProvider1, "helpProvider1");
            // 
            // panel4
            // 
            panel4.Controls.Add(textBoxAddress);
            panel4.Controls.Add(panel3);
            resources.ApplyResources(panel4, "panel4");
            panel4.Name = "panel4";
            // 
            // textBoxAddress
            // 
            resources.ApplyResources(textBoxAddress, "textBoxAddress");
            textBoxAddress.Name = "textBoxAddress";
            textBoxAddress.ReadOnly = true;
            // 
            // panel3
            // 
            panel3.Controls.Add(lblAddress);
            resources.ApplyResources(panel3, "panel3");
            panel3.Name = "panel3";
            // 
            // lblAddress
            // 
            resources.ApplyResources(lblAddress, "lblAddress");
            lblAddress.Name = "lblAddress";
            // 
            // panel5
            // 
            panel5.Controls.Add(splitContainer1);
            resources.ApplyResources(panel5, "panel5");
            panel5.Name = "panel5";
            // 
            // FileImportEx
            // 
            resources.ApplyResources(this, "$this");
            CancelButton = closeButton;
            Controls.Add(panel5);
            Controls.Add(panel4);
            Controls.Add(panel2);
            Controls.Add(panel1);
            helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            helpProvider1.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FileImportEx";
            helpProvider1.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            ShowInTaskbar = false;
            Load += FileImportEx_Load;
            Resize += FileImportEx_Resize;
            contextMenuStrip1.ResumeLayout(false);
            contextMenuStrip2.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            connectionDetailPanel.ResumeLayout(false);
            connectionDetailPanel.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel5.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
