/*
 * Runs a PST migration on a worker thread while this dialog shows its progress. The constructor
 * only stores the run's settings; Load starts StartMigration on MigrationThread, which chooses an
 * export-to-PST path or a mailbox migration path and walks the checked nodes of the supplied
 * TreeView. For each node it finds the source folder in the PST and copies that folder's messages
 * into a new PST or, through IEWSClient, into an Exchange Web Services mailbox. Every change the
 * worker makes to the label or progress bar goes through Invoke, and those callbacks read the
 * selected-folder fields the worker sets. Pause, Cancel and network loss suspend, resume or abort
 * the worker; the export path and a migration that does not return early close the form with
 * DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using TreeksLicensingLibrary2.EasyIntegration;

using Aspose.Email;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using Aspose.Email.Calendar;

using System.Net.NetworkInformation;
using System.IO;

public sealed partial class ExportProgressForm : Form
{
    #region Declare Global Variable

    /// <summary>
    /// When true, each folder copies at most 20 items, and the progress bar maximum is fixed at 20
    /// instead of the folder's ContentCount.
    /// </summary>
    private bool IsPaging = false;
    /// <summary>
    /// Set from the recreateFolER argument. It selects the branch that migrates into the mailbox
    /// root, or into a folder named _NewFoldName under the root.
    /// </summary>
    private bool IsSubSearch;
    /// <summary>
    /// An empty string means items go straight into the chosen parent. Any other value names a
    /// folder that is looked up and created only if it does not exist.
    /// </summary>
    private string _NewFoldName;
    /// <summary>
    /// Selects the branch that migrates under the folder GetFolderInfo returns for
    /// StringTable.aso(40041484). RunExportMigration tests it only when IsSubSearch is false.
    /// RunMigration tests both flags independently, so both branches can run in one pass.
    /// </summary>
    private bool IsDestinationFolder;
    private bool IsLog;
    /// <summary>
    /// When true, only items whose date falls between FilteredDateStart and FilteredDateEnd are
    /// written. The test compares calendar days and includes both ends.
    /// </summary>
    private bool _FilteredDates;
    private DateTime FilteredDateStart;
    private DateTime FilteredDateEnd;
    /// <summary>
    /// Holds only the folder path until the constructor, when logging is on, extends it to the full
    /// log file path.
    /// </summary>
    private string logPath;
    #region EasyIntegration
    TLLInterface treeksLicensingLibrary2 = new TLLInterface(ImageResources.GetBinaryData(), StringTable.aso(40030217));
    #endregion
    /// <summary>
    /// Mailbox client used for every Exchange call. The constructor turns on slash folder
    /// separators for it.
    /// </summary>
    private IEWSClient clientEWS;
    private ExchangeFolderInfo ContactsAndCalendarFolder = new ExchangeFolderInfo();
    /// <summary>
    /// Source PST. FindSelectedFolder searches it from its RootFolder to turn a tree node into a
    /// FolderInfo.
    /// </summary>
    private PersonalStorage _pstFile;
    /// <summary>
    /// Supplies the folders to copy. The children of its first root node are the top-level folders.
    /// Each node's Name and Tag give the display name and entry ID that identify its source folder.
    /// </summary>
    private TreeView _treeView;
    /// <summary>
    /// Worker that runs StartMigration. The Pause, Cancel and network handlers suspend, resume or
    /// abort it from other threads.
    /// </summary>
    private Thread MigrationThread;
    /// <summary>
    /// selectedDisplayName, selectedEntryID and selectedFolderInfo are written by the worker and
    /// read by callbacks on the UI thread. Invoke waits for each callback to finish, so a callback
    /// sees the values the worker set just before invoking it.
    /// </summary>
    private string selectedDisplayName;
    private string selectedEntryID;
    private FolderInfo selectedFolderInfo;
    /// <summary>
    /// Same folder as the log folder passed to the constructor. The export path also creates its
    /// new PST here.
    /// </summary>
    private string destinationPath;
    private string exportOption;
    private string sourceFileName;
    /// <summary>
    /// StartMigration compares this with two StringTable strings to choose between the export path
    /// and the migration path. Any other value runs neither path.
    /// </summary>
    private string selectedOption;
    /// <summary>
    /// The migration paths show this when the target folder cannot be found or created.
    /// </summary>
    private ErrorDialog errorLogList = new ErrorDialog();
    #endregion
    #region Constructor

    /// <summary>
    /// The constructor only stores settings and prepares logging; no migration work starts until
    /// the Load handler runs. logFolderPath becomes both the initial log path and destinationPath.
    /// </summary>
    public ExportProgressForm(IEWSClient iEWSClient, PersonalStorage pstFile, System.Windows.Forms.TreeView treeView, string sourcePSTPath, string totalFiles, string migrationOption, bool PagingStatus, bool recreateFolER, string newFoldName, bool filteredDatesMigration, DateTime fromDate, DateTime toDate, bool mLogStatus, string logFolderPath, bool destinationFolderStatus)
    {
        InitializeComponent();
        clientEWS = iEWSClient;
        _pstFile = pstFile;
        _treeView = treeView;
        sourceFileName = sourcePSTPath;
        selectedOption = totalFiles;
        exportOption = migrationOption;
        IsPaging = PagingStatus;
        IsSubSearch = recreateFolER;
        _NewFoldName = newFoldName;
        _FilteredDates = filteredDatesMigration;
        FilteredDateStart = fromDate;
        FilteredDateEnd = toDate;
        IsLog = mLogStatus;
        SetLogPath(logFolderPath);
        destinationPath = logFolderPath;
        IsDestinationFolder = destinationFolderStatus;
        // With this on, a '/' inside a folder name is read as a path separator. This is why
        // RunMigration replaces '/' in the time-based folder names it builds.
        clientEWS.UseSlashAsFolderSeparator = true;

        // With logging on, a subfolder path is created under the log folder. The log path then
        // becomes that folder path followed by StringTable.aso(40041047), the current long time
        // string with two substrings removed, and StringTable.aso(40041075), so the file name
        // changes with the time of day. CreateDirectory does nothing if the directory already
        // exists.
        if (IsLog)
        {
            Directory.CreateDirectory(GetLogPath() + StringTable.aso(40041032));
            SetLogPath(GetLogPath() + StringTable.aso(40041047) + DateTime.Now.ToLongTimeString().Replace(StringTable.aso(40032065), string.Empty).Replace(StringTable.aso(40041083), string.Empty) + StringTable.aso(40041075));
        }
        // NetworkAvailabilityChanged is static, so this subscription ties the form to a
        // process-wide event until OnFormClosed removes it.
        NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkStatusChange);
    }

    #endregion
    public string GetLogPath()
    {
        return logPath;
    }
    public void SetLogPath(string value)
    {
        logPath = value;
    }
    /// <summary>
    /// Pauses the worker while the network is down and resumes it when the network returns. It
    /// keeps the Pause/Resume button text in step, because btnMigrationID_Click decides what to do
    /// from that text. The event can be raised on a thread other than the UI thread, so the button
    /// text is changed through Invoke.
    /// </summary>
    private void NetworkStatusChange(object sender, NetworkAvailabilityEventArgs e)
    {
        if (e.IsAvailable)
        {
            this.Invoke(new MethodInvoker(U_BtnMigrationID));
            // Only a worker that is still suspended is resumed: the user may have resumed it
            // already, or it may have finished.
            if ((MigrationThread.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)) != 0)
                MigrationThread.Resume();

            if (IsLog)
            {
                using (StreamWriter logListBoxWriter = new StreamWriter(GetLogPath(), true))
                {
                    // Like every log write in this class, this opens the file in append mode and
                    // closes it when the using block ends.
                    logListBoxWriter.WriteLine(DateTime.Now + "The network available again.");
                }
            }
        }
        else
        {
            // Invoke blocks until the button reads Resume, so the text changes before the worker
            // is suspended; a later click then resumes it.
            this.Invoke(new MethodInvoker(U_BtnMigrationSTOP));
            // Only a live thread is suspended; once the worker has finished there is nothing to
            // pause.
            if (MigrationThread.IsAlive)
                MigrationThread.Suspend();

            if (IsLog)
            {
                using (StreamWriter logListBoxWriter = new StreamWriter(GetLogPath(), true))
                {
                    logListBoxWriter.WriteLine(DateTime.Now + "The network is not  available.");
                }
            }

            // MessageBox.Show blocks this handler's thread until the user closes the alert. The
            // worker has already been suspended by this point.
            MessageBox.Show("Check your network connection.", "Network Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
    #region Event Handler
    /// <summary>
    /// Starting the worker on Load, not in the constructor, means the form's handle exists before
    /// the worker's first Invoke.
    /// </summary>
    private void PSTtoEWSConvertingForm_Load(object sender, EventArgs e)
    {
        // MigrationThread is assigned only here, so until Load has run the Cancel handler finds it
        // null and does nothing.
        MigrationThread = new Thread(new ThreadStart(StartMigration));
        MigrationThread.Start();
    }

    private void btnCancle_Click(object sender, EventArgs e)
    {
        // Cancel acts in any state of the worker. A worker suspended by Pause or network loss is
        // resumed first, since a suspended thread cannot take the abort.
        if (MigrationThread != null)
        {
            if ((MigrationThread.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)) != 0)
                MigrationThread.Resume();
            // Abort raises ThreadAbortException in the worker. The log then records the run as not
            // completed, and the form closes with DialogResult.Abort for the caller of ShowDialog.
            MigrationThread.Abort();
            if (IsLog)
            {
                using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                {
                    logWriter.WriteLine(DateTime.Now + ": Not Completed");
                }
            }
            DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.Close();
        }
    }

    /// <summary>
    /// The button text holds the pause state: Pause means running and Resume means suspended. The
    /// handler logs the change, flips the text, and then suspends or resumes the worker. IsAlive
    /// skips the thread call once the worker has ended, but the text still flips.
    /// </summary>
    private void btnMigrationID_Click(object sender, EventArgs e)
    {
        if (btnMigrationID.Text == "Pause")
        {
            if (IsLog)
            {
                using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                {
                    logWriter.WriteLine(DateTime.Now + ": Paused");
                }
            }
            btnMigrationID.Text = "Resume";
            if (MigrationThread.IsAlive)
                MigrationThread.Suspend();
        }
        else
        {
            if (IsLog)
            {
                using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                {
                    logWriter.WriteLine(DateTime.Now + ": Resumed");
                }
            }
            // Setting the text back to Pause before resuming keeps the state consistent if the
            // network handler fires in between.
            btnMigrationID.Text = "Pause";
            if (MigrationThread.IsAlive)
                MigrationThread.Resume();
        }
    }

    /// <summary>
    /// The network event is static, so the form leaves it when it closes; otherwise the event would
    /// keep the form alive and call Invoke on it after it is gone.
    /// </summary>
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        NetworkChange.NetworkAvailabilityChanged -= new NetworkAvailabilityChangedEventHandler(NetworkStatusChange);
        base.OnFormClosed(e);
    }
    #endregion
    #region Execution converting Mode

    /// <summary>
    /// Body of MigrationThread. It logs a start line, runs the path chosen by selectedOption and
    /// logs an end line. The export path's completion step (label text, full bar, DialogResult.OK,
    /// close) is invoked here after RunExportMigration returns, even after one of its early
    /// returns. RunMigration closes the form itself through PriorityBox1.
    /// </summary>
    private void StartMigration()
    {
        if (IsLog)
        {
            using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
            {
                logWriter.WriteLine(DateTime.Now + StringTable.aso(40041388));
            }
        }

        if (selectedOption == StringTable.aso(40040302))
        {
            RunExportMigration();
            this.Invoke(new MethodInvoker(UlblFileInformation));
        }
        else if (selectedOption == StringTable.aso(40040196))
        {
            RunMigration();
        }

        if (IsLog)
        {
            using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
            {
                logWriter.WriteLine(DateTime.Now + StringTable.aso(40041420));
            }
        }
    }

    /// <summary>
    /// Depth-first search of the PST folder tree for the folder whose DisplayName and EntryIdString
    /// equal selectedDisplayName and selectedEntryID; the result goes into selectedFolderInfo. Only
    /// descendants of the folder passed in are compared, never that folder itself, and a matched
    /// folder's own subfolders are not searched. The search continues after a match, so the last
    /// match in tree order wins. With no match, selectedFolderInfo keeps its earlier value, since
    /// nothing here clears it.
    /// </summary>
    private void FindSelectedFolder(FolderInfo folderInfo)
    {
        if (folderInfo.HasSubFolders)
        {
            foreach (FolderInfo subFolder in folderInfo.GetSubFolders())
            {
                if (subFolder.DisplayName == selectedDisplayName && subFolder.EntryIdString == selectedEntryID)
                    selectedFolderInfo = subFolder;
                else
                    FindSelectedFolder(subFolder);
            }
        }
    }

    /// <summary>
    /// Runs the path selected by StringTable.aso(40040302). When exportOption equals
    /// StringTable.aso(40041426), the checked folders are copied into a new PST. Otherwise
    /// IsSubSearch, then IsDestinationFolder, decides which mailbox folder becomes the parent, and
    /// only the first flag that is true runs.
    /// </summary>
    private void RunExportMigration()
    {
        // Shows one step on the bar and a fetching message before any folder has been found.
        this.Invoke(new MethodInvoker(MinPrgBarMigration));
        if (exportOption == StringTable.aso(40041426))
        {
            // The new PST's path is destinationPath joined with StringTable strings, the source
            // file name without its extension, and the current long time string with two
            // substrings removed. The file is Unicode-format, and the using block disposes it once
            // the whole tree has been copied.
            using (PersonalStorage personalStorage = PersonalStorage.Create(destinationPath + StringTable.aso(40041083) + Path.GetFileNameWithoutExtension(sourceFileName) + StringTable.aso(40041444) + DateTime.Now.ToLongTimeString().Replace(StringTable.aso(40032065), string.Empty).Replace(StringTable.aso(40041083), string.Empty) + StringTable.aso(40026991), FileFormatVersion.Unicode))
            {
                // Unlike the mailbox branches, this starts at the root node itself, so a checked
                // root is copied too, with the new PST's RootFolder as its parent.
                CopyCheckedNodeToPst(personalStorage, _treeView.Nodes[0], personalStorage.RootFolder);
            }
        }
        else if (IsSubSearch)
        {
            // With no new folder name, each top-level node is placed relative to the mailbox root
            // through MigrateCheckedNodeToMailbox.
            ExchangeFolderInfo rootFolder = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.RootUri);
            if (_NewFoldName == string.Empty)
            {
                foreach (TreeNode treeNode in _treeView.Nodes[0].Nodes)
                    MigrateCheckedNodeToMailbox(treeNode, rootFolder);
            }
            else
            {
                ExchangeFolderInfo newFolder = new ExchangeFolderInfo();
                try
                {
                    // FolderExists returns an existing folder of that name through newFolder, and
                    // the folder is created only when it returns false, so repeated runs reuse the
                    // same folder.
                    if (!clientEWS.FolderExists(clientEWS.MailboxInfo.RootUri, _NewFoldName, out newFolder))
                        newFolder = clientEWS.CreateFolder(clientEWS.MailboxInfo.RootUri, _NewFoldName);
                }
                catch (Exception)
                {
                    // If the folder cannot be found or created, errorLogList is shown and this
                    // path ends. StartMigration still runs its completion step afterwards.
                    errorLogList.ShowDialog();
                    return;
                }
                ContactsAndCalendarFolder = newFolder;
                // These top-level nodes go to MigrateCheckedNode, not MigrateCheckedNodeToMailbox.
                // Names are therefore not mapped onto the mailbox's standard folders; each checked
                // node is created by name inside newFolder.
                foreach (TreeNode treeNode in _treeView.Nodes[0].Nodes)
                    MigrateCheckedNode(treeNode, newFolder);
            }
        }
        else if (IsDestinationFolder)
        {
            if (_NewFoldName == string.Empty)
            {
                try
                {
                    // GetFolderInfo receives a fixed folder path from StringTable.aso(40041484). A
                    // null result or an exception shows errorLogList.
                    ExchangeFolderInfo destinations = clientEWS.GetFolderInfo(StringTable.aso(40041484));
                    if (destinations != null)
                    {
                        foreach (TreeNode treeNode in _treeView.Nodes[0].Nodes)
                            MigrateCheckedNodeToFolder(treeNode, destinations);
                    }
                    else
                    {
                        errorLogList.ShowDialog();
                        return;
                    }
                }
                catch (Exception)
                {
                    errorLogList.ShowDialog();
                }
            }
            else
            {
                try
                {
                    ExchangeFolderInfo destinations = clientEWS.GetFolderInfo(StringTable.aso(40041484));
                    ExchangeFolderInfo subfolderInfo = new ExchangeFolderInfo();
                    if (destinations != null)
                    {
                        // The named subfolder is looked up, and created only if missing, under the
                        // destination folder rather than under the mailbox root.
                        if (!clientEWS.FolderExists(destinations.Uri, _NewFoldName, out subfolderInfo))
                            subfolderInfo = clientEWS.CreateFolder(destinations.Uri, _NewFoldName);
                        foreach (TreeNode treeNode in _treeView.Nodes[0].Nodes)
                            MigrateCheckedNodeToFolder(treeNode, subfolderInfo);
                    }
                    else
                    {
                        errorLogList.ShowDialog();
                        return;
                    }
                }
                catch (Exception)
                {
                    errorLogList.ShowDialog();
                }
            }
        }
    }

    /// <summary>
    /// Runs the path selected by StringTable.aso(40040196). Two exportOption values send only
    /// matching nodes into a newly created folder. Any other value runs the IsSubSearch branch and
    /// then, independently, the IsDestinationFolder branch. The form closes with DialogResult.OK
    /// through PriorityBox1 only when no branch returns early.
    /// </summary>
    private void RunMigration()
    {
        if (exportOption == StringTable.aso(40041489))
        {
            // The new folder's name embeds the current UTC long time with ':' and '/' turned into
            // '-', so 14:05:09 becomes 14-05-09. A remaining '/' would split the name, because
            // UseSlashAsFolderSeparator is on. CreateFolder is called without an existence check.
            ExchangeFolderInfo contactsFolder = clientEWS.CreateFolder(clientEWS.MailboxInfo.RootUri, StringTable.aso(40041529) + DateTime.UtcNow.ToLongTimeString().Replace(':', '-').Replace('/', '-') + StringTable.aso(40041547));
            // Every top-level node is passed in; MigrateContactsNode itself skips nodes whose Text
            // lacks StringTable.aso(40026158).
            foreach (TreeNode treeNode in _treeView.Nodes[0].Nodes)
                MigrateContactsNode(treeNode, contactsFolder);
        }
        else if (exportOption == StringTable.aso(40041538))
        {
            // Same as the branch above, with its own folder name strings and MigrateCalendarNode,
            // which filters on StringTable.aso(40026175).
            ExchangeFolderInfo calendarFolder = clientEWS.CreateFolder(clientEWS.MailboxInfo.RootUri, StringTable.aso(40041578) + DateTime.UtcNow.ToLongTimeString().Replace(':', '-').Replace('/', '-') + StringTable.aso(40041547));
            foreach (TreeNode treeNode in _treeView.Nodes[0].Nodes)
                MigrateCalendarNode(treeNode, calendarFolder);
        }
        else
        {
            // This is not an else-if with IsDestinationFolder below. When both flags are set, the
            // top-level nodes are migrated twice: once relative to the root and once under the
            // destination folder.
            if (IsSubSearch)
            {
                if (_NewFoldName == string.Empty)
                {
                    try
                    {
                        // MigrateNodeToMailbox does not test Checked for these top-level nodes,
                        // and GetFolderInfo for the root is called again for each node.
                        foreach (TreeNode treeNode in _treeView.Nodes[0].Nodes)
                            MigrateNodeToMailbox(treeNode, clientEWS.GetFolderInfo(clientEWS.MailboxInfo.RootUri));
                    }
                    catch (Exception ex)
                    {
                        // An exception whose message equals StringTable.aso(40041588) ends the
                        // path without the dialog; any other message shows errorLogList first.
                        // Both cases return before PriorityBox1, so the form stays open.
                        if (ex.Message != StringTable.aso(40041588))
                            errorLogList.ShowDialog();
                        return;
                    }
                }
                else
                {
                    try
                    {
                        ExchangeFolderInfo newFolder = new ExchangeFolderInfo();
                        // The folder is found or created once under the root, then shared by all
                        // top-level nodes.
                        if (!clientEWS.FolderExists(clientEWS.MailboxInfo.RootUri, _NewFoldName, out newFolder))
                            newFolder = clientEWS.CreateFolder(clientEWS.MailboxInfo.RootUri, _NewFoldName);
                        // Top-level nodes go through MigrateCheckedNode, so each checked node
                        // becomes a folder of the same name under newFolder.
                        foreach (TreeNode treeNode in _treeView.Nodes[0].Nodes)
                            MigrateCheckedNode(treeNode, newFolder);
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message != StringTable.aso(40041588))
                            errorLogList.ShowDialog();
                        return;
                    }
                }
            }

            if (IsDestinationFolder)
            {
                if (_NewFoldName == string.Empty)
                {
                    try
                    {
                        // Same destination lookup as in RunExportMigration, but the nodes go to
                        // MigrateCheckedNode rather than MigrateCheckedNodeToFolder.
                        ExchangeFolderInfo destinations = clientEWS.GetFolderInfo(StringTable.aso(40041484));
                        if (destinations != null)
                        {
                            foreach (TreeNode treeNode in _treeView.Nodes[0].Nodes)
                                MigrateCheckedNode(treeNode, destinations);
                        }
                        else
                        {
                            errorLogList.ShowDialog();
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message != StringTable.aso(40041588))
                            errorLogList.ShowDialog();
                        return;
                    }
                }
                else
                {
                    try
                    {
                        ExchangeFolderInfo destinations = clientEWS.GetFolderInfo(StringTable.aso(40041484));
                        ExchangeFolderInfo subfolderInfo = new ExchangeFolderInfo();
                        if (destinations != null)
                        {
                            // The subfolder named _NewFoldName is reused if it exists under the
                            // destination folder and created otherwise.
                            if (!clientEWS.FolderExists(destinations.Uri, _NewFoldName, out subfolderInfo))
                                subfolderInfo = clientEWS.CreateFolder(destinations.Uri, _NewFoldName);
                            foreach (TreeNode treeNode in _treeView.Nodes[0].Nodes)
                                MigrateCheckedNode(treeNode, subfolderInfo);
                        }
                        else
                        {
                            errorLogList.ShowDialog();
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message != StringTable.aso(40041588))
                            errorLogList.ShowDialog();
                        return;
                    }
                }
            }
        }

        // The empty catch drops any exception from Invoke, so the worker ends without raising one
        // here.
        try
        {
            this.Invoke(new MethodInvoker(PriorityBox1));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Run through Invoke from NetworkStatusChange, so the button text that btnMigrationID_Click
    /// reads as the pause state matches a resume caused by the network.
    /// </summary>
    private void U_BtnMigrationID()
    {
        btnMigrationID.Text = "Pause";
    }
    /// <summary>
    /// Counterpart for network loss: with the text at Resume, the next click resumes the worker.
    /// </summary>
    private void U_BtnMigrationSTOP()
    {
        btnMigrationID.Text = "Resume";
    }
    /// <summary>
    /// Completion step for the export path. The bar is filled however many items were counted, and
    /// DialogResult is set before Close so the caller of ShowDialog receives OK.
    /// </summary>
    private void UlblFileInformation()
    {
        lblFileInformation.Text = "Migration Completed.";
        prbPSTtoEWSMigration.Value = prbPSTtoEWSMigration.Maximum;

        this.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.Close();
    }
    private void MinPrgBarMigration()
    {
        prbPSTtoEWSMigration.Value = 1;
        lblFileInformation.Text = "Source Data Fetching...";
    }
    /// <summary>
    /// Completion step for a migration run that did not return early; the caller of ShowDialog
    /// receives OK.
    /// </summary>
    private void PriorityBox1()
    {
        DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
    }
    /// <summary>
    /// Reads selectedDisplayName, which the worker sets just before invoking this.
    /// </summary>
    private void L_MigrationFolderText()
    {
        lblFileInformation.Text = "Migrating of: " + selectedDisplayName + "...";
    }
    /// <summary>
    /// Must run after FindSelectedFolder, because it reads the folder that search found. With
    /// paging the maximum is 20, matching the loop's cap; otherwise it is the folder's
    /// ContentCount. A folder of 350 items gets a maximum of 350, or 20 with paging.
    /// </summary>
    private void MaxPrgBarMigration()
    {
        if (IsPaging)
            prbPSTtoEWSMigration.Maximum = 20;
        else
            prbPSTtoEWSMigration.Maximum = selectedFolderInfo.ContentCount;
        lblFileInformation.Text = "Total Number of items " + selectedDisplayName + "...";
    }
    /// <summary>
    /// The bound check keeps Value from exceeding Maximum, which ProgressBar rejects with an
    /// exception. If a folder yields more items than ContentCount, the bar simply stays full.
    /// </summary>
    private void PrgBarMigration()
    {
        if (prbPSTtoEWSMigration.Value < prbPSTtoEWSMigration.Maximum)
            prbPSTtoEWSMigration.Value += 1;
    }
    /// <summary>
    /// Run after each folder so the next folder's bar starts from zero.
    /// </summary>
    private void ZeroPrgBarMigration()
    {
        prbPSTtoEWSMigration.Value = 0;
    }

    /// <summary>
    /// The CDF and CDF1 to CDF5 sets repeat the same four callbacks; each migration method invokes
    /// its own set. Only MaxPrgBarMigrationCDF3 also zeroes the value when it sets the maximum.
    /// </summary>
    private void L_MigrationCDFText()
    {
        lblFileInformation.Text = "Migrating of: " + selectedDisplayName + "...";
    }


    private void MaxPrgBarMigrationCDF()
    {
        if (IsPaging)
            prbPSTtoEWSMigration.Maximum = 20;
        else
            prbPSTtoEWSMigration.Maximum = selectedFolderInfo.ContentCount;
        lblFileInformation.Text = "Total Number of items " + selectedDisplayName + "...";
    }

    private void PrgBarMigrationCDF()
    {
        if (prbPSTtoEWSMigration.Value < prbPSTtoEWSMigration.Maximum)
            prbPSTtoEWSMigration.Value += 1;
    }

    private void ZeroPrgBarMigrationCDF()
    {
        prbPSTtoEWSMigration.Value = 0;
    }
    private void L_MigrationCDFText1()
    {
        lblFileInformation.Text = "Migrating of: " + selectedDisplayName + "...";
    }


    private void MaxPrgBarMigrationCDF1()
    {
        if (IsPaging)
            prbPSTtoEWSMigration.Maximum = 20;
        else
            prbPSTtoEWSMigration.Maximum = selectedFolderInfo.ContentCount;
        lblFileInformation.Text = "Total Number of items " + selectedDisplayName + "...";
    }

    private void PrgBarMigrationCDF1()
    {
        if (prbPSTtoEWSMigration.Value < prbPSTtoEWSMigration.Maximum)
            prbPSTtoEWSMigration.Value += 1;
    }

    private void ZeroPrgBarMigrationCDF1()
    {
        prbPSTtoEWSMigration.Value = 0;
    }
    private void L_MigrationCDFText2()
    {
        lblFileInformation.Text = "Migrating of: " + selectedDisplayName + "...";
    }


    private void MaxPrgBarMigrationCDF2()
    {
        if (IsPaging)
            prbPSTtoEWSMigration.Maximum = 20;
        else
            prbPSTtoEWSMigration.Maximum = selectedFolderInfo.ContentCount;
        lblFileInformation.Text = "Total Number of items " + selectedDisplayName + "...";
    }

    private void PrgBarMigrationCDF2()
    {
        if (prbPSTtoEWSMigration.Value < prbPSTtoEWSMigration.Maximum)
            prbPSTtoEWSMigration.Value += 1;
    }

    private void ZeroPrgBarMigrationCDF2()
    {
        prbPSTtoEWSMigration.Value = 0;
    }
    private void L_MigrationCDFText3()
    {
        lblFileInformation.Text = "Migrating of: " + selectedDisplayName + "...";
    }

    /// <summary>
    /// Used by MigrateNodeToMailbox. Zeroing Value here starts each folder's bar at zero before the
    /// first step.
    /// </summary>
    private void MaxPrgBarMigrationCDF3()
    {
        if (IsPaging)
            prbPSTtoEWSMigration.Maximum = 20;
        else
            prbPSTtoEWSMigration.Maximum = selectedFolderInfo.ContentCount;
        prbPSTtoEWSMigration.Value = 0;
        lblFileInformation.Text = "Total Number of items " + selectedDisplayName + "...";
    }

    private void PrgBarMigrationCDF3()
    {
        if (prbPSTtoEWSMigration.Value < prbPSTtoEWSMigration.Maximum)
            prbPSTtoEWSMigration.Value += 1;
    }

    private void ZeroPrgBarMigrationCDF3()
    {
        prbPSTtoEWSMigration.Value = 0;
    }
    private void L_MigrationCDFText4()
    {
        lblFileInformation.Text = "Migrating of: " + selectedDisplayName + "...";
    }

    private void MaxPrgBarMigrationCDF4()
    {
        if (IsPaging)
            prbPSTtoEWSMigration.Maximum = 20;
        else
            prbPSTtoEWSMigration.Maximum = selectedFolderInfo.ContentCount;
        lblFileInformation.Text = "Total Number of items " + selectedDisplayName + "...";
    }

    private void PrgBarMigrationCDF4()
    {
        if (prbPSTtoEWSMigration.Value < prbPSTtoEWSMigration.Maximum)
            prbPSTtoEWSMigration.Value += 1;
    }

    private void ZeroPrgBarMigrationCDF4()
    {
        prbPSTtoEWSMigration.Value = 0;
    }
    private void L_MigrationCDFText5()
    {
        lblFileInformation.Text = "Migrating of: " + selectedDisplayName + "...";
    }

    private void MaxPrgBarMigrationCDF5()
    {
        if (IsPaging)
            prbPSTtoEWSMigration.Maximum = 20;
        else
            prbPSTtoEWSMigration.Maximum = selectedFolderInfo.ContentCount;
        lblFileInformation.Text = "Total Number of items " + selectedDisplayName + "...";
    }

    private void PrgBarMigrationCDF5()
    {
        if (prbPSTtoEWSMigration.Value < prbPSTtoEWSMigration.Maximum)
            prbPSTtoEWSMigration.Value += 1;
    }

    private void ZeroPrgBarMigrationCDF5()
    {
        prbPSTtoEWSMigration.Value = 0;
    }

    #region Export Items
    /// <summary>
    /// Handles a node and, recursively, its children, but only nodes whose Text contains
    /// StringTable.aso(40026158); a node without it is skipped together with its whole subtree.
    /// Every message of the matched PST folder is converted to a MailMessage with TNEF and appended
    /// to destinationFolder, so nested folders are flattened into that single folder.
    /// </summary>
    private void MigrateContactsNode(TreeNode treeNode, ExchangeFolderInfo destinationFolder)
    {
        if (treeNode.Text.Contains(StringTable.aso(40026158)))
        {
            try
            {
                int jobCounter = 0;
                selectedDisplayName = treeNode.Name;
                // Tag must be non-null. A null Tag throws here, and the outer catch skips the node
                // and its children.
                selectedEntryID = treeNode.Tag.ToString();
                this.Invoke(new MethodInvoker(L_MigrationFolderText));
                // The search uses the name and tag just set, and the maximum invoked next reads
                // the folder it finds.
                FindSelectedFolder(_pstFile.RootFolder);
                this.Invoke(new MethodInvoker(MaxPrgBarMigration));
                foreach (MapiMessage mapiMessage in selectedFolderInfo.EnumerateMapiMessages())
                {
                    // A new progress object per message carries that message, with the form, into
                    // the callback invoked next, so the callback does not depend on a field the
                    // worker will overwrite on the next iteration.
                    PstContentProgress progress = new PstContentProgress();
                    progress.form = this;
                    progress.message = mapiMessage;
                    this.Invoke(new MethodInvoker(progress.ShowContentStatus));
                    // The paging cap is checked after the status callback, and jobCounter also
                    // counts failed items. With paging on, items 0 to 19 are attempted and the
                    // 21st message stops the loop.
                    if (IsPaging && jobCounter >= 20)
                        break;
                    try
                    {
                        // Any failure to convert or append is dropped, and the bar does not
                        // advance for that item.
                        MailMessage mailMessage = progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });
                        clientEWS.AppendMessage(destinationFolder.Uri, mailMessage);
                        this.Invoke(new MethodInvoker(PrgBarMigration));
                    }
                    catch (Exception)
                    {
                    }
                    jobCounter++;
                }
                this.Invoke(new MethodInvoker(ZeroPrgBarMigration));
                if (treeNode.Nodes.Count > 0)
                {
                    foreach (TreeNode childNode in treeNode.Nodes)
                        MigrateContactsNode(childNode, destinationFolder);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Same flow as MigrateContactsNode, but it filters on StringTable.aso(40026175) and uses the
    /// CDF callbacks and ExchangeContentProgress.
    /// </summary>
    private void MigrateCalendarNode(TreeNode treeNode, ExchangeFolderInfo destinationFolder)
    {
        if (treeNode.Text.Contains(StringTable.aso(40026175)))
        {
            try
            {
                int jobCounter = 0;
                selectedDisplayName = treeNode.Name;
                selectedEntryID = treeNode.Tag.ToString();
                this.Invoke(new MethodInvoker(L_MigrationCDFText));
                FindSelectedFolder(_pstFile.RootFolder);
                this.Invoke(new MethodInvoker(MaxPrgBarMigrationCDF));
                foreach (MapiMessage mapiMessage in selectedFolderInfo.EnumerateMapiMessages())
                {
                    ExchangeContentProgress progress = new ExchangeContentProgress();
                    progress.form = this;
                    progress.message = mapiMessage;
                    this.Invoke(new MethodInvoker(progress.ShowContentStatus));
                    if (IsPaging && jobCounter >= 20)
                        break;
                    try
                    {
                        MailMessage mailMessage = progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });
                        clientEWS.AppendMessage(destinationFolder.Uri, mailMessage);
                        this.Invoke(new MethodInvoker(PrgBarMigrationCDF));
                    }
                    catch (Exception)
                    {
                    }
                    jobCounter++;
                }
                this.Invoke(new MethodInvoker(ZeroPrgBarMigrationCDF));
                if (treeNode.Nodes.Count > 0)
                {
                    foreach (TreeNode childNode in treeNode.Nodes)
                        MigrateCalendarNode(childNode, destinationFolder);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Rebuilds the checked part of the tree inside the new PST. A checked node gets a target
    /// folder chosen by name, has its source messages added subject to the date filter, and passes
    /// that folder to its children. An unchecked node passes parentFolder on, so a checked node
    /// below an unchecked one lands in the nearest checked ancestor's folder. An exception while
    /// handling a checked node skips the rest of that node and its subtree.
    /// </summary>
    private void CopyCheckedNodeToPst(PersonalStorage personalStorage, TreeNode treeNode, FolderInfo parentFolder)
    {
        if (treeNode.Checked)
        {
            FolderInfo pstFolder = new FolderInfo();
            try
            {
                int jobCounter = 0;
                selectedDisplayName = treeNode.Name;
                selectedEntryID = treeNode.Tag.ToString();
                this.Invoke(new MethodInvoker(L_MigrationCDFText1));
                // Six names get folders of their own. One is fetched as an existing subfolder of
                // the new PST's root. Five are made through the PersonalStorage with
                // CreatePredefinedFolder, as the standard Appointments, Contacts, Drafts, Tasks or
                // Notes folder, rather than under parentFolder. Any other name becomes a subfolder
                // of parentFolder.
                if (selectedDisplayName == StringTable.aso(40033956))
                    pstFolder = personalStorage.RootFolder.GetSubFolder(selectedDisplayName);
                else if (selectedDisplayName == StringTable.aso(40026175))
                    pstFolder = personalStorage.CreatePredefinedFolder(StringTable.aso(40026175), StandardIpmFolder.Appointments);
                else if (selectedDisplayName == StringTable.aso(40026158))
                    pstFolder = personalStorage.CreatePredefinedFolder(StringTable.aso(40026158), StandardIpmFolder.Contacts);
                else if (selectedDisplayName == StringTable.aso(40026444))
                    pstFolder = personalStorage.CreatePredefinedFolder(StringTable.aso(40026444), StandardIpmFolder.Drafts);
                else if (selectedDisplayName == StringTable.aso(40026177))
                    pstFolder = personalStorage.CreatePredefinedFolder(StringTable.aso(40026177), StandardIpmFolder.Tasks);
                else if (selectedDisplayName == StringTable.aso(40026197))
                    pstFolder = personalStorage.CreatePredefinedFolder(StringTable.aso(40026197), StandardIpmFolder.Notes);
                else
                {
                    try
                    {
                        // If AddSubFolder throws because the parent already holds a folder of
                        // that name, the items go into that folder.
                        pstFolder = parentFolder.AddSubFolder(selectedDisplayName);
                    }
                    catch (Exception)
                    {
                        pstFolder = parentFolder.GetSubFolder(selectedDisplayName);
                    }
                }

                // This finds the source folder whose messages are read below.
                FindSelectedFolder(_pstFile.RootFolder);
                this.Invoke(new MethodInvoker(MaxPrgBarMigrationCDF1));
                // Messages come from the source PST folder, and each is added to pstFolder in the
                // new store.
                foreach (MapiMessage mapiMessage in selectedFolderInfo.EnumerateMapiMessages())
                {
                    PstDeliveryProgress progress = new PstDeliveryProgress();
                    progress.form = this;
                    progress.message = mapiMessage;
                    this.Invoke(new MethodInvoker(progress.ShowDeliveryStatus));
                    if (IsPaging && jobCounter >= 20)
                        break;
                    try
                    {
                        // The test compares the date part of DeliveryTime and includes both ends.
                        // With a range of 1 to 31 March, a message delivered on 31 March at 23:59
                        // is added, and one delivered on 1 April is not.
                        if (_FilteredDates)
                        {
                            if (progress.message.DeliveryTime.Date >= FilteredDateStart.Date && progress.message.DeliveryTime.Date <= FilteredDateEnd.Date)
                                pstFolder.AddMessage(progress.message);
                        }
                        else
                            pstFolder.AddMessage(progress.message);

                        // The bar advances for every message that did not throw, including those
                        // the date filter left out, so it counts messages read rather than
                        // messages added.
                        this.Invoke(new MethodInvoker(PrgBarMigrationCDF1));
                    }
                    catch (Exception ex)
                    {
                        // A failed message is logged with the folder name, subject, its index in
                        // the folder and the exception message, and the loop moves on to the next
                        // message.
                        if (IsLog)
                        {
                            using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                            {
                                logWriter.WriteLine(DateTime.Now + StringTable.aso(40041633) + selectedDisplayName + StringTable.aso(40041677) + progress.message.Subject + StringTable.aso(40041687) +
                                    jobCounter + StringTable.aso(40041726) + ex.Message);
                            }
                        }
                    }
                    jobCounter++;
                }
                this.Invoke(new MethodInvoker(ZeroPrgBarMigrationCDF1));
                if (treeNode.Nodes.Count > 0)
                {
                    // Children receive pstFolder, so the PST keeps the tree's nesting below each
                    // checked node.
                    foreach (TreeNode childNode in treeNode.Nodes)
                        CopyCheckedNodeToPst(personalStorage, childNode, pstFolder);
                }
            }
            catch (Exception)
            {
            }
        }
        else if (treeNode.Nodes.Count > 0)
        {
            foreach (TreeNode childNode in treeNode.Nodes)
                CopyCheckedNodeToPst(personalStorage, childNode, parentFolder);
        }
    }

    /// <summary>
    /// Mailbox counterpart of CopyCheckedNodeToPst. Each checked node becomes a folder of the same
    /// name under parentFolder, reused if it exists, and receives its messages converted according
    /// to the folder class. Unchecked nodes pass parentFolder on to their children. Special names
    /// are not mapped to the mailbox's standard folders here.
    /// </summary>
    private void MigrateCheckedNode(TreeNode treeNode, ExchangeFolderInfo parentFolder)
    {
        if (treeNode.Checked)
        {
            ExchangeFolderInfo subfolderInfo = new ExchangeFolderInfo();
            try
            {
                int jobCounter = 0;
                selectedDisplayName = treeNode.Name;
                selectedEntryID = treeNode.Tag.ToString();
                this.Invoke(new MethodInvoker(L_MigrationCDFText2));
                MailMessage mailMessage;
                // FolderExists returns an existing folder through the out parameter, and
                // CreateFolder runs only when it returns false.
                if (!clientEWS.FolderExists(parentFolder.Uri, selectedDisplayName, out subfolderInfo))
                    subfolderInfo = clientEWS.CreateFolder(parentFolder.Uri, selectedDisplayName);
                FindSelectedFolder(_pstFile.RootFolder);
                this.Invoke(new MethodInvoker(MaxPrgBarMigrationCDF2));
                // Assigned before the loop because the catch below reads mailMessage.Subject, and
                // C# requires the variable to be definitely assigned there.
                mailMessage = new MailMessage();
                foreach (MapiMessage mapiMessage in selectedFolderInfo.EnumerateMapiMessages())
                {
                    MessageCopyProgress progress = new MessageCopyProgress();
                    progress.form = this;
                    progress.message = mapiMessage;
                    this.Invoke(new MethodInvoker(progress.ShowCopyStatus));
                    if (IsPaging && jobCounter >= 20)
                        break;
                    try
                    {
                        // mapiCalendar starts as an empty MapiCalendar and is filled from the
                        // message only in the branch for class StringTable.aso(40041737). The date
                        // test further down reads its EndDate for class StringTable.aso(40041839).
                        MapiCalendar mapiCalendar = new MapiCalendar();
                        // For four container classes the item goes through an intermediate format:
                        // it becomes its typed MAPI item, is saved to a MemoryStream (Msg for
                        // calendar and note items, Mht for contacts, the default for journal
                        // entries) and is loaded back as a MailMessage. Position is reset to 0
                        // before each Load because Save leaves the stream at its end.
                        if (selectedFolderInfo.ContainerClass == StringTable.aso(40041737))
                        {
                            mapiCalendar = (MapiCalendar)progress.message.ToMapiMessageItem();
                            MapiCalendar calendarItem = (MapiCalendar)progress.message.ToMapiMessageItem();
                            MemoryStream calendarStream = new MemoryStream();
                            calendarItem.Save(calendarStream, AppointmentSaveFormat.Msg);
                            calendarStream.Position = 0;
                            mailMessage = MailMessage.Load(calendarStream);
                        }
                        else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041751))
                        {
                            MapiContact mapiContact = (MapiContact)progress.message.ToMapiMessageItem();
                            MemoryStream contactStream = new MemoryStream();
                            mapiContact.Save(contactStream, ContactSaveFormat.Mht);
                            contactStream.Position = 0;
                            mailMessage = MailMessage.Load(contactStream);
                        }
                        else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041761))
                        {
                            MapiJournal mapiJournal = (MapiJournal)progress.message.ToMapiMessageItem();
                            MemoryStream journalStream = new MemoryStream();
                            mapiJournal.Save(journalStream);
                            journalStream.Position = 0;
                            mailMessage = MailMessage.Load(journalStream);
                        }
                        else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041779))
                        {
                            MapiNote mapiNote = (MapiNote)progress.message.ToMapiMessageItem();
                            MemoryStream noteStream = new MemoryStream();
                            mapiNote.Save(noteStream, NoteSaveFormat.Msg);
                            noteStream.Position = 0;
                            mailMessage = MailMessage.Load(noteStream);
                        }
                        else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041822))
                            mailMessage = progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });
                        else
                            mailMessage = progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });

                        // For class StringTable.aso(40041839), the filter uses the calendar end
                        // date and no read flag is copied. Every other class is filtered on
                        // mailMessage.Date and has its read state copied.
                        if (selectedFolderInfo.ContainerClass == StringTable.aso(40041839))
                        {
                            if (_FilteredDates)
                            {
                                if (mapiCalendar.EndDate.Date >= FilteredDateStart.Date && mapiCalendar.EndDate.Date <= FilteredDateEnd.Date)
                                    clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                            }
                            else
                                clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                        }
                        else
                        {
                            if (_FilteredDates)
                            {
                                if (mailMessage.Date.Date >= FilteredDateStart.Date && mailMessage.Date.Date <= FilteredDateEnd.Date)
                                {
                                    string uniqueId = clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                                    // The read state comes from the MSGFLAG_READ bit of the source
                                    // message and is applied through the unique id that
                                    // AppendMessage returns. Unread items get no SetReadFlag call.
                                    if ((progress.message.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                                        clientEWS.SetReadFlag(uniqueId, true);
                                }
                            }
                            else
                            {
                                string uniqueId = clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                                if ((progress.message.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                                    clientEWS.SetReadFlag(uniqueId, true);
                            }
                        }

                        this.Invoke(new MethodInvoker(PrgBarMigrationCDF2));
                    }
                    catch (Exception ex)
                    {
                        if (IsLog)
                        {
                            using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                            {
                                logWriter.WriteLine(DateTime.Now + StringTable.aso(40041633) + selectedDisplayName + StringTable.aso(40041677) + mailMessage.Subject + StringTable.aso(40041687) +
                                    jobCounter + StringTable.aso(40041726) + ex.Message);
                            }
                        }
                    }
                    jobCounter++;
                }
                this.Invoke(new MethodInvoker(ZeroPrgBarMigrationCDF2));
                // Children are migrated under the folder just created or found, which mirrors the
                // tree's nesting in the mailbox.
                if (treeNode.Nodes.Count > 0)
                {
                    foreach (TreeNode childNode in treeNode.Nodes)
                        MigrateCheckedNode(childNode, subfolderInfo);
                }
            }
            catch (Exception)
            {
            }
        }
        else
        {
            if (treeNode.Nodes.Count > 0)
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                    MigrateCheckedNode(childNode, parentFolder);
            }
        }
    }

    /// <summary>
    /// Migrates one top-level node into the mailbox without testing Checked. Contact-class folders,
    /// calendar-class folders and names containing StringTable.aso(40026349) are handed to
    /// MigrateContacts, MigrateCalendar or MigrateCalendarSubFolder, and the method returns without
    /// visiting the children. Other folders get a target, their messages are appended with the date
    /// filter and read state, and their children then go through MigrateCheckedNode, so below the
    /// top level only checked nodes are migrated.
    /// </summary>
    private void MigrateNodeToMailbox(TreeNode treeNode, ExchangeFolderInfo parentFolder)
    {
        ExchangeFolderInfo subfolderInfo = new ExchangeFolderInfo();
        try
        {
            int jobCounter = 0;
            selectedDisplayName = treeNode.Name;
            selectedEntryID = treeNode.Tag.ToString();
            this.Invoke(new MethodInvoker(L_MigrationCDFText3));
            MailMessage mailMessage;
            try
            {
                FindSelectedFolder(_pstFile.RootFolder);
                if (selectedFolderInfo.ContainerClass == StringTable.aso(40041751))
                {
                    MigrateContacts(clientEWS, selectedFolderInfo);
                    return;
                }
                if (selectedFolderInfo.ContainerClass == StringTable.aso(40041737))
                {
                    MigrateCalendar(clientEWS, selectedFolderInfo);
                    return;
                }
                if (selectedDisplayName.Contains(StringTable.aso(40026349)))
                {
                    MigrateCalendarSubFolder(clientEWS, selectedFolderInfo);
                    return;
                }

                // The StringTable.aso(40033919) name maps to the mailbox Inbox only when the
                // parent is the mailbox root; deeper down, a folder of that name is found or
                // created under the parent. Further names and container classes map to the
                // standard folder URIs, tested in order with the first match winning. A folder
                // that matches none is found or created by name.
                if (selectedDisplayName == StringTable.aso(40033919))
                {
                    if (parentFolder.Uri == clientEWS.MailboxInfo.RootUri)
                        subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.InboxUri);
                    else if (!clientEWS.FolderExists(parentFolder.Uri, selectedDisplayName, out subfolderInfo))
                        subfolderInfo = clientEWS.CreateFolder(parentFolder.Uri, selectedDisplayName);
                }
                else if (selectedDisplayName == StringTable.aso(40033926))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.DraftsUri);
                else if (selectedDisplayName == StringTable.aso(40033907))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.OutboxUri);
                else if (selectedDisplayName == StringTable.aso(40033941))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.SentItemsUri);
                else if (selectedDisplayName == StringTable.aso(40033968))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.JunkeMailsUri);
                else if (selectedDisplayName == StringTable.aso(40041844))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.DeletedItemsUri);
                else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041779))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.NotesUri);
                else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041822))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.TasksUri);
                else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041761))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.JournalUri);
                else if (parentFolder.Uri == null)
                {
                    // A parent without a Uri sends the folder to the mailbox root. The plain
                    // FolderExists call decides, and the out overload then fetches the existing
                    // folder.
                    if (clientEWS.FolderExists(clientEWS.MailboxInfo.RootUri, selectedDisplayName))
                        clientEWS.FolderExists(clientEWS.MailboxInfo.RootUri, selectedDisplayName, out subfolderInfo);
                    else
                        subfolderInfo = clientEWS.CreateFolder(clientEWS.MailboxInfo.RootUri, selectedDisplayName);
                }
                else
                {
                    if (clientEWS.FolderExists(parentFolder.Uri, selectedDisplayName))
                        clientEWS.FolderExists(parentFolder.Uri, selectedDisplayName, out subfolderInfo);
                    else
                        subfolderInfo = clientEWS.CreateFolder(parentFolder.Uri, selectedDisplayName);
                }
            }
            catch (Exception)
            {
            }

            // If resolving the target threw, the empty catch above lets the method continue here
            // with subfolderInfo as it stood.
            this.Invoke(new MethodInvoker(MaxPrgBarMigrationCDF3));
            mailMessage = new MailMessage();
            foreach (MapiMessage mapiMessage in selectedFolderInfo.EnumerateMapiMessages())
            {
                MessageSendProgress progress = new MessageSendProgress();
                progress.form = this;
                progress.message = mapiMessage;
                this.Invoke(new MethodInvoker(progress.ShowSendStatus));
                if (IsPaging && jobCounter >= 20)
                    break;
                try
                {
                    mailMessage = progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });
                    if (_FilteredDates)
                    {
                        // Same inclusive day comparison as the other date filters, applied here to
                        // the converted message's Date.
                        if (mailMessage.Date.Date >= FilteredDateStart.Date && mailMessage.Date.Date <= FilteredDateEnd.Date)
                        {
                            string uniqueId = clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                            if ((progress.message.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                                clientEWS.SetReadFlag(uniqueId, true);
                        }
                    }
                    else
                    {
                        string uniqueId = clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                        if ((progress.message.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                            clientEWS.SetReadFlag(uniqueId, true);
                    }

                    this.Invoke(new MethodInvoker(PrgBarMigrationCDF3));
                }
                catch (Exception ex)
                {
                    if (IsLog)
                    {
                        using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                        {
                            logWriter.WriteLine(DateTime.Now + StringTable.aso(40041633) + selectedDisplayName + StringTable.aso(40041677) + mailMessage.Subject + StringTable.aso(40041687) +
                                jobCounter + StringTable.aso(40041726) + ex.Message);
                        }
                    }
                }
                jobCounter++;
            }
            this.Invoke(new MethodInvoker(ZeroPrgBarMigrationCDF3));
            if (treeNode.Nodes.Count > 0)
            {
                // Children go to MigrateCheckedNode, which creates same-named folders and does not
                // map standard names.
                foreach (TreeNode childNode in treeNode.Nodes)
                    MigrateCheckedNode(childNode, subfolderInfo);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same per-node flow as MigrateCheckedNode, using the CDF4 callbacks and ContactCopyProgress
    /// for status; RunExportMigration uses it to build the checked tree under the destination
    /// folder. selectedDisplayName is set before the Checked test, so an unchecked node updates it
    /// too.
    /// </summary>
    private void MigrateCheckedNodeToFolder(TreeNode treeNode, ExchangeFolderInfo parentFolder)
    {
        ExchangeFolderInfo subfolderInfo = new ExchangeFolderInfo();
        selectedDisplayName = treeNode.Name;
        if (treeNode.Checked)
        {
            try
            {
                int jobCounter = 0;
                selectedEntryID = treeNode.Tag.ToString();
                this.Invoke(new MethodInvoker(L_MigrationCDFText4));
                MailMessage mailMessage;
                // The checked node's folder is reused if it already exists under parentFolder,
                // otherwise created, before its source folder is looked up.
                if (!clientEWS.FolderExists(parentFolder.Uri, selectedDisplayName, out subfolderInfo))
                    subfolderInfo = clientEWS.CreateFolder(parentFolder.Uri, selectedDisplayName);
                FindSelectedFolder(_pstFile.RootFolder);
                this.Invoke(new MethodInvoker(MaxPrgBarMigrationCDF4));
                mailMessage = new MailMessage();
                foreach (MapiMessage mapiMessage in selectedFolderInfo.EnumerateMapiMessages())
                {
                    ContactCopyProgress progress = new ContactCopyProgress();
                    progress.form = this;
                    progress.message = mapiMessage;
                    this.Invoke(new MethodInvoker(progress.ShowContactStatus));
                    if (IsPaging && jobCounter >= 20)
                        break;
                    try
                    {
                        MapiCalendar mapiCalendar = new MapiCalendar();
                        if (selectedFolderInfo.ContainerClass == StringTable.aso(40041737))
                        {
                            mapiCalendar = (MapiCalendar)progress.message.ToMapiMessageItem();
                            MapiCalendar calendarItem = (MapiCalendar)progress.message.ToMapiMessageItem();
                            MemoryStream calendarStream = new MemoryStream();
                            calendarItem.Save(calendarStream, AppointmentSaveFormat.Msg);
                            calendarStream.Position = 0;
                            mailMessage = MailMessage.Load(calendarStream);
                        }
                        else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041751))
                        {
                            MapiContact mapiContact = (MapiContact)progress.message.ToMapiMessageItem();
                            MemoryStream contactStream = new MemoryStream();
                            mapiContact.Save(contactStream, ContactSaveFormat.Mht);
                            contactStream.Position = 0;
                            mailMessage = MailMessage.Load(contactStream);
                        }
                        else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041761))
                        {
                            MapiJournal mapiJournal = (MapiJournal)progress.message.ToMapiMessageItem();
                            MemoryStream journalStream = new MemoryStream();
                            mapiJournal.Save(journalStream);
                            journalStream.Position = 0;
                            mailMessage = MailMessage.Load(journalStream);
                        }
                        else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041779))
                        {
                            MapiNote mapiNote = (MapiNote)progress.message.ToMapiMessageItem();
                            MemoryStream noteStream = new MemoryStream();
                            mapiNote.Save(noteStream, NoteSaveFormat.Msg);
                            noteStream.Position = 0;
                            mailMessage = MailMessage.Load(noteStream);
                        }
                        else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041822))
                            mailMessage = progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });
                        else
                            mailMessage = progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });

                        if (selectedFolderInfo.ContainerClass == StringTable.aso(40041839))
                        {
                            if (_FilteredDates)
                            {
                                if (mapiCalendar.EndDate.Date >= FilteredDateStart.Date && mapiCalendar.EndDate.Date <= FilteredDateEnd.Date)
                                    clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                            }
                            else
                                clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                        }
                        else
                        {
                            if (_FilteredDates)
                            {
                                if (mailMessage.Date.Date >= FilteredDateStart.Date && mailMessage.Date.Date <= FilteredDateEnd.Date)
                                {
                                    string uniqueId = clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                                    if ((progress.message.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                                        clientEWS.SetReadFlag(uniqueId, true);
                                }
                            }
                            else
                            {
                                string uniqueId = clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                                if ((progress.message.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                                    clientEWS.SetReadFlag(uniqueId, true);
                            }
                        }

                        this.Invoke(new MethodInvoker(PrgBarMigrationCDF4));
                    }
                    catch (Exception ex)
                    {
                        if (IsLog)
                        {
                            using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                            {
                                logWriter.WriteLine(DateTime.Now + StringTable.aso(40041633) + selectedDisplayName + StringTable.aso(40041677) + mailMessage.Subject + StringTable.aso(40041687) +
                                    jobCounter + StringTable.aso(40041726) + ex.Message);
                            }
                        }
                    }
                    jobCounter++;
                }
                this.Invoke(new MethodInvoker(ZeroPrgBarMigrationCDF4));
                if (treeNode.Nodes.Count > 0)
                {
                    // Children are placed under this node's folder, and unchecked nodes below pass
                    // that folder on unchanged.
                    foreach (TreeNode childNode in treeNode.Nodes)
                        MigrateCheckedNodeToFolder(childNode, subfolderInfo);
                }
            }
            catch (Exception)
            {
            }
        }
        else
        {
            if (treeNode.Nodes.Count > 0)
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                    MigrateCheckedNodeToFolder(childNode, parentFolder);
            }
        }
    }

    /// <summary>
    /// Used by the export path when IsSubSearch is set and no new folder name is given. It maps
    /// checked nodes onto standard mailbox folders like MigrateNodeToMailbox, but it tests Checked,
    /// matches the name mapped to JunkeMailsUri with Contains, maps StringTable.aso(40033956)
    /// rather than StringTable.aso(40041844) to DeletedItemsUri, and recurses into itself.
    /// </summary>
    private void MigrateCheckedNodeToMailbox(TreeNode treeNode, ExchangeFolderInfo parentFolder)
    {
        ExchangeFolderInfo subfolderInfo = new ExchangeFolderInfo();
        if (treeNode.Checked)
        {
            try
            {
                int jobCounter = 0;
                selectedDisplayName = treeNode.Name;
                selectedEntryID = treeNode.Tag.ToString();
                this.Invoke(new MethodInvoker(L_MigrationCDFText5));
                FindSelectedFolder(_pstFile.RootFolder);
                MailMessage mailMessage;
                // Contact and calendar folders return straight away, which also skips the child
                // loop at the end; MigrateContacts and MigrateCalendar walk the PST subfolders
                // themselves.
                if (selectedFolderInfo.ContainerClass == StringTable.aso(40041751))
                {
                    MigrateContacts(clientEWS, selectedFolderInfo);
                    return;
                }
                if (selectedFolderInfo.ContainerClass == StringTable.aso(40041737))
                {
                    MigrateCalendar(clientEWS, selectedFolderInfo);
                    return;
                }

                if (selectedDisplayName == StringTable.aso(40033919))
                {
                    if (parentFolder.Uri == clientEWS.MailboxInfo.RootUri)
                        subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.InboxUri);
                    else if (!clientEWS.FolderExists(parentFolder.Uri, selectedDisplayName, out subfolderInfo))
                        subfolderInfo = clientEWS.CreateFolder(parentFolder.Uri, selectedDisplayName);
                }
                else if (selectedDisplayName == StringTable.aso(40033926))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.DraftsUri);
                else if (selectedDisplayName == StringTable.aso(40033907))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.OutboxUri);
                else if (selectedDisplayName == StringTable.aso(40033941))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.SentItemsUri);
                else if (selectedDisplayName.Contains(StringTable.aso(40033968)))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.JunkeMailsUri);
                else if (selectedDisplayName == StringTable.aso(40033956))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.DeletedItemsUri);
                else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041779))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.NotesUri);
                else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041822))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.TasksUri);
                else if (selectedFolderInfo.ContainerClass == StringTable.aso(40041761))
                    subfolderInfo = clientEWS.GetFolderInfo(clientEWS.MailboxInfo.JournalUri);
                else if (parentFolder.Uri == null)
                {
                    if (clientEWS.FolderExists(clientEWS.MailboxInfo.RootUri, selectedDisplayName))
                        clientEWS.FolderExists(clientEWS.MailboxInfo.RootUri, selectedDisplayName, out subfolderInfo);
                    else
                        subfolderInfo = clientEWS.CreateFolder(clientEWS.MailboxInfo.RootUri, selectedDisplayName);
                }
                else
                {
                    if (clientEWS.FolderExists(parentFolder.Uri, selectedDisplayName))
                        clientEWS.FolderExists(parentFolder.Uri, selectedDisplayName, out subfolderInfo);
                    else
                        subfolderInfo = clientEWS.CreateFolder(parentFolder.Uri, selectedDisplayName);
                }

                this.Invoke(new MethodInvoker(MaxPrgBarMigrationCDF5));
                mailMessage = new MailMessage();
                foreach (MapiMessage mapiMessage in selectedFolderInfo.EnumerateMapiMessages())
                {
                    MailCopyProgress progress = new MailCopyProgress();
                    progress.form = this;
                    progress.message = mapiMessage;
                    this.Invoke(new MethodInvoker(progress.ShowMailStatus));
                    // As elsewhere, failed items count toward the cap of 20, and the bar advances
                    // only after a successful append or a filtered-out item.
                    if (IsPaging && jobCounter >= 20)
                        break;
                    try
                    {
                        mailMessage = progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });
                        if (_FilteredDates)
                        {
                            if (mailMessage.Date.Date >= FilteredDateStart.Date && mailMessage.Date.Date <= FilteredDateEnd.Date)
                            {
                                string uniqueId = clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                                if ((progress.message.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                                    clientEWS.SetReadFlag(uniqueId, true);
                            }
                        }
                        else
                        {
                            string uniqueId = clientEWS.AppendMessage(subfolderInfo.Uri, mailMessage);
                            if ((progress.message.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                                clientEWS.SetReadFlag(uniqueId, true);
                        }

                        this.Invoke(new MethodInvoker(PrgBarMigrationCDF5));
                    }
                    catch (Exception ex)
                    {
                        if (IsLog)
                        {
                            using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                            {
                                logWriter.WriteLine(DateTime.Now + StringTable.aso(40041633) + selectedDisplayName + StringTable.aso(40041677) + mailMessage.Subject + StringTable.aso(40041687) +
                                    jobCounter + StringTable.aso(40041726) + ex.Message);
                            }
                        }
                    }
                    jobCounter++;
                }
                this.Invoke(new MethodInvoker(ZeroPrgBarMigrationCDF5));
            }
            catch (Exception)
            {
            }
        }

        // Runs for both checked and unchecked nodes. An unchecked node passes its own
        // subfolderInfo, still the ExchangeFolderInfo constructed at the top, so when that object
        // has no Uri a checked child resolves its folder through the branch for a parent without
        // one.
        if (treeNode.Nodes.Count > 0)
        {
            foreach (TreeNode childNode in treeNode.Nodes)
                MigrateCheckedNodeToMailbox(childNode, subfolderInfo);
        }
    }

    /// <summary>
    /// Appends every message of a PST folder, and recursively of its subfolders, to the mailbox
    /// Contacts folder, so the PST nesting is flattened there. Each call builds its own
    /// PstFolderContactExport to carry its folder into the progress callbacks, so each level
    /// resizes and resets the bar for its own folder.
    /// </summary>
    private void MigrateContacts(IEWSClient ewsClient, FolderInfo folderInfo)
    {
        PstFolderContactExport folderExport = new PstFolderContactExport();
        folderExport.form = this;
        folderExport.folder = folderInfo;
        try
        {
            int jobCounter = 0;
            this.Invoke(new MethodInvoker(folderExport.InitFolderProgress));
            MapiContact mapiContact = new MapiContact();
            foreach (MapiMessage mapiMessage in folderExport.folder.EnumerateMapiMessages())
            {
                ContactItemProgress progress = new ContactItemProgress();
                progress.folderExport = folderExport;
                progress.message = mapiMessage;
                this.Invoke(new MethodInvoker(progress.ShowContactItemStatus));
                if (IsPaging && jobCounter >= 20)
                    break;
                try
                {
                    // Contacts go to ewsClient.MailboxInfo.ContactsUri whichever PST folder they
                    // came from, and the bar steps only after a successful append.
                    ewsClient.AppendMessage(ewsClient.MailboxInfo.ContactsUri, progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true }));
                    // The step delegate is created on the first successful item and cached in
                    // stepInvoker, so later items of the same folder reuse it. A subfolder's
                    // recursive call has its own export object and so its own cached delegate.
                    this.Invoke(progress.folderExport.stepInvoker ?? (progress.folderExport.stepInvoker = new MethodInvoker(progress.folderExport.StepFolderProgress)));
                }
                catch (Exception ex)
                {
                    if (IsLog)
                    {
                        using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                        {
                            logWriter.WriteLine(DateTime.Now + StringTable.aso(40041907) + mapiContact.NameInfo.DisplayName +
                                StringTable.aso(40041687) + jobCounter + StringTable.aso(40041726) + ex.Message);
                        }
                    }
                }
                jobCounter++;
            }
            this.Invoke(new MethodInvoker(folderExport.ResetFolderProgress));
            // Each subfolder is handled by its own recursive call after this folder's bar has been
            // reset.
            if (folderExport.folder.HasSubFolders)
            {
                foreach (FolderInfo subFolder in folderExport.folder.EnumerateFolders())
                    MigrateContacts(ewsClient, subFolder);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Appends a calendar folder's messages to the mailbox Calendar folder and recurses through its
    /// subfolders. A folder whose display name contains StringTable.aso(40026349) goes to
    /// MigrateCalendarSubFolder instead, and its subfolders are not visited from here.
    /// </summary>
    private void MigrateCalendar(IEWSClient ewsClient, FolderInfo folderInfo)
    {
        ExchangeMailboxExport mailboxExport = new ExchangeMailboxExport();
        mailboxExport.form = this;
        mailboxExport.folder = folderInfo;
        if (mailboxExport.folder.DisplayName.Contains(StringTable.aso(40026349)))
        {
            MigrateCalendarSubFolder(ewsClient, mailboxExport.folder);
        }
        else
        {
            try
            {
                int jobCounter = 0;
                this.Invoke(new MethodInvoker(mailboxExport.InitMailProgress));
                // Assigned before the loop because the catch logs mailMessage.Subject.
                MailMessage mailMessage = new MailMessage();
                foreach (MapiMessage mapiMessage in mailboxExport.folder.EnumerateMapiMessages())
                {
                    CalendarItemProgress progress = new CalendarItemProgress();
                    progress.mailboxExport = mailboxExport;
                    progress.message = mapiMessage;
                    this.Invoke(new MethodInvoker(progress.ShowMailItemStatus));
                    if (IsPaging && jobCounter >= 20)
                        break;
                    try
                    {
                        mailMessage = progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });
                        // Every item goes to ewsClient.MailboxInfo.CalendarUri, whatever level of
                        // the PST tree it came from.
                        ewsClient.AppendMessage(ewsClient.MailboxInfo.CalendarUri, mailMessage);
                        this.Invoke(progress.mailboxExport.stepInvoker ?? (progress.mailboxExport.stepInvoker = new MethodInvoker(progress.mailboxExport.StepMailProgress)));
                    }
                    catch (Exception ex)
                    {
                        if (IsLog)
                        {
                            using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                            {
                                logWriter.WriteLine(DateTime.Now + StringTable.aso(40041959) + mailMessage.Subject +
                                    StringTable.aso(40041687) + jobCounter + StringTable.aso(40041726) + ex.Message);
                            }
                        }
                    }
                    jobCounter++;
                }
                this.Invoke(new MethodInvoker(mailboxExport.ResetMailProgress));
                if (mailboxExport.folder.HasSubFolders)
                {
                    foreach (FolderInfo subFolder in mailboxExport.folder.EnumerateFolders())
                        MigrateCalendar(ewsClient, subFolder);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Appends a folder's messages to the subfolder of the mailbox Calendar whose display name
    /// equals StringTable.aso(40026349). This method does not recurse into the PST folder's
    /// subfolders.
    /// </summary>
    private void MigrateCalendarSubFolder(IEWSClient ewsClient, FolderInfo folderInfo)
    {
        CalendarFolderExport folderExport = new CalendarFolderExport();
        folderExport.form = this;
        folderExport.folder = folderInfo;
        try
        {
            int jobCounter = 0;
            this.Invoke(new MethodInvoker(folderExport.InitCalendarProgress));
            foreach (MapiMessage mapiMessage in folderExport.folder.EnumerateMapiMessages())
            {
                CalendarItemCopyProgress progress = new CalendarItemCopyProgress();
                progress.folderExport = folderExport;
                progress.message = mapiMessage;
                this.Invoke(new MethodInvoker(progress.ShowCalendarItemStatus));
                if (IsPaging && jobCounter >= 20)
                    break;
                try
                {
                    ExchangeFolderInfo calendarFolder = new ExchangeFolderInfo();
                    // The calendar subfolders are listed again for every message, and the last one
                    // whose display name matches wins. With no match, calendarFolder stays the
                    // ExchangeFolderInfo constructed just above.
                    ExchangeFolderInfoCollection calendarSubFolders = ewsClient.ListSubFolders(ewsClient.MailboxInfo.CalendarUri);
                    MailMessage mailMessage;
                    foreach (ExchangeFolderInfo subfolder in calendarSubFolders)
                    {
                        if (subfolder.DisplayName == StringTable.aso(40026349))
                            calendarFolder = subfolder;
                    }
                    mailMessage = progress.message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });
                    ewsClient.AppendMessage(calendarFolder.Uri, mailMessage);
                    this.Invoke(progress.folderExport.stepInvoker ?? (progress.folderExport.stepInvoker = new MethodInvoker(progress.folderExport.StepCalendarItemProgress)));
                }
                catch (Exception ex)
                {
                    if (IsLog)
                    {
                        using (StreamWriter logWriter = new StreamWriter(GetLogPath(), true))
                        {
                            // Unlike the other loggers, this reads the subject from the source
                            // message, since no MailMessage exists outside the try.
                            logWriter.WriteLine(DateTime.Now + StringTable.aso(40041959) + progress.message.Subject +
                                StringTable.aso(40041687) + jobCounter + StringTable.aso(40041726) + ex.Message);
                        }
                    }
                }
                jobCounter++;
            }
            this.Invoke(new MethodInvoker(folderExport.ResetCalendarProgress));
        }
        catch (Exception)
        {
        }
    }
    #endregion
    #endregion

    private sealed partial class PstContentProgress
    {
        /// <summary>
        /// Carries one message, and the form, into the status callback that MigrateContactsNode
        /// invokes for each message.
        /// </summary>
        public MapiMessage message;
        public ExportProgressForm form;
    }

    private sealed partial class ExchangeContentProgress
    {
        /// <summary>
        /// Per-message state for the status callback in MigrateCalendarNode.
        /// </summary>
        public MapiMessage message;
        public ExportProgressForm form;
    }

    private sealed partial class PstDeliveryProgress
    {
        /// <summary>
        /// Per-message state for the delivery status callback in CopyCheckedNodeToPst.
        /// </summary>
        public MapiMessage message;
        public ExportProgressForm form;
    }

    private sealed partial class MessageCopyProgress
    {
        /// <summary>
        /// Per-message state for the copy status callback in MigrateCheckedNode.
        /// </summary>
        public MapiMessage message;
        public ExportProgressForm form;
    }

    private sealed partial class MessageSendProgress
    {
        /// <summary>
        /// Per-message state for the send status callback in MigrateNodeToMailbox.
        /// </summary>
        public MapiMessage message;
        public ExportProgressForm form;
    }

    /// <summary>
    /// Per-message state for the status callback in MigrateCheckedNodeToFolder. It reads the folder
    /// name from the form's selectedDisplayName, which stays unchanged while the worker waits in
    /// Invoke.
    /// </summary>
    private sealed class ContactCopyProgress
    {
        public MapiMessage message;
        public ExportProgressForm form;

        internal void ShowContactStatus()
        {
            // The status text joins two StringTable strings with the folder name and the message
            // subject, then ends with an ellipsis.
            form.lblFileInformation.Text = StringTable.aso(40040950) + form.selectedDisplayName + StringTable.aso(40040989) + message.Subject + "...";
        }
    }

    /// <summary>
    /// Same status line as ContactCopyProgress, used by MigrateCheckedNodeToMailbox.
    /// </summary>
    private sealed class MailCopyProgress
    {
        public MapiMessage message;
        public ExportProgressForm form;

        internal void ShowMailStatus()
        {
            form.lblFileInformation.Text = StringTable.aso(40040950) + form.selectedDisplayName + StringTable.aso(40040989) + message.Subject + "...";
        }
    }

    /// <summary>
    /// Per-folder state for MigrateContacts: the form whose controls it updates, the PST folder
    /// being copied, and the cached step delegate. It reads the folder from its own field rather
    /// than from selectedFolderInfo, so nested recursive calls size the bar from their own folders.
    /// </summary>
    private sealed class PstFolderContactExport
    {
        public ExportProgressForm form;
        public FolderInfo folder;
        public MethodInvoker stepInvoker;

        /// <summary>
        /// Same sizing rule as MaxPrgBarMigration, applied to this export's folder: 20 with paging,
        /// otherwise the folder's ContentCount.
        /// </summary>
        internal void InitFolderProgress()
        {
            if (form.IsPaging)
                form.prbPSTtoEWSMigration.Maximum = 20;
            else
                form.prbPSTtoEWSMigration.Maximum = folder.ContentCount;
            form.lblFileInformation.Text = "Total Number of items " + folder.DisplayName + "...";
        }

        /// <summary>
        /// Bounded like PrgBarMigration, so Value never exceeds Maximum.
        /// </summary>
        internal void StepFolderProgress()
        {
            if (form.prbPSTtoEWSMigration.Value < form.prbPSTtoEWSMigration.Maximum)
                form.prbPSTtoEWSMigration.Value += 1;
        }

        internal void ResetFolderProgress()
        {
            form.prbPSTtoEWSMigration.Value = 0;
        }
    }

    /// <summary>
    /// Per-folder state for MigrateCalendar, with the same bar sizing, stepping and reset as
    /// PstFolderContactExport.
    /// </summary>
    private sealed class ExchangeMailboxExport
    {
        public ExportProgressForm form;
        public FolderInfo folder;
        public MethodInvoker stepInvoker;

        internal void InitMailProgress()
        {
            if (form.IsPaging)
                form.prbPSTtoEWSMigration.Maximum = 20;
            else
                form.prbPSTtoEWSMigration.Maximum = folder.ContentCount;
            form.lblFileInformation.Text = "Total Number of items " + folder.DisplayName + "...";
        }

        internal void StepMailProgress()
        {
            if (form.prbPSTtoEWSMigration.Value < form.prbPSTtoEWSMigration.Maximum)
                form.prbPSTtoEWSMigration.Value += 1;
        }

        internal void ResetMailProgress()
        {
            form.prbPSTtoEWSMigration.Value = 0;
        }
    }

    /// <summary>
    /// Per-message state for MigrateContacts; it reaches the form and the folder name through its
    /// folderExport.
    /// </summary>
    private sealed class ContactItemProgress
    {
        public MapiMessage message;
        public PstFolderContactExport folderExport;

        internal void ShowContactItemStatus()
        {
            folderExport.form.lblFileInformation.Text = StringTable.aso(40040950) + folderExport.folder.DisplayName + StringTable.aso(40040989) + message.Subject + "...";
        }
    }

    /// <summary>
    /// Per-message state for MigrateCalendar, reaching the form and folder through mailboxExport.
    /// </summary>
    private sealed class CalendarItemProgress
    {
        public MapiMessage message;
        public ExchangeMailboxExport mailboxExport;

        internal void ShowMailItemStatus()
        {
            mailboxExport.form.lblFileInformation.Text = StringTable.aso(40040950) + mailboxExport.folder.DisplayName + StringTable.aso(40040989) + message.Subject + "...";
        }
    }

    /// <summary>
    /// Per-folder state for MigrateCalendarSubFolder, with the same bar rules as the other export
    /// helpers.
    /// </summary>
    private sealed class CalendarFolderExport
    {
        public ExportProgressForm form;
        public FolderInfo folder;
        public MethodInvoker stepInvoker;

        internal void InitCalendarProgress()
        {
            if (form.IsPaging)
                form.prbPSTtoEWSMigration.Maximum = 20;
            else
                form.prbPSTtoEWSMigration.Maximum = folder.ContentCount;
            form.lblFileInformation.Text = "Total Number of items " + folder.DisplayName + "...";
        }

        internal void StepCalendarItemProgress()
        {
            if (form.prbPSTtoEWSMigration.Value < form.prbPSTtoEWSMigration.Maximum)
                form.prbPSTtoEWSMigration.Value += 1;
        }

        internal void ResetCalendarProgress()
        {
            form.prbPSTtoEWSMigration.Value = 0;
        }
    }

    /// <summary>
    /// Per-message state for MigrateCalendarSubFolder; its status line names the PST folder, not
    /// the mailbox folder the item goes to.
    /// </summary>
    private sealed class CalendarItemCopyProgress
    {
        public MapiMessage message;
        public CalendarFolderExport folderExport;

        internal void ShowCalendarItemStatus()
        {
            folderExport.form.lblFileInformation.Text = StringTable.aso(40040950) + folderExport.folder.DisplayName + StringTable.aso(40040989) + message.Subject + "...";
        }
    }
}
