/*
 * Runs a mailbox migration on a worker thread: for each pair of PST file path and destination
 * address, it opens the PST with Aspose.Email and uploads its folders and items to Exchange
 * through the EWS client, showing progress in the label and bar. The worker touches controls only
 * through Invoke. The constructor's flags pick one of several export paths: contacts and
 * appointments only, replication into the mailbox's standard folders, or copying the whole folder
 * tree under a named or date-stamped folder. Load creates and starts the thread, and the Stop,
 * Pause/Resume and network handlers then suspend, resume or abort that same thread. Item failures
 * are appended to an optional log file, and ProcessedCount and DialogResult report how many
 * mailboxes were counted as migrated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Storage.Pst;
using System.Threading;
using Aspose.Email.Clients.Exchange;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using Aspose.Email;
using Aspose.Email.Mapi;

public sealed partial class MailboxMigrationForm : Form
{
    /// <summary>
    /// Starts at zero in the constructor. After each mailbox pair that reaches the end of the loop
    /// body, the worker sets it to the running total of mailboxes counted as migrated.
    /// </summary>
    public int ProcessedCount { get; set; }
    /// <summary>
    /// Every folder lookup, folder creation and upload goes through this client. If it is null,
    /// StartMigration shows a message for each pair and uploads nothing.
    /// </summary>
    public IEWSClient EwsClient { get; set; }
    /// <summary>
    /// Arrives as a folder path. When logging is on, the constructor replaces it with the path of a
    /// text file, and every later log write opens that file in append mode.
    /// </summary>
    public string LogFilePath { get; set; }

    private TreeksLicensingLibrary2.EasyIntegration.TLLInterface tllInterface = new TreeksLicensingLibrary2.EasyIntegration.TLLInterface(ImageResources.GetBinaryData(), StringTable.aso(40030217));
    /// <summary>
    /// The constructor replaces this empty list with the caller's list. In each pair, the first
    /// string is the PST file path and the second is the destination mailbox address, as
    /// StartMigration reads them.
    /// </summary>
    readonly List<StringPair> _lstMailBoxDetails = new List<StringPair>();
    ExchangeFolderInfo _exchangeFolderInfo = new ExchangeFolderInfo();
    ErrorDialog errorDialog = new ErrorDialog();
    /// <summary>
    /// The single worker thread. It is created in Load, and the button and network handlers act on
    /// it through Suspend, Resume and Abort.
    /// </summary>
    Thread t;
    /// <summary>
    /// isLog turns on file logging. The other flags pick the export path in StartMigration, and
    /// chkDateFilter limits uploads to the dtFrmDt–dtToDt range.
    /// </summary>
    bool isLog, chkResume, chkMailSelect, chkCntSelect, chkCalendarSelect, chkDateFilter;
    /// <summary>
    /// These bounds are compared on their Date part only, and both ends are inclusive.
    /// </summary>
    DateTime dtFrmDt, dtToDt;
    /// <summary>
    /// When set, each folder visited by an export method stops after 20 items. The cap counts items
    /// that were attempted, not items that uploaded.
    /// </summary>
    readonly bool Messageonly;
    /// <summary>
    /// Name of the destination folder. An empty string sends StartMigration down the root or
    /// replication paths, and a non-empty string makes the exports create or reuse a folder with
    /// this name.
    /// </summary>
    string chkDest;
    /// <summary>
    /// Only stores the options. No migration work starts until the form's Load event runs.
    /// </summary>
    public MailboxMigrationForm(IEWSClient client, List<StringPair> lstMailBoxDetails, bool messageonly, bool chkresume, string chkstruct,
        bool chkdatepkr, DateTime dtfrom, DateTime dtto, bool islog, string strRecordFolder, bool chkmailselect, bool chkcntselect, bool chkcalendarselect)
    {
        InitializeComponent();
        EwsClient = client;
        _lstMailBoxDetails = lstMailBoxDetails;
        Messageonly = messageonly;
        chkDest = chkstruct;
        ProcessedCount = 0;
        chkResume = chkresume;
        chkMailSelect = chkmailselect;
        chkCntSelect = chkcntselect;
        chkCalendarSelect = chkcalendarselect;
        chkDateFilter = chkdatepkr;
        dtFrmDt = dtfrom;
        dtToDt = dtto;
        isLog = islog;
        LogFilePath = strRecordFolder;

        // Logging needs the Recorded_Files subfolder. Directory.CreateDirectory does nothing if
        // the folder already exists.
        if (isLog)
        {
            Directory.CreateDirectory(LogFilePath + @"\Recorded_Files");
            // The file name is the current long time string with colons and spaces removed, so
            // "10:15:30 AM" gives "101530AM.txt". Two runs that start in the same second append to
            // the same file.
            LogFilePath = LogFilePath + @"\Recorded_Files\" + DateTime.Now.ToLongTimeString().Replace(":", string.Empty).Replace(" ", string.Empty) + ".txt";
        }
        // This is a static event raised off the UI thread, so its handler marshals button changes
        // through Invoke. OnFormClosed removes the subscription.
        NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
    }

    // Internet connection track
    void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
    {
        // When the network comes back, the button goes back to "Pause" so that its text again
        // shows the worker as running.
        if (e.IsAvailable)
        {
            // Invoke blocks until the UI thread has changed the button text, and only then is the
            // worker resumed.
            this.Invoke(new MethodInvoker(AsyncConnEnable));
            // Resumes the process, if it is still suspended: the user may have resumed it
            // already, or it may have finished.
            if ((t.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)) != 0)
                t.Resume();

            //Logs network availability changing of data
            if (isLog)
            {
                // Appends a line to the log, and the writer is closed straight away. This keeps
                // the file free for the worker's own log writes.
                using (var objSW = new StreamWriter(LogFilePath, true))
                {
                    objSW.WriteLine(DateTime.Now + " Network Connection available !!");
                }
            }
        }
        else
        {
            // Sets the button to "Resume" before suspending. A click then takes btnResume_Click's
            // resume branch.
            this.Invoke(new MethodInvoker(AsyncConnDisable));
            // Stops the process
            if (t.IsAlive)
                t.Suspend();

            //Logs network availability changing of data
            if (isLog)
            {
                using (var objSW = new StreamWriter(LogFilePath, true))
                {
                    objSW.WriteLine(DateTime.Now + " Network Connection unavailable !!");
                }
            }

            // The event thread waits here until the user dismisses the box, while the worker stays
            // suspended. The user can resume it early with the button.
            MessageBox.Show("Network coonection lost !!\n\nYou can Resume the migration Process, when network connection is available.", "Network Connection Issue", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

    }

    /// <summary>
    /// Migration starts only once the form has loaded. This lets the worker's Invoke calls reach a
    /// window whose handle already exists.
    /// </summary>
    private void ucPstToExchange_Load(object sender, EventArgs e)
    {
        // Starts migration process
        t = new Thread(StartMigration);
        // A new Thread is a foreground thread by default, so it keeps the process alive until
        // StartMigration returns or the thread is aborted.
        t.Start();
    }

    // Cancels process
    private void btnStop_Click(object sender, EventArgs e)
    {
        // Abort is issued in any state of the worker. A worker suspended by Pause or network loss
        // is resumed first, since a suspended thread cannot take the abort. The form closes with
        // Abort as its result in every case.
        if (t != null)
        {
            if ((t.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)) != 0)
                t.Resume();
            t.Abort();
        }

        DialogResult = DialogResult.Abort;
        this.Close();
    }

    // Migration process
    void StartMigration()
    {
        //Creates log file
        if (isLog)
        {
            // This marks the start of the run in the log, before any mailbox is touched.
            using (var sw = new StreamWriter(LogFilePath, true))
            {
                sw.WriteLine(DateTime.Now + "Migration Started.....");
            }
        }
        // count of total mailbox for which export successfull
        int MboxSuccessfullyMigrated = 0;

        // Pairs are handled in list order, and an exception in one pair is caught at the bottom so
        // the loop moves on. A return inside the root-folder branches ends the whole run instead.
        foreach (StringPair MBD in _lstMailBoxDetails)
        {
            // A pair without a file path is skipped with a message. The continue also skips the
            // ProcessedCount update at the end of the loop body.
            if ((MBD.GetFirst() == null) || (MBD.GetFirst() == string.Empty))
            {
                MessageBox.Show("File not selected ", "Information  ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                continue;
            }
            else if ((MBD.GetSecond() == null) || (MBD.GetSecond() == string.Empty))
            {
                MessageBox.Show("Mail ID not found in Destination Field", "Information  ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                continue;
            }
            try
            {
                // The worker thread may not touch controls directly, so each status change goes
                // through Invoke.
                this.Invoke(new MethodInvoker(() => lblStatus.Text = "Migrating Mailbox " + MBD.GetSecond() + " ......"));
                if (EwsClient != null)
                {
                    // Looks up the destination mailbox. A WebException here, for example an
                    // unreachable server, is caught below, and the loop moves to the next pair.
                    ExchangeMailboxInfo destInfo = EwsClient.GetMailboxInfo(MBD.GetSecond());

                    // The PST is opened read-only with shared read access. The using blocks
                    // dispose the PersonalStorage first and the file stream after it.
                    using (FileStream fs = new FileStream(MBD.GetFirst(), FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (PersonalStorage persStrDest = PersonalStorage.FromStream(fs))
                    {
                        // The first matching branch wins, so the contact and calendar flags take
                        // precedence over chkResume and chkDest. For example, chkMailSelect with
                        // chkResume exports only the Appointments folder, and chkResume then
                        // changes its target inside ExportCalendarExchange.
                        if (chkMailSelect && !chkCntSelect)
                        {
                            ExportCalendarExchange(destInfo, persStrDest.GetPredefinedFolder(StandardIpmFolder.Appointments));
                            // The export methods catch their own exceptions, so reaching this line
                            // counts the mailbox even if every item failed.
                            MboxSuccessfullyMigrated += 1;
                        }
                        else if (chkCntSelect && !chkMailSelect)
                        {
                            ExportContactExchange(destInfo, persStrDest.GetPredefinedFolder(StandardIpmFolder.Contacts));
                            MboxSuccessfullyMigrated += 1;
                        }
                        else if (chkCntSelect && chkMailSelect)
                        {
                            // With both flags set, contacts are exported before appointments, and
                            // each export resolves its own destination folder.
                            ExportContactExchange(destInfo, persStrDest.GetPredefinedFolder(StandardIpmFolder.Contacts));
                            ExportCalendarExchange(destInfo, persStrDest.GetPredefinedFolder(StandardIpmFolder.Appointments));
                            MboxSuccessfullyMigrated += 1;
                        }
                        else if (chkResume)
                        {
                            // When chkResume is set and there is no destination name, each
                            // top-level PST folder goes through ExportExchangeWithReplication.
                            // That method maps folders onto the mailbox's own standard folders.
                            if (chkDest == string.Empty)
                            {
                                try
                                {
                                    foreach (FolderInfo folder in persStrDest.RootFolder.EnumerateFolders())
                                    {
                                        // Fetches the mailbox info again for every top-level
                                        // folder rather than reusing destInfo.
                                        ExportExchangeWithReplication(EwsClient.GetMailboxInfo(MBD.GetSecond()), folder);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                try
                                {
                                    ExchangeFolderInfo dest = new ExchangeFolderInfo();
                                    ExchangeFolderInfo dfder = new ExchangeFolderInfo();
                                    // Finds or creates the chkDest folder at the mailbox root. A
                                    // second folder level is then added below it.
                                    if (!EwsClient.FolderExists(EwsClient.GetMailboxInfo(MBD.GetSecond()).RootUri, chkDest, out dest))
                                    {
                                        dest = EwsClient.CreateFolder(EwsClient.GetMailboxInfo(MBD.GetSecond()).RootUri, chkDest);
                                    }
                                    // The subfolder name is the PST file name without its
                                    // extension, an underscore, the UTC long date text and a table
                                    // suffix. For "archive.pst" it starts with "archive_".
                                    String fileName = Path.GetFileNameWithoutExtension(MBD.GetFirst()) + "_" + (DateTime.UtcNow.ToLongDateString()) + StringTable.aso(40026134);
                                    {
                                        if (!EwsClient.FolderExists(dest.Uri, fileName, out dfder))
                                        {
                                            dfder = EwsClient.CreateFolder(dest.Uri, fileName);
                                        }
                                        foreach (FolderInfo folder in persStrDest.RootFolder.EnumerateFolders())
                                        {
                                            // The whole PST tree is mirrored under the
                                            // date-stamped folder, so the top-level PST folders
                                            // become its children.
                                            ExportAllFolder(EwsClient.GetMailboxInfo(MBD.GetSecond()), folder, dfder);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // The mailbox is counted here even when the inner try caught an
                            // exception from folder creation or enumeration.
                            MboxSuccessfullyMigrated += 1;
                        }
                        else if (chkDest == string.Empty)
                        {
                            try
                            {
                                // The parent folder comes from the client's GetFolderInfo with a
                                // table key. A null result shows a message and ends the whole run.
                                ExchangeFolderInfo rootFolder = EwsClient.GetFolderInfo(StringTable.aso(40041484));
                                ExchangeFolderInfo dfder = new ExchangeFolderInfo();
                                if (rootFolder != null)
                                {
                                    String fileName = Path.GetFileNameWithoutExtension(MBD.GetFirst()) + "_" + (DateTime.UtcNow.ToLongDateString()) + StringTable.aso(40026134);
                                    if (!EwsClient.FolderExists(rootFolder.Uri, fileName, out dfder))
                                    {
                                        dfder = EwsClient.CreateFolder(rootFolder.Uri, fileName);
                                    }
                                    foreach (FolderInfo folder in persStrDest.RootFolder.EnumerateFolders())
                                    {
                                        // Passes the client's own MailboxInfo, not destInfo.
                                        // ExportAllFolder uses it only as the calendar target when
                                        // chkCalendarSelect is set.
                                        ExportAllFolder(EwsClient.MailboxInfo, folder, dfder);
                                    }
                                    MboxSuccessfullyMigrated += 1;
                                }
                                else
                                {
                                    MessageBox.Show(StringTable.aso(40016095), "Information  ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // The return leaves StartMigration entirely. Later pairs, the
                                    // DialogResult assignment and the completion log line are all
                                    // skipped.
                                    return;
                                }
                            }
                            catch (Exception x)
                            {
                                // If the text matches Thread.Abort's exception message, the run
                                // was stopped from btnStop_Click and no error dialog is shown.
                                // Either way the run ends.
                                if (x.Message != "Thread was being aborted.")
                                    errorDialog.ShowDialog();
                                return;
                            }
                        }
                        else
                        {
                            try
                            {
                                // This path matches the one above, except that chkDest is used
                                // directly under the root folder with no date-stamped level.
                                ExchangeFolderInfo rootFolder = EwsClient.GetFolderInfo(StringTable.aso(40041484));
                                ExchangeFolderInfo dest = new ExchangeFolderInfo();
                                if (rootFolder != null)
                                {
                                    if (!EwsClient.FolderExists(rootFolder.Uri, chkDest, out dest))
                                    {
                                        dest = EwsClient.CreateFolder(rootFolder.Uri, chkDest);
                                    }
                                    foreach (FolderInfo folder in persStrDest.RootFolder.EnumerateFolders())
                                    {
                                        ExportAllFolder(EwsClient.MailboxInfo, folder, dest);
                                    }
                                    MboxSuccessfullyMigrated += 1;
                                }
                                else
                                {
                                    MessageBox.Show(StringTable.aso(40016095), "Information  ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            catch (Exception x)
                            {
                                if (x.Message != "Thread was being aborted.")
                                    errorDialog.ShowDialog();
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // A missing client means nothing can be uploaded. The pair gets a message with
                    // the address in the caption and is not counted.
                    MessageBox.Show(StringTable.aso(40042455), StringTable.aso(40015870) + MBD.GetSecond(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    DialogResult = DialogResult.None;
                }
            }
            catch (WebException webException)
            {
                // Web errors from any EWS call in this pair are shown, and the loop continues with
                // the next pair.
                MessageBox.Show(webException.Message, StringTable.aso(40037069), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Abort also raises an exception here. The message check keeps Stop from showing
                // an error box.
                if (ex.Message != "Thread was being aborted.")
                    MessageBox.Show(ex.Message, StringTable.aso(40016218), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Updated after each pair that was not skipped, so a caller can read a partial total,
            // for example after Stop.
            ProcessedCount = MboxSuccessfullyMigrated;
        }
        // Sets result after process migration
        if (MboxSuccessfullyMigrated > 0)
        {
            // For example, with three pairs where one lacks an address and two finish,
            // ProcessedCount is 2 and the result is OK. With none counted, the result is None.
            DialogResult = DialogResult.OK;
        }
        else
        {
            DialogResult = DialogResult.None;
        }
        //logs completion
        if (isLog)
        {
            // This line is written only when the loop runs to its end. An early return or an abort
            // skips it.
            using (var sw = new StreamWriter(LogFilePath, true))
            {
                sw.WriteLine(DateTime.Now + "Migration Completed.....");
            }
        }
    }

    #region Replication
    /// <summary>
    /// Dispatches on a case-sensitive substring of the display name, so a folder named "Old
    /// Contacts" also goes to the contacts export. Other folders go to ExportFolderExchange with
    /// the mailbox root as parent.
    /// </summary>
    private void ExportExchangeWithReplication(ExchangeMailboxInfo destInfo, FolderInfo folderInfo)
    {
        if (folderInfo.DisplayName.Contains("Contacts"))
        {
            ExportContactsWithReplication(destInfo, folderInfo);
        }
        else if (folderInfo.DisplayName.Contains("Calendar"))
        {
            ExportCalendarWithReplication(destInfo, folderInfo);
        }
        else if (folderInfo.DisplayName.Contains("Tasks"))
        {
            ExportTasksWithReplication(destInfo, folderInfo);
        }
        else
        {
            // The parent passed here is the mailbox root. ExportFolderExchange uses that to send a
            // top-level "Inbox" to the mailbox's own Inbox.
            ExportFolderExchange(destInfo, folderInfo, EwsClient.GetFolderInfo(destInfo.RootUri));

        }
    }


    /// <summary>
    /// Uploads every item of the folder and its subfolders into the destination mailbox's Contacts
    /// folder. Subfolders are not recreated, so the PST hierarchy is flattened into one folder.
    /// </summary>
    private void ExportContactsWithReplication(ExchangeMailboxInfo destInfo, FolderInfo folderInfo)
    {
        // Any exception outside the per-item try, for example from enumeration, silently ends this
        // folder and its remaining subfolders.
        try
        {
            // Counts items that were attempted, including failed ones, because it is incremented
            // after the catch. With the 20-item cap and 25 items, 20 are attempted and 5 are
            // skipped.
            int count = 0;
            // Sets migration lable text
            this.Invoke(new MethodInvoker(() => lblStatus.Text = "Migrating folder " + folderInfo.DisplayName + " ......"));
            MapiContact _contact = new MapiContact();
            foreach (MapiMessage item in folderInfo.EnumerateMapiMessages())
            {
                this.Invoke(new MethodInvoker(() => lblStatus.Text = "Migrating from folder " + folderInfo.DisplayName + " ......"));
                //if checkbox is checked
                if (Messageonly && count >= 20)
                {
                    // The cap is checked before the upload. The item that sees count 20 is
                    // therefore not sent.
                    break;
                }

                try
                {

                    // Each item is turned into a mail message with TNEF conversion and appended
                    // straight into the Contacts folder. No contact object is built.
                    EwsClient.AppendMessage(destInfo.ContactsUri, item.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                    // PerformStep adds the bar's Step value. This method never sets Maximum, so
                    // the range is whatever an earlier export left.
                    this.Invoke(new MethodInvoker(() => pbrFiles.PerformStep()));
                }
                catch (Exception x)
                {
                    //logs exception
                    if (isLog)
                    {
                        using (StreamWriter objWriter = new StreamWriter(LogFilePath, true))
                        {
                            objWriter.WriteLine(DateTime.Now + "Contact Name: \"" + _contact.NameInfo.DisplayName + "\" index: " + count + " Exception: \"" + x.Message);
                        }
                    }

                }
                count++;
            }
            // Clears the bar after each folder before recursing, so each subfolder starts from
            // empty.
            this.Invoke(new MethodInvoker(() => pbrFiles.Value = 0));

            //Folder Retrieval and recursion
            if (folderInfo.HasSubFolders)
            {
                foreach (FolderInfo subFolderInfo in folderInfo.EnumerateFolders())
                {
                    // Recursion reuses destInfo, so subfolder items land in the same Contacts
                    // folder. The 20-item cap applies separately to each subfolder.
                    ExportContactsWithReplication(destInfo, subFolderInfo);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Uploads the folder and its subfolders into the destination mailbox's Calendar folder as
    /// TNEF-converted messages. With chkDateFilter, only appointments whose end date falls in the
    /// range are sent.
    /// </summary>
    private void ExportCalendarWithReplication(ExchangeMailboxInfo destInfo, FolderInfo folderInfo)
    {
        try
        {
            int count = 0;
            this.Invoke(new MethodInvoker(() => lblStatus.Text = "Migrating folder " + folderInfo.DisplayName + " ......"));
            // Shared across iterations so the log line can name a subject. If a cast fails, the
            // log shows the last item that did convert.
            MapiCalendar calendarItem = new MapiCalendar();
            foreach (MapiMessage item in folderInfo.EnumerateMapiMessages())
            {
                this.Invoke(new MethodInvoker(() => lblStatus.Text = "Migrating from folder " + folderInfo.DisplayName + " ......"));
                if (Messageonly && count >= 20)
                {
                    break;
                }

                try
                {
                    if (chkDateFilter)
                    {
                        // The cast to MapiCalendar happens only with the date filter on. A
                        // non-appointment item then throws and is logged, while without the filter
                        // any item is appended.
                        calendarItem = (MapiCalendar)item.ToMapiMessageItem();
                        // Compares dates without times. An appointment ending late on the dtToDt
                        // day still passes.
                        if ((calendarItem.EndDate.Date >= dtFrmDt.Date) && (calendarItem.EndDate.Date <= dtToDt.Date))
                        {
                            EwsClient.AppendMessage(destInfo.CalendarUri, item.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                        }
                    }
                    else
                    {
                        EwsClient.AppendMessage(destInfo.CalendarUri, item.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                    }
                    // The step runs even when the date filter skipped the item, so the bar tracks
                    // items read, not items uploaded.
                    this.Invoke(new MethodInvoker(() => pbrFiles.PerformStep()));
                }
                catch (Exception x)
                {
                    //logs exception
                    if (isLog)
                    {
                        using (StreamWriter objWriter = new StreamWriter(LogFilePath, true))
                        {
                            objWriter.WriteLine(DateTime.Now + "Meeting Subject: \"" + calendarItem.Subject + "\" index: " + count + " Exception: \"" + x.Message);
                        }
                    }
                }
                count++;
            }
            this.Invoke(new MethodInvoker(() => pbrFiles.Value = 0));
            if (folderInfo.HasSubFolders)
            {
                foreach (FolderInfo subFolderInfo in folderInfo.EnumerateFolders())
                {
                    ExportCalendarWithReplication(destInfo, subFolderInfo);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Unlike the contact and calendar replication, this rebuilds each PST task as an ExchangeTask
    /// field by field and creates it in the mailbox's Tasks folder with CreateTask.
    /// </summary>
    private void ExportTasksWithReplication(ExchangeMailboxInfo destInfo, FolderInfo folderInfo)
    {
        try
        {
            int count = 0;
            this.Invoke(new MethodInvoker(() => lblStatus.Text = "Migrating folder " + folderInfo.DisplayName + " ......"));
            MapiTask mapiTaskItem = new MapiTask();
            foreach (MapiMessage item in folderInfo.EnumerateMapiMessages())
            {
                this.Invoke(new MethodInvoker(() => lblStatus.Text = "Migrating from folder " + folderInfo.DisplayName + " ......"));
                if (Messageonly && count >= 20)
                {
                    break;
                }

                try
                {
                    // An item that is not a task fails this cast and is logged. mapiTaskItem then
                    // keeps the previous task for the log's subject.
                    mapiTaskItem = (MapiTask)item.ToMapiMessageItem();

                    ExchangeTask task1 = new ExchangeTask();
                    task1.Subject = mapiTaskItem.Subject;
                    task1.Status = mapiTaskItem.Status;
                    task1.StartDate = mapiTaskItem.StartDate;
                    // The PST value is cast to float because the ExchangeTask property takes that
                    // type.
                    task1.PercentComplete = (float)mapiTaskItem.PercentComplete;
                    task1.Body = mapiTaskItem.Body;
                    task1.DueDate = mapiTaskItem.DueDate;
                    task1.CompletionDate = mapiTaskItem.DateCompleted;

                    foreach (MapiAttachment attach in mapiTaskItem.Attachments)
                    {
                        // Each attachment goes through a temp file named after its own file name
                        // without directories. The file is deleted before the next attachment, so
                        // two attachments with the same name reuse one path in turn.
                        string attachPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(attach.FileName));
                        attach.Save(attachPath);
                        task1.Attachments.Add(new Aspose.Email.Attachment(attachPath));
                        File.Delete(attachPath);
                    }

                    task1.ActualWork = mapiTaskItem.ActualEffort;

                    foreach (MapiRecipient attendee in mapiTaskItem.Recipients)
                    {
                        // Only the recipients' e-mail addresses are carried over, as attendees.
                        task1.Attendees.Add(attendee.EmailAddress);
                    }

                    task1.BillingInformation = mapiTaskItem.Billing;
                    // Companies can be null on a PST task, and the loop below would throw on null.
                    if (mapiTaskItem.Companies != null)
                    {
                        foreach (string strItem in mapiTaskItem.Companies)
                        {
                            task1.Companies.Add(strItem);
                        }
                    }
                    task1.Mileage = mapiTaskItem.Mileage;
                    task1.ReminderDate = mapiTaskItem.ReminderTime;
                    if (chkDateFilter)
                    {
                        // Tasks are filtered on their due date, while appointments use their end
                        // date and mail uses its message date.
                        if ((task1.DueDate.Date >= dtFrmDt.Date) && (task1.DueDate.Date <= dtToDt.Date))
                        {
                            EwsClient.CreateTask(destInfo.TasksUri, task1);
                        }
                    }
                    else
                    {
                        EwsClient.CreateTask(destInfo.TasksUri, task1);
                    }
                    // Advances the bar even when the date filter skipped the task.
                    this.Invoke(new MethodInvoker(() => pbrFiles.PerformStep()));
                }
                catch (Exception x)
                {
                    //logs exception
                    if (isLog)
                    {
                        using (StreamWriter objWriter = new StreamWriter(LogFilePath, true))
                        {
                            objWriter.WriteLine(DateTime.Now + StringTable.aso(40015972) + mapiTaskItem.Subject + "\" index: " + count + " Exception: \"" + x.Message);
                        }
                    }
                }
                count++;
            }
            // Reset before recursion, as in the other exports.
            this.Invoke(new MethodInvoker(() => pbrFiles.Value = 0));
            if (folderInfo.HasSubFolders)
            {
                foreach (FolderInfo subFolderInfo in folderInfo.EnumerateFolders())
                {
                    ExportTasksWithReplication(destInfo, subFolderInfo);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    #endregion

    #region Export Exchange
    /// <summary>
    /// Export folder into exchange
    /// </summary>
    /// <param name="destInfo"></param>
    /// <param name="folderInfo"></param>
    /// <param name="exchangeFolderInfo"></param>
    private void ExportFolderExchange(ExchangeMailboxInfo destInfo, FolderInfo folderInfo, ExchangeFolderInfo exchangeFolderInfo)
    {
        // First picks a target for the PST folder by its exact name. Contacts, Calendar and Tasks
        // are handed to the replication methods, and the method returns.
        ExchangeFolderInfo dForderPath = new ExchangeFolderInfo();
        switch (folderInfo.DisplayName)
        {
            case "Contacts":
                ExportContactsWithReplication(destInfo, folderInfo);
                return;
            case "Calendar":
                ExportCalendarWithReplication(destInfo, folderInfo);
                return;
            case "Tasks":
                ExportTasksWithReplication(destInfo, folderInfo);
                return;
            case "Inbox":
                // An Inbox directly under the mailbox root maps to the mailbox's own Inbox. An
                // Inbox deeper in the tree is found or created under its parent.
                if (exchangeFolderInfo.Uri == destInfo.RootUri)
                {
                    dForderPath = EwsClient.GetFolderInfo(destInfo.InboxUri);
                }
                else if (!EwsClient.FolderExists(exchangeFolderInfo.Uri, folderInfo.DisplayName, out dForderPath))
                {
                    dForderPath = EwsClient.CreateFolder(exchangeFolderInfo.Uri, folderInfo.DisplayName);
                }
                break;
            case "Drafts":
                // These well-known names map to the mailbox's standard folders whatever their
                // parent in the PST.
                dForderPath = EwsClient.GetFolderInfo(destInfo.DraftsUri);
                break;
            case "Outbox":
                dForderPath = EwsClient.GetFolderInfo(destInfo.OutboxUri);
                break;
            case "Sent Items":
                dForderPath = EwsClient.GetFolderInfo(destInfo.SentItemsUri);
                break;
            case "Junk Email":
                dForderPath = EwsClient.GetFolderInfo(destInfo.JunkeMailsUri);
                break;
            case "Deleted Items":
                dForderPath = EwsClient.GetFolderInfo(destInfo.DeletedItemsUri);
                break;
            case "Notes":
                dForderPath = EwsClient.GetFolderInfo(destInfo.NotesUri);
                break;
            case "Journal":
                dForderPath = EwsClient.GetFolderInfo(destInfo.JournalUri);
                break;
            default:
                // The first call only tests whether the folder exists. The second call fetches its
                // info into dForderPath.
                if (EwsClient.FolderExists(exchangeFolderInfo.Uri, folderInfo.DisplayName))
                {
                    EwsClient.FolderExists(exchangeFolderInfo.Uri, folderInfo.DisplayName, out dForderPath);
                }
                else
                {
                    dForderPath = EwsClient.CreateFolder(exchangeFolderInfo.Uri, folderInfo.DisplayName);
                }
                break;
        }

        try
        {
            int iCount = 0;
            this.Invoke(new MethodInvoker(() => lblStatus.Text = StringTable.aso(40042300) + folderInfo.DisplayName + " ......"));
            // Whatever the switch chose, this block replaces dForderPath with the child of
            // exchangeFolderInfo named after the PST folder, creating it if missing. The switch's
            // choice stays only if this lookup throws.
            try
            {
                if (!EwsClient.FolderExists(exchangeFolderInfo.Uri, folderInfo.DisplayName))
                {
                    dForderPath = EwsClient.CreateFolder(exchangeFolderInfo.Uri, folderInfo.DisplayName);
                }
                else
                {
                    EwsClient.FolderExists(exchangeFolderInfo.Uri, folderInfo.DisplayName, out dForderPath);
                }
            }
            catch (Exception)
            {
            }
            // The bar runs from 0 to 20 under the cap, or to the folder's ContentCount otherwise,
            // and is reset for this folder.
            this.Invoke(new MethodInvoker(() =>
            {
                if (Messageonly)
                    pbrFiles.Maximum = 20;
                else
                    pbrFiles.Maximum = folderInfo.ContentCount;
                pbrFiles.Value = 0;
                lblStatus.Text = StringTable.aso(40015726) + folderInfo.DisplayName + " ......";
            }));

            // Kept outside the loop so the log can still name a subject. When conversion fails, it
            // holds the previous item.
            MailMessage message = new MailMessage();
            foreach (MapiMessage item in folderInfo.EnumerateMapiMessages())
            {
                this.Invoke(new MethodInvoker(() => lblStatus.Text = StringTable.aso(40015752) + folderInfo.DisplayName + StringTable.aso(40040989) + item.Subject + " ......"));
                //if checkbox is checked
                if (Messageonly && iCount >= 20)
                {
                    break;
                }

                try
                {


                    message = item.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true });

                    if (chkDateFilter)
                    {
                        // Mail is filtered by the converted message's date, with both ends of the
                        // range inclusive.
                        if ((message.Date.Date >= dtFrmDt.Date) && (message.Date.Date <= dtToDt.Date))
                        {
                            string messageUri = EwsClient.AppendMessage(dForderPath.Uri, message);
                            // Only items read in the PST get SetReadFlag after upload. It needs
                            // the URI returned by AppendMessage, so it must follow the append.
                            if ((item.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                            {

                                EwsClient.SetReadFlag(messageUri, true);

                            }
                        }
                    }

                    else
                    {
                        string messageUri = EwsClient.AppendMessage(dForderPath.Uri, message);
                        if ((item.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                        {

                            EwsClient.SetReadFlag(messageUri, true);

                        }
                    }



                    // Setting Value above Maximum throws, so the increment stops at Maximum if the
                    // folder yields more items than the range allows.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        if (pbrFiles.Value < pbrFiles.Maximum)
                            pbrFiles.Value++;
                    }));
                }
                catch (Exception x)
                {
                    //logs exception
                    if (isLog)
                    {
                        using (StreamWriter objWriter = new StreamWriter(LogFilePath, true))
                        {
                            objWriter.WriteLine(DateTime.Now + "Folder: \"" + folderInfo.DisplayName + "\"  Email Subject: \"" + message.Subject + "\" index: " + iCount + " Exception: \"" + x.Message);
                        }
                    }
                }

                // Counts every attempted item, so the 20-item cap includes failures.
                iCount++;

            }
            this.Invoke(new MethodInvoker(() => pbrFiles.Value = 0));
            if (folderInfo.HasSubFolders)
            {
                foreach (FolderInfo subFolderInfo in folderInfo.EnumerateFolders())
                {
                    // Subfolders are exported under dForderPath, so the PST hierarchy is mirrored
                    // below each resolved folder.
                    ExportFolderExchange(destInfo, subFolderInfo, dForderPath);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    #endregion

    #region Export All Folder to Exchange
    /// <summary>
    /// Mirrors the PST folder tree under exchangeFolderInfo. Each item is converted according to
    /// the folder's container class and appended to the matching new folder, except that
    /// appointments can go to the mailbox calendar instead.
    /// </summary>
    private void ExportAllFolder(ExchangeMailboxInfo destInfo, FolderInfo folderInfo, ExchangeFolderInfo exchangeFolderInfo)
    {

        ExchangeFolderInfo dForderPath = new ExchangeFolderInfo();

        try
        {
            int iCount = 0;
            this.Invoke(new MethodInvoker(() => lblStatus.Text = StringTable.aso(40042300) + folderInfo.DisplayName + " ......"));
            try
            {
                // An appointment folder with chkCalendarSelect set gets no folder of its own,
                // because its items go to the mailbox calendar. dForderPath then stays the empty
                // object created above.
                if ((folderInfo.ContainerClass != "IPF.Appointment") || (chkCalendarSelect == false))
                {
                    if (!EwsClient.FolderExists(exchangeFolderInfo.Uri, folderInfo.DisplayName, out dForderPath))
                    {
                        dForderPath = EwsClient.CreateFolder(exchangeFolderInfo.Uri, folderInfo.DisplayName);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Sets Maximum to 20 under the cap, or to ContentCount otherwise. Value is not reset
            // here.
            this.Invoke(new MethodInvoker(() =>
            {
                if (Messageonly)
                    pbrFiles.Maximum = 20;
                else
                    pbrFiles.Maximum = folderInfo.ContentCount;
                lblStatus.Text = StringTable.aso(40015726) + folderInfo.DisplayName + " ......";
            }));
            // Kept outside the loop for the log, as in ExportFolderExchange.
            Aspose.Email.MailMessage message = new Aspose.Email.MailMessage();
            MapiCalendar calendarItem = new MapiCalendar();


            foreach (MapiMessage item in folderInfo.EnumerateMapiMessages())
            {
                this.Invoke(new MethodInvoker(() => lblStatus.Text = StringTable.aso(40015752) + folderInfo.DisplayName + StringTable.aso(40040989) + item.Subject + " ......"));
                //if checkbox is checked
                if (Messageonly && iCount >= 20)
                {
                    break;
                }

                try
                {
                    // Non-mail items are saved in their own format to a memory stream and reloaded
                    // as a MailMessage. The class is matched by exact string, and every other
                    // class uses TNEF conversion.
                    if (folderInfo.ContainerClass == "IPF.Appointment")
                    {
                        calendarItem = (MapiCalendar)item.ToMapiMessageItem();
                        MemoryStream stream = new MemoryStream();
                        calendarItem.Save(stream, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                        // Save leaves the stream positioned at its end. Rewinding is needed so
                        // that Load reads the saved item from the start.
                        stream.Position = 0;
                        message = Aspose.Email.MailMessage.Load(stream);
                    }
                    else if (folderInfo.ContainerClass == "IPF.Contact")
                    {
                        MapiContact contactItem = (MapiContact)item.ToMapiMessageItem();
                        MemoryStream stream = new MemoryStream();
                        // Contacts go through vCard rather than MSG before being reloaded as a
                        // message.
                        contactItem.Save(stream, Aspose.Email.Mapi.ContactSaveFormat.VCard);
                        stream.Position = 0;
                        message = Aspose.Email.MailMessage.Load(stream);
                    }
                    else if (folderInfo.ContainerClass == "IPF.Journal")
                    {
                        MapiJournal journalItem = (MapiJournal)item.ToMapiMessageItem();
                        MemoryStream stream = new MemoryStream();
                        journalItem.Save(stream);
                        stream.Position = 0;
                        message = Aspose.Email.MailMessage.Load(stream);
                    }
                    else if (folderInfo.ContainerClass == "IPF.StickyNote")
                    {
                        MapiNote noteItem = (MapiNote)item.ToMapiMessageItem();
                        MemoryStream stream = new MemoryStream();
                        noteItem.Save(stream, Aspose.Email.Mapi.NoteSaveFormat.Msg);
                        stream.Position = 0;
                        message = Aspose.Email.MailMessage.Load(stream);
                    }
                    else if (folderInfo.ContainerClass == "IPF.Task")
                    {
                        MapiTask mapiTaskItem = (MapiTask)item.ToMapiMessageItem();
                        MemoryStream stream = new MemoryStream();
                        mapiTaskItem.Save(stream, Aspose.Email.Mapi.TaskSaveFormat.Msg);
                        stream.Position = 0;
                        message = Aspose.Email.MailMessage.Load(stream);
                    }
                    else
                    {
                        message = item.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true });
                    }

                    // In this case the raw item is appended to the mailbox calendar with TNEF
                    // conversion, and the converted message above is not used. calendarItem was
                    // set earlier in this same iteration, since both steps need the appointment
                    // class.
                    if ((folderInfo.ContainerClass == "IPF.Appointment") && (chkCalendarSelect == true))
                    {
                        if (chkDateFilter)
                        {
                            if ((calendarItem.EndDate.Date >= dtFrmDt.Date) && (calendarItem.EndDate.Date <= dtToDt.Date))
                            {
                                EwsClient.AppendMessage(destInfo.CalendarUri, item.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                            }
                        }
                        else
                        {
                            EwsClient.AppendMessage(destInfo.CalendarUri, item.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                        }
                    }
                    else
                    {
                        // All other items, including appointments when chkCalendarSelect is off,
                        // go into the mirrored folder, filtered by the converted message's date.
                        if (chkDateFilter)
                        {
                            if ((message.Date.Date >= dtFrmDt.Date) && (message.Date.Date <= dtToDt.Date))
                            {
                                string messageUri = EwsClient.AppendMessage(dForderPath.Uri, message);
                                if ((item.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                                {

                                    EwsClient.SetReadFlag(messageUri, true);

                                }
                            }
                        }

                        else
                        {
                            string messageUri = EwsClient.AppendMessage(dForderPath.Uri, message);
                            if ((item.Flags & MapiMessageFlags.MSGFLAG_READ) == MapiMessageFlags.MSGFLAG_READ)
                            {

                                EwsClient.SetReadFlag(messageUri, true);

                            }
                        }
                    }


                    // The increment stops at Maximum, since a Value above it throws.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        if (pbrFiles.Value < pbrFiles.Maximum)
                            pbrFiles.Value++;
                    }));
                }
                catch (Exception x)
                {
                    //logs exception
                    if (isLog)
                    {
                        using (StreamWriter objWriter = new StreamWriter(LogFilePath, true))
                        {
                            objWriter.WriteLine(DateTime.Now + "Folder: \"" + folderInfo.DisplayName + "\"  Email Subject: \"" + message.Subject + "\" index: " + iCount + " Exception: \"" + x.Message);
                        }
                    }
                }

                iCount++;

            }
            this.Invoke(new MethodInvoker(() => pbrFiles.Value = 0));
            if (folderInfo.HasSubFolders)
            {
                foreach (FolderInfo subFolderInfo in folderInfo.EnumerateFolders())
                {

                    // The resolved folder becomes the parent for the subfolders, which keeps the
                    // hierarchy.
                    ExportAllFolder(destInfo, subFolderInfo, dForderPath);
                }
            }
        }
        catch (Exception)
        {

        }
    }
    #endregion

    #region Export Contact to Exchange
    /// <summary>
    /// Exports a contacts folder and its subfolders. With chkResume, items go to the mailbox's own
    /// Contacts folder; otherwise they go to a "Contacts" folder under a chkDest folder at the
    /// mailbox root.
    /// </summary>
    private void ExportContactExchange(ExchangeMailboxInfo destInfo, FolderInfo folderInfo)
    {
        ExchangeFolderInfo parentFolder = new ExchangeFolderInfo();
        ExchangeFolderInfo dForderPath = new ExchangeFolderInfo();
        // The destination lookup is repeated on every recursive call, and FolderExists finds the
        // folders made by the first call, so no duplicates are created.
        try
        {
            int intCount = 0;
            this.Invoke(new MethodInvoker(() =>
            {
                if (Messageonly)
                    pbrFiles.Maximum = 20;
                else
                    pbrFiles.Maximum = folderInfo.ContentCount;
                pbrFiles.Value = 0;
                lblStatus.Text = StringTable.aso(40015726) + folderInfo.DisplayName + " ......";
            }));
            try
            {
                // Folders are created only when chkResume is off. In resume mode dForderPath stays
                // unused and the mailbox Contacts URI is used instead.
                if (!chkResume)
                {
                    if (!EwsClient.FolderExists(destInfo.RootUri, chkDest, out parentFolder))
                    {
                        parentFolder = EwsClient.CreateFolder(destInfo.RootUri, chkDest);
                    }
                    if (!EwsClient.FolderExists(parentFolder.Uri, @"Contacts", out dForderPath))
                    {
                        dForderPath = EwsClient.CreateFolder(parentFolder.Uri, @"Contacts");
                    }
                }
            }
            catch (Exception)
            {
            }
            MapiContact contactItem = new MapiContact();
            foreach (MapiMessage item in folderInfo.EnumerateMapiMessages())
            {
                this.Invoke(new MethodInvoker(() => lblStatus.Text = StringTable.aso(40015752) + folderInfo.DisplayName + StringTable.aso(40040989) + item.Subject + " ......"));
                //if checkbox is checked
                if (Messageonly && intCount >= 20)
                {
                    break;
                }

                try
                {
                    // A non-contact item fails this cast, is logged, and is not uploaded, even in
                    // resume mode.
                    contactItem = (MapiContact)item.ToMapiMessageItem();
                    //Migrates contact items
                    if (chkResume)
                    {
                        // Resume mode sends the raw item with TNEF conversion. The other mode
                        // sends a message rebuilt from the contact's vCard.
                        EwsClient.AppendMessage(destInfo.ContactsUri, item.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                    }
                    else
                    {
                        MemoryStream stream = new MemoryStream();
                        contactItem.Save(stream, Aspose.Email.Mapi.ContactSaveFormat.VCard);
                        // Rewinding is needed because Save leaves the stream at its end.
                        stream.Position = 0;
                        Aspose.Email.MailMessage message = Aspose.Email.MailMessage.Load(stream);
                        EwsClient.AppendMessage(dForderPath.Uri, message);
                    }
                    // Increment(1) is guarded the same way as the other bars, so it never pushes
                    // Value past Maximum.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        if (pbrFiles.Value < pbrFiles.Maximum)
                            pbrFiles.Increment(1);
                    }));
                }
                catch (Exception x)
                {
                    //logs exception
                    if (isLog)
                    {
                        using (StreamWriter objWriter = new StreamWriter(LogFilePath, true))
                        {
                            objWriter.WriteLine(DateTime.Now + "Contact Name: \"" + contactItem.NameInfo.DisplayName + "\" index: " + intCount + " Exception: \"" + x.Message);
                        }
                    }
                }
                intCount++;
            }
            this.Invoke(new MethodInvoker(() => pbrFiles.Value = 0));
            if (folderInfo.HasSubFolders)
            {
                foreach (FolderInfo subFolderInfo in folderInfo.EnumerateFolders())
                {
                    // Subfolders use the same destination, so nested PST contact folders are
                    // flattened.
                    ExportContactExchange(destInfo, subFolderInfo);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    #endregion
    #region Export Calendar to Exchange
    /// <summary>
    /// Does for appointments what ExportContactExchange does for contacts, with a "Calendar" folder
    /// under chkDest. It also applies the end-date filter when chkDateFilter is set.
    /// </summary>
    private void ExportCalendarExchange(ExchangeMailboxInfo destInfo, FolderInfo folderInfo)
    {
        ExchangeFolderInfo parentFolder = new ExchangeFolderInfo();
        ExchangeFolderInfo dForderPath = new ExchangeFolderInfo();
        try
        {
            int intCount = 0;
            this.Invoke(new MethodInvoker(() =>
            {
                if (Messageonly)
                    pbrFiles.Maximum = 20;
                else
                    pbrFiles.Maximum = folderInfo.ContentCount;
                pbrFiles.Value = 0;
                lblStatus.Text = StringTable.aso(40015726) + folderInfo.DisplayName + " ......";
            }));
            try
            {
                if (!chkResume)
                {
                    if (!EwsClient.FolderExists(destInfo.RootUri, chkDest, out parentFolder))
                    {
                        parentFolder = EwsClient.CreateFolder(destInfo.RootUri, chkDest);
                    }
                    if (!EwsClient.FolderExists(parentFolder.Uri, @"Calendar", out dForderPath))
                    {
                        dForderPath = EwsClient.CreateFolder(parentFolder.Uri, @"Calendar");
                    }
                }
            }
            catch (Exception)
            {
            }
            MapiCalendar calendarItem = new MapiCalendar();
            foreach (MapiMessage item in folderInfo.EnumerateMapiMessages())
            {
                this.Invoke(new MethodInvoker(() => lblStatus.Text = StringTable.aso(40015752) + folderInfo.DisplayName + StringTable.aso(40040989) + item.Subject + " ......"));
                //if checkbox is checked
                if (Messageonly && intCount >= 20)
                {
                    break;
                }

                try
                {
                    //Migrates calender items
                    calendarItem = (MapiCalendar)item.ToMapiMessageItem();

                    // The item is saved as MSG before the filter check, even though only the
                    // non-resume branches read the stream.
                    MemoryStream stream = new MemoryStream();
                    calendarItem.Save(stream, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                    stream.Position = 0;

                    if (chkDateFilter)
                    {
                        // Only the end date's day is compared, and both range ends are inclusive.
                        if ((calendarItem.EndDate.Date >= dtFrmDt.Date) && (calendarItem.EndDate.Date <= dtToDt.Date))
                        {
                            if (chkResume)
                            {
                                EwsClient.AppendMessage(destInfo.CalendarUri, item.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                            }
                            else
                            {
                                EwsClient.AppendMessage(dForderPath.Uri, Aspose.Email.MailMessage.Load(stream));
                            }
                        }
                    }
                    else
                    {
                        if (chkResume)
                        {
                            EwsClient.AppendMessage(destInfo.CalendarUri, item.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                        }
                        else
                        {
                            EwsClient.AppendMessage(dForderPath.Uri, Aspose.Email.MailMessage.Load(stream));
                        }
                    }
                    // The bar advances for filtered-out items too, since the step sits after the
                    // filter.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        if (pbrFiles.Value < pbrFiles.Maximum)
                            pbrFiles.Value++;
                    }));
                }
                catch (Exception x)
                {
                    //logs exception
                    if (isLog)
                    {
                        using (StreamWriter objWriter = new StreamWriter(LogFilePath, true))
                        {
                            objWriter.WriteLine(DateTime.Now + "Meeting Subject: \"" + calendarItem.Subject + "\" index: " + intCount + " Exception: \"" + x.Message);
                        }
                    }
                }
                intCount++;
            }
            this.Invoke(new MethodInvoker(() => pbrFiles.Value = 0));
            if (folderInfo.HasSubFolders)
            {
                foreach (FolderInfo subFolderInfo in folderInfo.EnumerateFolders())
                {
                    ExportCalendarExchange(destInfo, subFolderInfo);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    #endregion

    #region AsynOutLook-Exchange

    /// <summary>
    /// Called through Invoke from the network handler. The button text is the only record of
    /// whether the user sees the worker as running.
    /// </summary>
    private void AsyncConnEnable()
    {
        btnResume.Text = "Pause";
    }
    /// <summary>
    /// Leaves the button reading "Resume", so the next click takes the resume branch of
    /// btnResume_Click.
    /// </summary>
    private void AsyncConnDisable()
    {
        btnResume.Text = "Resume";
    }

    private void lblStatus_Click(object sender, EventArgs e)
    {
    }

    private void pbrFiles_Click(object sender, EventArgs e)
    {
    }

    // Starts when user clicks on Resume button, it changes to Pause
    private void btnResume_Click(object sender, EventArgs e)
    {
        // The button text serves as the pause state: "Pause" means running and "Resume" means
        // suspended. For example, after a network drop the text is "Resume", and a click resumes
        // the thread and shows "Pause".
        if (btnResume.Text == "Pause")
        {
            if (isLog)
            {
                using (var sw = new StreamWriter(LogFilePath, true))
                {
                    sw.WriteLine(DateTime.Now + "Process Paused.....");

                }
            }
            btnResume.Text = "Resume";
            // Once the worker has finished, IsAlive is false. The click then only changes the text
            // and writes the log line.
            if (t.IsAlive)
                t.Suspend();
        }
        else
        {
            if (isLog)
            {
                using (var sw = new StreamWriter(LogFilePath, true))
                {
                    sw.WriteLine(DateTime.Now + "Process Resumed.....");

                }
            }
            btnResume.Text = "Pause";
            // This resumes the worker even if it was suspended by a network drop. The network
            // handler later checks ThreadState and skips its own Resume.
            if (t.IsAlive)
                t.Resume();
        }
    }

    #endregion

    /// <summary>
    /// The network event is static, so the form leaves it when it closes; otherwise the event would
    /// keep the form alive and call Invoke on it after it is gone.
    /// </summary>
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        NetworkChange.NetworkAvailabilityChanged -= NetworkChange_NetworkAvailabilityChanged;
        base.OnFormClosed(e);
    }

    /// <summary>
    /// Disposes the designer's component container before the base form releases its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

}
