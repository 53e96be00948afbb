/*
 * Copies the contents of PST files into Exchange mailboxes over EWS, on a background thread, while
 * this window shows progress. The constructor only stores the options and prepares the log path.
 * On Load a worker thread checks the licence and runs ImportAll. ImportAll opens the PST named by
 * each pair and, depending on the calendar, contact and default-folder flags, passes its folders
 * to recursive routines that convert each MAPI item and append or create it in the mailbox. Small
 * context objects carry the folder and item into delegates that update the label and progress bar
 * through Invoke. Pause, Cancel and network changes suspend, resume or abort the worker, and an
 * optional log file gets a timestamped line per event or failed item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

public sealed partial class ExchangeImportForm : Form
{
    /// <summary>
    /// Running total of pairs that reached the end of one of ImportAll's import branches. ImportAll
    /// rewrites it after every pair, including pairs skipped for an empty path or mailbox, and
    /// GetProcessedCount exposes it to callers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int processedCount;
    private string targetFolderName;
    /// <summary>
    /// Exchange client shared by every import routine. ImportAll checks it for null once per pair;
    /// when it is null, that pair gets a notice and nothing is imported for it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private IEWSClient ewsClient;
    /// <summary>
    /// Licence state, read only by RunImport through MyLicense.
    /// </summary>
    private TLLInterface licensing;
    /// <summary>
    /// Each pair holds a PST file path (first) and the mailbox identifier passed to GetMailboxInfo
    /// (second). ImportAll walks the pairs in list order.
    /// </summary>
    private List<StringPair> pstMailboxPairs;
    /// <summary>
    /// Created and started on Load. The pause, cancel and network handlers, which do not run on
    /// this thread, suspend, resume or abort it.
    /// </summary>
    private Thread workerThread;
    /// <summary>
    /// When true, every folder loop stops after 20 items and every progress bar gets a maximum of
    /// 20. The limit applies per folder, so a tree of three folders can still bring in up to 60
    /// items.
    /// </summary>
    private bool isDemo;
    /// <summary>
    /// ImportAll reads this to choose between spreading PST folders over the mailbox's own folders
    /// and copying them under targetFolderName. The two AsMail routines read it to pick each item's
    /// destination.
    /// </summary>
    private bool useDefaultFolders;
    /// <summary>
    /// When either this flag or importContacts is set, ImportAll imports only the PST's predefined
    /// Appointments and/or Contacts folders. In that case useDefaultFolders no longer decides the
    /// branch.
    /// </summary>
    private bool importCalendars;
    private bool importContacts;
    /// <summary>
    /// Used only by ImportFolderTree. When set, items in folders whose ContainerClass equals the
    /// table string tested first go to the mailbox calendar instead of a copied folder.
    /// </summary>
    private bool appointmentsToCalendar;
    private bool loggingEnabled;
    /// <summary>
    /// When set, items are kept by EndDate (calendar), DueDate (tasks) or the message Date (mail),
    /// compared by day only with both ends included. The contact routines apply no filter.
    /// </summary>
    private bool filterByDate;
    /// <summary>
    /// Times are dropped before comparing. With dateFrom on day 10 at 18:00 and dateTo on day 12 at
    /// 06:00, an item dated day 12 at 23:00 is kept, while one dated day 13 at 00:30 is not.
    /// </summary>
    private DateTime dateFrom;
    private DateTime dateTo;
    /// <summary>
    /// Holds the directory passed to the constructor until the logging block turns it into a full
    /// file path. Every log write opens this path in append mode and closes it again, so the file
    /// is not held open between lines.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string logPath;
    private Button pauseButton;
    /// <summary>
    /// Only the UI thread touches these controls; the worker reaches them by invoking methods of
    /// the context classes.
    /// </summary>
    private Label statusLabel;
    private Button cancelButton;
    private ProgressBar progressBar;
    private IContainer components;

    /// <summary>
    /// Stores the options and prepares the log. No import work starts until the form's Load event.
    /// </summary>
    public ExchangeImportForm(IEWSClient client, List<StringPair> pairs, bool isDemo, bool useDefaultFolders, string targetFolderName, bool filterByDate, DateTime dateFrom, DateTime dateTo, bool loggingEnabled, string logDirectory, bool importCalendars, bool importContacts, bool appointmentsToCalendar)
    {
        // The licensing object is built before the controls exist; RunImport reads it later on the
        // worker thread.
        this.licensing = new TLLInterface(ImageResources.GetBinaryData(), StringTable.aso(40030217));
        this.pstMailboxPairs = new List<StringPair>();
        this.components = null;
        // InitializeComponent wires the Load and button handlers. The worker is created in the
        // Load handler, so it cannot start while the constructor is still running.
        this.InitializeComponent();
        this.SetEwsClient(client);
        // Replaces the empty list created above with the caller's list.
        this.pstMailboxPairs = pairs;
        this.useDefaultFolders = useDefaultFolders;
        this.targetFolderName = targetFolderName;
        this.isDemo = isDemo;
        this.SetProcessedCount(0);
        this.importCalendars = importCalendars;
        this.importContacts = importContacts;
        this.appointmentsToCalendar = appointmentsToCalendar;
        this.filterByDate = filterByDate;
        this.dateFrom = dateFrom;
        this.dateTo = dateTo;
        this.loggingEnabled = loggingEnabled;
        this.SetLogPath(logDirectory);
        // With logging off, logPath keeps the bare directory and is never opened.
        if (this.loggingEnabled)
        {
            // CreateDirectory does nothing when the folder already exists, so repeated runs reuse
            // it.
            Directory.CreateDirectory(this.GetLogPath() + StringTable.aso(40015767));
            // The file name comes from the current long time string, with two table strings
            // removed and a suffix added. Runs started at different times of day therefore write
            // to different files.
            this.SetLogPath(this.GetLogPath() + StringTable.aso(40015777) + DateTime.Now.ToLongTimeString().Replace(StringTable.aso(40032065), string.Empty).Replace(StringTable.aso(40041083), string.Empty) + StringTable.aso(40041075));
        }
        // The event is static, so OnFormClosed removes this handler again.
        NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(this.OnNetworkAvailabilityChanged);
    }

    public int GetProcessedCount()
    {
        return this.processedCount;
    }

    public void SetProcessedCount(int count)
    {
        this.processedCount = count;
    }

    public IEWSClient GetEwsClient()
    {
        return this.ewsClient;
    }

    public void SetEwsClient(IEWSClient client)
    {
        this.ewsClient = client;
    }

    /// <summary>
    /// Every log write in the class reads the path through this getter.
    /// </summary>
    public string GetLogPath()
    {
        return this.logPath;
    }

    public void SetLogPath(string path)
    {
        this.logPath = path;
    }

    /// <summary>
    /// The thread is created here rather than in the constructor because the worker's Invoke calls
    /// need the window handle, which exists by the time Load fires.
    /// </summary>
    private void OnFormLoad(object sender, EventArgs e)
    {
        this.workerThread = new Thread(new ThreadStart(this.RunImport));
        this.workerThread.Start();
    }

    /// <summary>
    /// Network loss suspends the worker and sets the pause button to its resume text. Network
    /// return sets the button back and resumes the worker only if it is still suspended. Both
    /// changes are logged when logging is on.
    /// </summary>
    private void OnNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
    {
        if (e.IsAvailable)
        {
            // This handler is not running on the UI thread, so the button text is set through
            // Invoke.
            this.Invoke(new MethodInvoker(this.SetPauseButtonToPause));
            // Only a worker that is still suspended is resumed: the user may have resumed it
            // already, or it may have finished.
            if ((this.workerThread.ThreadState & (System.Threading.ThreadState.Suspended | System.Threading.ThreadState.SuspendRequested)) != 0)
            {
                this.workerThread.Resume();
            }
            if (this.loggingEnabled)
            {
                // Each log line opens the file in append mode and disposes the writer in finally,
                // so the file is released even if the write throws.
                StreamWriter writer = new StreamWriter(this.GetLogPath(), true);
                try
                {
                    writer.WriteLine(DateTime.Now + StringTable.aso(40041094));
                }
                finally
                {
                    if (writer != null)
                    {
                        ((IDisposable) writer).Dispose();
                    }
                }
            }
        }
        else
        {
            // After this the button shows the resume text, so the next click takes OnPauseClick's
            // resume branch.
            this.Invoke(new MethodInvoker(this.SetPauseButtonToResume));
            // Suspend throws on a thread that is not alive, so a worker that has already finished
            // is left alone.
            if (this.workerThread.IsAlive)
            {
                this.workerThread.Suspend();
            }
            if (this.loggingEnabled)
            {
                StreamWriter writer2 = new StreamWriter(this.GetLogPath(), true);
                try
                {
                    writer2.WriteLine(DateTime.Now + StringTable.aso(40041155));
                }
                finally
                {
                    if (writer2 != null)
                    {
                        ((IDisposable) writer2).Dispose();
                    }
                }
            }
            // The notice is shown from the event's thread after the worker has been suspended, and
            // it blocks that thread until it is dismissed.
            MessageBox.Show(StringTable.aso(40041246), StringTable.aso(40041318), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        // The worker is aborted whatever its state: running, blocked in Invoke or a dialog,
        // suspended by pause or network loss (resumed first, since a suspended thread cannot take
        // the abort), or finished.
        if (this.workerThread != null)
        {
            // Resume is only called on a thread in a suspended state, because Resume throws on a
            // thread that is not suspended.
            if ((this.workerThread.ThreadState & (System.Threading.ThreadState.Suspended | System.Threading.ThreadState.SuspendRequested)) != 0)
            {
                this.workerThread.Resume();
            }
            // Abort is requested first, and the window is then closed with an Abort result for the
            // caller of ShowDialog.
            this.workerThread.Abort();
            this.DialogResult = DialogResult.Abort;
            base.Close();
        }
    }

    private void OnPauseClick(object sender, EventArgs e)
    {
        // The button text doubles as the pause state. While it equals the text set by
        // InitializeComponent and SetPauseButtonToPause, the import is running and a click pauses
        // it. Any other text means paused, and a click resumes.
        if (this.pauseButton.Text == StringTable.aso(40042007))
        {
            if (this.loggingEnabled)
            {
                StreamWriter writer = new StreamWriter(this.GetLogPath(), true);
                try
                {
                    writer.WriteLine(DateTime.Now + StringTable.aso(40042027));
                }
                finally
                {
                    if (writer != null)
                    {
                        ((IDisposable) writer).Dispose();
                    }
                }
            }
            // Changing the text here is what sends the next click to the resume branch.
            this.pauseButton.Text = StringTable.aso(40042034);
            // The log line is written before the suspend, so the entry goes to the file even if
            // the worker had the file open at that moment. A finished worker is not suspended.
            if (this.workerThread.IsAlive)
            {
                this.workerThread.Suspend();
            }
        }
        else
        {
            if (this.loggingEnabled)
            {
                StreamWriter writer2 = new StreamWriter(this.GetLogPath(), true);
                try
                {
                    writer2.WriteLine(DateTime.Now + StringTable.aso(40042049));
                }
                finally
                {
                    if (writer2 != null)
                    {
                        ((IDisposable) writer2).Dispose();
                    }
                }
            }
            // Restores the running text, so the next click pauses again.
            this.pauseButton.Text = StringTable.aso(40042007);
            // IsAlive is true for a suspended thread, so a paused worker is resumed here; a worker
            // that has finished is left alone.
            if (this.workerThread.IsAlive)
            {
                this.workerThread.Resume();
            }
        }
    }

    private void RunImport()
    {
        // A missing or demo licence goes through the activation dialog. Both outcomes set isDemo,
        // and only the Verify_key_available() branch imports anything. If the dialog is not closed with OK, nothing
        // is imported and DialogResult is left unchanged.
        if ((this.licensing.MyLicense == null) || this.licensing.MyLicense.IsDemo)
        {
            // The activation dialog is shown modally from the worker thread, not from this form's
            // UI thread.
            ActivationForm activationForm = new ActivationForm();
            if (activationForm.ShowDialog() == DialogResult.OK)
            {
                if (activationForm.Verify_key_available())
                {
                    this.isDemo = true;
                    this.ImportAll();
                }
                else
                {
                    this.isDemo = true;
                    new DemoNoticeForm().ShowDialog();
                }
            }
        }
        else
        {
            // A full licence keeps the isDemo value passed to the constructor.
            this.ImportAll();
        }
    }

    /// <summary>
    /// Processes the pairs in order and counts in num the pairs whose branch ran to the end. The
    /// per-folder routines handle errors from reading and sending items themselves, so a pair stops
    /// early mostly when opening the file, reading mailbox info or setting up folders here throws.
    /// Example: with three pairs where the first has an empty path, the second's mailbox lookup
    /// throws a WebException and the third completes, num ends at 1 and DialogResult becomes OK.
    /// </summary>
    private void ImportAll()
    {
        int num = 0;
        // The start line is written before any pair is checked.
        if (this.loggingEnabled)
        {
            StreamWriter writer = new StreamWriter(this.GetLogPath(), true);
            try
            {
                writer.WriteLine(DateTime.Now + StringTable.aso(40015816));
            }
            finally
            {
                if (writer != null)
                {
                    ((IDisposable) writer).Dispose();
                }
            }
        }
        foreach (StringPair pair in this.pstMailboxPairs)
        {
            ImportItemContext context = new ImportItemContext();
            context.Owner = this;
            context.Pair = pair;
            // A null or empty PST path, or a null or empty mailbox below, shows the same error and
            // skips the pair without counting it.
            if ((context.Pair.GetFirst() == null) || (context.Pair.GetFirst() == string.Empty))
            {
                MessageBox.Show(StringTable.aso(40042305), StringTable.aso(40032149), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if ((context.Pair.GetSecond() == null) || (context.Pair.GetSecond() == string.Empty))
            {
                MessageBox.Show(StringTable.aso(40042305), StringTable.aso(40032149), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                try
                {
                    // context.ayc runs on the UI thread before any work on the pair; Invoke blocks
                    // the worker until it returns.
                    this.Invoke(new MethodInvoker(context.ayc));
                    // With no client, each pair gets its own notice naming its mailbox, and
                    // DialogResult is set to None. The assignment after the loop sets DialogResult
                    // again.
                    if (this.GetEwsClient() != null)
                    {
                        ExchangeMailboxInfo info = this.GetEwsClient().GetMailboxInfo(context.Pair.GetSecond());
                        // The PST is opened read-only with read sharing. The file and the
                        // PersonalStorage are closed when the chosen branch finishes or throws.
                        using (FileStream file = new FileStream(context.Pair.GetFirst(), FileMode.Open, FileAccess.Read, FileShare.Read))
                        using (PersonalStorage storage = PersonalStorage.FromStream(file))
                        {
                            // The calendar and contact flags are tested first, so when either is
                            // set the folder-layout branches below are never reached. Calendars
                            // only imports Appointments, contacts only imports Contacts, and both
                            // imports Contacts first, then Appointments. Every branch adds 1 to
                            // num for the whole pair, not per item.
                            if (this.importCalendars && !this.importContacts)
                            {
                                this.ImportCalendarAsMail(info, storage.GetPredefinedFolder(StandardIpmFolder.Appointments));
                                num++;
                            }
                            else if (this.importContacts && !this.importCalendars)
                            {
                                this.ImportContactsAsMail(info, storage.GetPredefinedFolder(StandardIpmFolder.Contacts));
                                num++;
                            }
                            else if (this.importContacts && this.importCalendars)
                            {
                                this.ImportContactsAsMail(info, storage.GetPredefinedFolder(StandardIpmFolder.Contacts));
                                this.ImportCalendarAsMail(info, storage.GetPredefinedFolder(StandardIpmFolder.Appointments));
                                num++;
                            }
                            else if (this.useDefaultFolders)
                            {
                                // Each top-level PST folder is routed by its display name to the
                                // contact, calendar, task or mail routine.
                                foreach (FolderInfo info4 in storage.RootFolder.EnumerateFolders())
                                {
                                    this.ImportToDefaultFolder(this.GetEwsClient().GetMailboxInfo(context.Pair.GetSecond()), info4);
                                }
                                num++;
                            }
                            else
                            {
                                // Folders are resolved on two levels: targetFolderName under the
                                // mailbox root, then a subfolder named after this PST and the
                                // current UTC date. Each is reused if it exists and created
                                // otherwise.
                                ExchangeFolderInfo info5 = new ExchangeFolderInfo();
                                ExchangeFolderInfo info6 = new ExchangeFolderInfo();
                                string str;
                                if (!this.GetEwsClient().FolderExists(this.GetEwsClient().GetMailboxInfo(context.Pair.GetSecond()).RootUri, this.targetFolderName))
                                {
                                    info5 = this.GetEwsClient().CreateFolder(this.GetEwsClient().GetMailboxInfo(context.Pair.GetSecond()).RootUri, this.targetFolderName);
                                }
                                else
                                {
                                    // The out overload of FolderExists fills info5 with the
                                    // existing folder.
                                    this.GetEwsClient().FolderExists(this.GetEwsClient().GetMailboxInfo(context.Pair.GetSecond()).RootUri, this.targetFolderName, out info5);
                                }
                                // For a path ending in archive.pst, the name starts with archive,
                                // followed by a table string, the UTC date in the current
                                // culture's long format and another table string. Importing the
                                // same file twice on one UTC day therefore reuses one subfolder.
                                str = Path.GetFileNameWithoutExtension(context.Pair.GetFirst()) + StringTable.aso(40026143) + DateTime.UtcNow.ToLongDateString() + StringTable.aso(40026134);
                                if (!this.GetEwsClient().FolderExists(info5.Uri, str))
                                {
                                    info6 = this.GetEwsClient().CreateFolder(info5.Uri, str);
                                }
                                else
                                {
                                    this.GetEwsClient().FolderExists(info5.Uri, str, out info6);
                                }
                                // Each top-level PST folder is copied as a tree under the
                                // per-import subfolder.
                                foreach (FolderInfo info7 in storage.RootFolder.EnumerateFolders())
                                {
                                    this.ImportFolderTree(this.GetEwsClient().GetMailboxInfo(context.Pair.GetSecond()), info7, info6);
                                }
                                num++;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(StringTable.aso(40042455), StringTable.aso(40015870) + context.Pair.GetSecond(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.DialogResult = DialogResult.None;
                    }
                }
                catch (WebException exception)
                {
                    // A WebException is shown with its own message, and the pair is not counted.
                    MessageBox.Show(exception.Message, StringTable.aso(40037069), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                catch (Exception exception2)
                {
                    // Any other exception is shown unless its message equals one fixed table
                    // string, in which case the pair is skipped without a notice. In both cases
                    // the pair is not counted.
                    if (exception2.Message != StringTable.aso(40041588))
                    {
                        MessageBox.Show(StringTable.aso(40042455), exception2.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            // Written after every pair, skipped ones included, so it always equals num so far.
            this.SetProcessedCount(num);
        }
        // Setting DialogResult to OK closes the window when it is shown modally. None leaves it
        // open, for example when every pair failed or was skipped.
        if (num > 0)
        {
            this.DialogResult = DialogResult.OK;
        }
        else
        {
            this.DialogResult = DialogResult.None;
        }
        // The closing log line is written after the result is set.
        if (this.loggingEnabled)
        {
            StreamWriter writer2 = new StreamWriter(this.GetLogPath(), true);
            try
            {
                writer2.WriteLine(DateTime.Now + StringTable.aso(40041420));
            }
            finally
            {
                if (writer2 != null)
                {
                    ((IDisposable) writer2).Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Matches by substring, so any name that contains one of the three table strings goes to the
    /// contact, calendar or task routine. ImportMailFolder compares the same strings for exact
    /// equality. Everything else is copied as mail, with the mailbox root as the parent.
    /// </summary>
    private void ImportToDefaultFolder(ExchangeMailboxInfo mailboxInfo, FolderInfo folder)
    {
        if (folder.DisplayName.Contains(StringTable.aso(40026158)))
        {
            this.ImportContacts(mailboxInfo, folder);
        }
        else if (folder.DisplayName.Contains(StringTable.aso(40026175)))
        {
            this.ImportCalendar(mailboxInfo, folder);
        }
        else if (folder.DisplayName.Contains(StringTable.aso(40026444)))
        {
            this.ImportTasks(mailboxInfo, folder);
        }
        else
        {
            // Passing the root folder as the parent is what lets ImportMailFolder recognise the
            // top level when it maps one folder name to the Inbox.
            this.ImportMailFolder(mailboxInfo, folder, this.GetEwsClient().GetFolderInfo(mailboxInfo.RootUri));
        }
    }

    /// <summary>
    /// Creates each contact in the mailbox and then moves it to the mailbox's Contacts folder,
    /// handling subfolders recursively with the same mailbox. A failing item is logged and skipped.
    /// A failure outside the item loop ends this folder and its subfolders and returns to the
    /// caller.
    /// </summary>
    private void ImportContacts(ExchangeMailboxInfo mailboxInfo, FolderInfo folder)
    {
        ContactFolderContext class2 = new ContactFolderContext();
        class2.Owner = this;
        class2.Folder = folder;
        // The outer catch ends this folder on any exception, without a message. On the .NET
        // Framework, a ThreadAbortException raised by Cancel is thrown again at the end of such a
        // catch, so cancelling still stops the worker.
        try
        {
            int num = 0;
            // class2.ayg runs on the UI thread before the folder's items are read.
            this.Invoke(new MethodInvoker(class2.ayg));
            // Declared outside the loop so the catch can log a name. If the current item fails
            // before its conversion completes, the name logged is that of the previous contact.
            MapiContact base2 = new MapiContact();
            foreach (MapiMessage mapiMessage in class2.Folder.EnumerateMapiMessages())
            {
                ContactMessageContext class3 = new ContactMessageContext();
                class3.Parent = class2;
                class3.Message = mapiMessage;
                // The status update comes before the demo check, so it runs once more for the item
                // that triggers the break.
                this.Invoke(new MethodInvoker(class3.ayl));
                // num counts every item tried, failed ones included, so in demo mode at most 20
                // items of this folder are attempted. Each subfolder gets its own 20.
                if (this.isDemo && (num >= 20))
                {
                    break;
                }
                try
                {
                    base2 = (MapiContact) class3.Message.ToMapiMessageItem();
                    // CreateContact returns the new item's URI, which MoveItem then uses to place
                    // the item in the mailbox Contacts folder.
                    string uniqueUri = this.GetEwsClient().CreateContact(base2);
                    this.GetEwsClient().MoveItem(uniqueUri, mailboxInfo.ContactsUri);
                    // The step delegate is built on the first successful item and cached on the
                    // folder context, so later items reuse it. Failed items do not advance the
                    // progress bar.
                    this.Invoke(class3.Parent.StepInvoker ?? (class3.Parent.StepInvoker = new MethodInvoker(class3.Parent.ayh)));
                }
                catch (Exception exception)
                {
                    if (this.loggingEnabled)
                    {
                        StreamWriter writer = new StreamWriter(this.GetLogPath(), true);
                        try
                        {
                            // The line records the time, the contact's display name, the item's
                            // zero-based position in the folder and the exception message, joined
                            // by table strings.
                            writer.WriteLine(string.Concat(new object[] { DateTime.Now, StringTable.aso(40015878), base2.NameInfo.DisplayName, StringTable.aso(40041687), num, StringTable.aso(40041726), exception.Message }));
                        }
                        finally
                        {
                            if (writer != null)
                            {
                                ((IDisposable) writer).Dispose();
                            }
                        }
                    }
                }
                num++;
            }
            // class2.ayi runs after the last item and before any subfolder is processed.
            this.Invoke(new MethodInvoker(class2.ayi));
            if (class2.Folder.HasSubFolders)
            {
                foreach (FolderInfo info2 in class2.Folder.EnumerateFolders())
                {
                    this.ImportContacts(mailboxInfo, info2);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Appends each appointment to the mailbox calendar as a TNEF mail message. With the date
    /// filter on, only items whose end day lies in the range are sent. Subfolders go recursively
    /// into the same calendar.
    /// </summary>
    private void ImportCalendar(ExchangeMailboxInfo mailboxInfo, FolderInfo folder)
    {
        CalendarFolderContext class2 = new CalendarFolderContext();
        class2.Owner = this;
        class2.Folder = folder;
        try
        {
            int num = 0;
            this.Invoke(new MethodInvoker(class2.ays));
            // Reassigned only while the date filter is on. With the filter off, the catch logs the
            // Subject of this empty object.
            MapiCalendar base2 = new MapiCalendar();
            foreach (MapiMessage mapiMessage in class2.Folder.EnumerateMapiMessages())
            {
                CalendarMessageContext class3 = new CalendarMessageContext();
                class3.Parent = class2;
                class3.Message = mapiMessage;
                this.Invoke(new MethodInvoker(class3.ayo));
                if (this.isDemo && (num >= 20))
                {
                    break;
                }
                try
                {
                    if (this.filterByDate)
                    {
                        base2 = (MapiCalendar) class3.Message.ToMapiMessageItem();
                        // Items are converted to MapiCalendar only in this branch, to read
                        // EndDate.
                        if ((base2.EndDate.Date >= this.dateFrom.Date) && (base2.EndDate.Date <= this.dateTo.Date))
                        {
                            this.GetEwsClient().AppendMessage(mailboxInfo.CalendarUri, class3.Message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                        }
                    }
                    else
                    {
                        this.GetEwsClient().AppendMessage(mailboxInfo.CalendarUri, class3.Message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                    }
                    // Progress advances for every item that did not throw, including items the
                    // filter left out, so the bar tracks items read rather than items sent.
                    this.Invoke(class3.Parent.StepInvoker ?? (class3.Parent.StepInvoker = new MethodInvoker(class3.Parent.ayt)));
                }
                catch (Exception exception)
                {
                    if (this.loggingEnabled)
                    {
                        StreamWriter writer = new StreamWriter(this.GetLogPath(), true);
                        try
                        {
                            writer.WriteLine(string.Concat(new object[] { DateTime.Now, StringTable.aso(40015927), base2.Subject, StringTable.aso(40041687), num, StringTable.aso(40041726), exception.Message }));
                        }
                        finally
                        {
                            if (writer != null)
                            {
                                ((IDisposable) writer).Dispose();
                            }
                        }
                    }
                }
                num++;
            }
            this.Invoke(new MethodInvoker(class2.ayu));
            if (class2.Folder.HasSubFolders)
            {
                foreach (FolderInfo info2 in class2.Folder.EnumerateFolders())
                {
                    this.ImportCalendar(mailboxInfo, info2);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Rebuilds each PST task as an ExchangeTask, copying its fields one by one, and creates it in
    /// the mailbox Tasks folder. With the date filter on, only tasks due within the range are
    /// created. Subfolders are processed recursively.
    /// </summary>
    private void ImportTasks(ExchangeMailboxInfo mailboxInfo, FolderInfo folder)
    {
        TaskFolderContext class2 = new TaskFolderContext();
        class2.Owner = this;
        class2.Folder = folder;
        try
        {
            int num = 0;
            this.Invoke(new MethodInvoker(class2.ayy));
            MapiTask base2 = new MapiTask();
            foreach (MapiMessage mapiMessage in class2.Folder.EnumerateMapiMessages())
            {
                TaskMessageContext class3 = new TaskMessageContext();
                class3.Parent = class2;
                class3.Message = mapiMessage;
                this.Invoke(new MethodInvoker(class3.azd));
                if (this.isDemo && (num >= 20))
                {
                    break;
                }
                try
                {
                    base2 = (MapiTask) class3.Message.ToMapiMessageItem();
                    ExchangeTask task = new ExchangeTask();
                    task.Subject = base2.Subject;
                    task.Status = base2.Status;
                    task.StartDate = base2.StartDate;
                    task.PercentComplete = (float) base2.PercentComplete;
                    task.Body = base2.Body;
                    task.DueDate = base2.DueDate;
                    task.CompletionDate = base2.DateCompleted;
                    // Each attachment is written to a temporary file, attached from that path and
                    // then deleted. Attachments with the same file name use the same path in turn.
                    foreach (MapiAttachment current in base2.Attachments)
                    {
                        string attachmentPath = Path.GetTempPath() + StringTable.aso(40041083) + Path.GetFileName(current.FileName);
                        current.Save(attachmentPath);
                        task.Attachments.Add(new Attachment(attachmentPath));
                        File.Delete(attachmentPath);
                    }
                    task.ActualWork = base2.ActualEffort;
                    // Recipients become attendees by email address only.
                    foreach (MapiRecipient current2 in base2.Recipients)
                    {
                        task.Attendees.Add(current2.EmailAddress);
                    }
                    task.BillingInformation = base2.Billing;
                    // Companies can be null, so it is checked before copying.
                    if (base2.Companies != null)
                    {
                        foreach (string str in base2.Companies)
                        {
                            task.Companies.Add(str);
                        }
                    }
                    task.Mileage = base2.Mileage;
                    task.ReminderDate = base2.ReminderTime;
                    // The filter reads DueDate from the ExchangeTask built above, which was copied
                    // from the PST task.
                    if (this.filterByDate)
                    {
                        if ((task.DueDate.Date >= this.dateFrom.Date) && (task.DueDate.Date <= this.dateTo.Date))
                        {
                            this.GetEwsClient().CreateTask(mailboxInfo.TasksUri, task);
                        }
                    }
                    else
                    {
                        this.GetEwsClient().CreateTask(mailboxInfo.TasksUri, task);
                    }
                    this.Invoke(class3.Parent.StepInvoker ?? (class3.Parent.StepInvoker = new MethodInvoker(class3.Parent.ayz)));
                }
                catch (Exception exception)
                {
                    if (this.loggingEnabled)
                    {
                        StreamWriter writer = new StreamWriter(this.GetLogPath(), true);
                        try
                        {
                            writer.WriteLine(string.Concat(new object[] { DateTime.Now, StringTable.aso(40015972), base2.Subject, StringTable.aso(40041687), num, StringTable.aso(40041726), exception.Message }));
                        }
                        finally
                        {
                            if (writer != null)
                            {
                                ((IDisposable) writer).Dispose();
                            }
                        }
                    }
                }
                num++;
            }
            this.Invoke(new MethodInvoker(class2.aza));
            if (class2.Folder.HasSubFolders)
            {
                foreach (FolderInfo info2 in class2.Folder.EnumerateFolders())
                {
                    this.ImportTasks(mailboxInfo, info2);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Copies one PST mail folder and its subtree. Exact contact, calendar and task names go to
    /// those routines. Otherwise a target is chosen: the Inbox for one name at root level, a
    /// standard mailbox folder for seven other names, or a folder of the same name under
    /// parentFolder. The items are then appended as TNEF mail, and subfolders are imported under
    /// the target.
    /// </summary>
    private void ImportMailFolder(ExchangeMailboxInfo mailboxInfo, FolderInfo folder, ExchangeFolderInfo parentFolder)
    {
        MailFolderContext class3 = new MailFolderContext();
        class3.Owner = this;
        class3.Folder = folder;
        ExchangeFolderInfo info = new ExchangeFolderInfo();
        string displayName = class3.Folder.DisplayName;
        if (displayName == StringTable.aso(40026158))
        {
            this.ImportContacts(mailboxInfo, class3.Folder);
        }
        else if (displayName == StringTable.aso(40026175))
        {
            this.ImportCalendar(mailboxInfo, class3.Folder);
        }
        else if (displayName == StringTable.aso(40026444))
        {
            this.ImportTasks(mailboxInfo, class3.Folder);
        }
        else
        {
            if (displayName == StringTable.aso(40033919))
            {
                // The Inbox mapping applies only when the parent is the mailbox root. Deeper down,
                // a folder with this name is found or created under its parent.
                if (parentFolder.Uri == mailboxInfo.RootUri)
                {
                    info = this.GetEwsClient().GetFolderInfo(mailboxInfo.InboxUri);
                }
                else if (!this.GetEwsClient().FolderExists(parentFolder.Uri, displayName, out info))
                {
                    info = this.GetEwsClient().CreateFolder(parentFolder.Uri, displayName);
                }
            }
            else if (displayName == StringTable.aso(40033926))
            {
                info = this.GetEwsClient().GetFolderInfo(mailboxInfo.DraftsUri);
            }
            else if (displayName == StringTable.aso(40033907))
            {
                info = this.GetEwsClient().GetFolderInfo(mailboxInfo.OutboxUri);
            }
            else if (displayName == StringTable.aso(40033941))
            {
                info = this.GetEwsClient().GetFolderInfo(mailboxInfo.SentItemsUri);
            }
            else if (displayName == StringTable.aso(40016024))
            {
                info = this.GetEwsClient().GetFolderInfo(mailboxInfo.JunkeMailsUri);
            }
            else if (displayName == StringTable.aso(40041844))
            {
                info = this.GetEwsClient().GetFolderInfo(mailboxInfo.DeletedItemsUri);
            }
            else if (displayName == StringTable.aso(40026177))
            {
                info = this.GetEwsClient().GetFolderInfo(mailboxInfo.NotesUri);
            }
            else if (displayName == StringTable.aso(40026197))
            {
                info = this.GetEwsClient().GetFolderInfo(mailboxInfo.JournalUri);
            }
            else if (this.GetEwsClient().FolderExists(parentFolder.Uri, displayName))
            {
                this.GetEwsClient().FolderExists(parentFolder.Uri, displayName, out info);
            }
            else
            {
                info = this.GetEwsClient().CreateFolder(parentFolder.Uri, displayName);
            }
            try
            {
                int num = 0;
                this.Invoke(new MethodInvoker(class3.SetFolderStatus));
                MailMessage message;
                // This lookup runs for every name and replaces the folder chosen above. info
                // becomes the folder with this display name directly under parentFolder, found or
                // newly created. If the lookup throws, the earlier choice stays.
                try
                {
                    if (this.GetEwsClient().FolderExists(parentFolder.Uri, class3.Folder.DisplayName))
                    {
                        this.GetEwsClient().FolderExists(parentFolder.Uri, class3.Folder.DisplayName, out info);
                    }
                    else
                    {
                        info = this.GetEwsClient().CreateFolder(parentFolder.Uri, class3.Folder.DisplayName);
                    }
                }
                catch (Exception)
                {
                }
                // InitFolderProgress sets the bar's maximum from this folder's item count, or to
                // 20 in demo mode, and sets the value back to 0.
                this.Invoke(new MethodInvoker(class3.InitFolderProgress));
                // Kept outside the loop so the catch can log a subject. When the current item's
                // conversion throws, the subject logged is the previous message's.
                message = new MailMessage();
                foreach (MapiMessage mapiMessage in class3.Folder.EnumerateMapiMessages())
                {
                    MailMessageContext class4 = new MailMessageContext();
                    class4.Parent = class3;
                    class4.Message = mapiMessage;
                    this.Invoke(new MethodInvoker(class4.SetMessageStatus));
                    if (this.isDemo && (num >= 20))
                    {
                        break;
                    }
                    try
                    {
                        // The item is converted first so the date filter can read its Date.
                        message = class4.Message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true });
                        if (this.filterByDate)
                        {
                            if ((message.Date.Date >= this.dateFrom.Date) && (message.Date.Date <= this.dateTo.Date))
                            {
                                this.GetEwsClient().AppendMessage(info.Uri, message);
                            }
                        }
                        else
                        {
                            this.GetEwsClient().AppendMessage(info.Uri, message);
                        }
                        // Items the filter skipped still advance the bar; items that threw do not.
                        this.Invoke(class4.Parent.StepInvoker ?? (class4.Parent.StepInvoker = new MethodInvoker(class4.Parent.StepFolderProgress)));
                    }
                    catch (Exception exception)
                    {
                        if (this.loggingEnabled)
                        {
                            StreamWriter writer = new StreamWriter(this.GetLogPath(), true);
                            try
                            {
                                writer.WriteLine(string.Concat(new object[] { DateTime.Now, StringTable.aso(40041633), displayName, StringTable.aso(40041677), message.Subject, StringTable.aso(40041687), num, StringTable.aso(40041726), exception.Message }));
                            }
                            finally
                            {
                                if (writer != null)
                                {
                                    ((IDisposable) writer).Dispose();
                                }
                            }
                        }
                    }
                    num++;
                }
                // The bar is cleared before recursing, so each subfolder starts from 0.
                this.Invoke(new MethodInvoker(class3.ResetFolderProgress));
                if (class3.Folder.HasSubFolders)
                {
                    // Subfolders take this folder's target as their parent, so the copy keeps the
                    // PST's tree shape.
                    foreach (FolderInfo info2 in class3.Folder.EnumerateFolders())
                    {
                        this.ImportMailFolder(mailboxInfo, info2, info);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Copies a PST folder tree under parentFolder without mapping to standard folders. Each item
    /// becomes a MailMessage according to its folder's ContainerClass: items cast to calendar, note
    /// and task types are saved as MSG, contacts as vCard, journal items with a plain save, and
    /// anything else by TNEF conversion. Each message is appended to the copied folder.
    /// Calendar-class folders go to the mailbox calendar instead when appointmentsToCalendar is
    /// set.
    /// </summary>
    private void ImportFolderTree(ExchangeMailboxInfo mailboxInfo, FolderInfo folder, ExchangeFolderInfo parentFolder)
    {
        MailFolderTreeContext class2 = new MailFolderTreeContext();
        class2.Owner = this;
        class2.Folder = folder;
        ExchangeFolderInfo info = new ExchangeFolderInfo();
        try
        {
            int num = 0;
            this.Invoke(new MethodInvoker(class2.ShowTreeFolderStatus));
            MailMessage message;
            MapiCalendar calendar;
            try
            {
                // A folder is found or created for every PST folder except a calendar-class one
                // when appointmentsToCalendar is set, because those items are sent to the mailbox
                // calendar.
                if (!(class2.Folder.ContainerClass == StringTable.aso(40041737)) || !this.appointmentsToCalendar)
                {
                    if (!this.GetEwsClient().FolderExists(parentFolder.Uri, class2.Folder.DisplayName, out info))
                    {
                        info = this.GetEwsClient().CreateFolder(parentFolder.Uri, class2.Folder.DisplayName);
                    }
                }
            }
            catch (Exception)
            {
            }
            this.Invoke(new MethodInvoker(class2.InitTreeProgress));
            message = new MailMessage();
            // Holds the most recently converted appointment. In calendar-class folders it is the
            // current item when the date filter below reads its EndDate.
            calendar = new MapiCalendar();
            foreach (MapiMessage mapiMessage in class2.Folder.EnumerateMapiMessages())
            {
                MailCalendarItemContext class3 = new MailCalendarItemContext();
                class3.Parent = class2;
                class3.Message = mapiMessage;
                this.Invoke(new MethodInvoker(class3.SetMailCalendarItemStatus));
                if (this.isDemo && (num >= 20))
                {
                    break;
                }
                try
                {
                    if (class3.Parent.Folder.ContainerClass == StringTable.aso(40041737))
                    {
                        calendar = (MapiCalendar) class3.Message.ToMapiMessageItem();
                        // Each converted item is saved to a MemoryStream and the position reset to
                        // 0, so MailMessage.Load reads from the start rather than from the end of
                        // the written data.
                        MemoryStream stream = new MemoryStream();
                        calendar.Save(stream, AppointmentSaveFormat.Msg);
                        stream.Position = 0;
                        message = MailMessage.Load(stream);
                    }
                    else if (class3.Parent.Folder.ContainerClass == StringTable.aso(40041751))
                    {
                        MapiContact contact = (MapiContact) class3.Message.ToMapiMessageItem();
                        MemoryStream stream2 = new MemoryStream();
                        contact.Save(stream2, ContactSaveFormat.VCard);
                        stream2.Position = 0;
                        message = MailMessage.Load(stream2);
                    }
                    else if (class3.Parent.Folder.ContainerClass == StringTable.aso(40041761))
                    {
                        MapiJournal journal = (MapiJournal) class3.Message.ToMapiMessageItem();
                        MemoryStream stream3 = new MemoryStream();
                        journal.Save(stream3);
                        stream3.Position = 0;
                        message = MailMessage.Load(stream3);
                    }
                    else if (class3.Parent.Folder.ContainerClass == StringTable.aso(40041779))
                    {
                        MapiNote note = (MapiNote) class3.Message.ToMapiMessageItem();
                        MemoryStream stream4 = new MemoryStream();
                        note.Save(stream4, NoteSaveFormat.Msg);
                        stream4.Position = 0;
                        message = MailMessage.Load(stream4);
                    }
                    else if (class3.Parent.Folder.ContainerClass == StringTable.aso(40041822))
                    {
                        MapiTask task = (MapiTask) class3.Message.ToMapiMessageItem();
                        MemoryStream stream5 = new MemoryStream();
                        task.Save(stream5, TaskSaveFormat.Msg);
                        stream5.Position = 0;
                        message = MailMessage.Load(stream5);
                    }
                    else
                    {
                        message = class3.Message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true });
                    }
                    // The same ContainerClass test as the first conversion branch, so calendar
                    // holds this item whenever this branch runs.
                    if ((class3.Parent.Folder.ContainerClass == StringTable.aso(40041737)) && this.appointmentsToCalendar)
                    {
                        if (this.filterByDate)
                        {
                            if ((calendar.EndDate.Date >= this.dateFrom.Date) && (calendar.EndDate.Date <= this.dateTo.Date))
                            {
                                // Appointments go to the calendar of the mailbox being imported
                                // into. They are sent as a fresh TNEF conversion of the source
                                // message, not as the MSG round trip built above.
                                this.GetEwsClient().AppendMessage(mailboxInfo.CalendarUri, class3.Message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                            }
                        }
                        else
                        {
                            this.GetEwsClient().AppendMessage(mailboxInfo.CalendarUri, class3.Message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                        }
                    }
                    else if (this.filterByDate)
                    {
                        if ((message.Date.Date >= this.dateFrom.Date) && (message.Date.Date <= this.dateTo.Date))
                        {
                            this.GetEwsClient().AppendMessage(info.Uri, message);
                        }
                    }
                    else
                    {
                        this.GetEwsClient().AppendMessage(info.Uri, message);
                    }
                    // The cached step delegate advances the bar for each item that did not throw.
                    this.Invoke(class3.Parent.StepInvoker ?? (class3.Parent.StepInvoker = new MethodInvoker(class3.Parent.StepTreeProgress)));
                }
                catch (Exception exception)
                {
                    if (this.loggingEnabled)
                    {
                        StreamWriter writer = new StreamWriter(this.GetLogPath(), true);
                        try
                        {
                            writer.WriteLine(string.Concat(new object[] { DateTime.Now, StringTable.aso(40041633), class3.Parent.Folder.DisplayName, StringTable.aso(40041677), message.Subject, StringTable.aso(40041687), num, StringTable.aso(40041726), exception.Message }));
                        }
                        finally
                        {
                            if (writer != null)
                            {
                                ((IDisposable) writer).Dispose();
                            }
                        }
                    }
                }
                num++;
            }
            this.Invoke(new MethodInvoker(class2.ResetTreeProgress));
            if (class2.Folder.HasSubFolders)
            {
                // Subfolders get info as their parent, so the copied tree mirrors the PST.
                foreach (FolderInfo info2 in class2.Folder.EnumerateFolders())
                {
                    this.ImportFolderTree(mailboxInfo, info2, info);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Imports contacts as messages. With useDefaultFolders, each contact goes to the mailbox
    /// Contacts folder as a TNEF mail. Otherwise it is saved as a vCard, loaded as a MailMessage
    /// and appended to a fixed-name subfolder of targetFolderName; both folders are found or
    /// created at the start of every call. No date filter applies, and subfolders go recursively to
    /// the same place.
    /// </summary>
    private void ImportContactsAsMail(ExchangeMailboxInfo mailboxInfo, FolderInfo folder)
    {
        ContactAsMailFolderContext class2 = new ContactAsMailFolderContext();
        class2.Owner = this;
        class2.Folder = folder;
        ExchangeFolderInfo info = new ExchangeFolderInfo();
        ExchangeFolderInfo info2 = new ExchangeFolderInfo();
        try
        {
            int num = 0;
            this.Invoke(new MethodInvoker(class2.InitContactAsMailProgress));
            MapiContact base2;
            // A failure in the folder setup is ignored, and the item loop still runs.
            try
            {
                if (!this.useDefaultFolders)
                {
                    if (!this.GetEwsClient().FolderExists(mailboxInfo.RootUri, this.targetFolderName, out info))
                    {
                        info = this.GetEwsClient().CreateFolder(mailboxInfo.RootUri, this.targetFolderName);
                    }
                    if (!this.GetEwsClient().FolderExists(info.Uri, StringTable.aso(40026158), out info2))
                    {
                        info2 = this.GetEwsClient().CreateFolder(info.Uri, StringTable.aso(40026158));
                    }
                }
            }
            catch (Exception)
            {
            }
            base2 = new MapiContact();
            foreach (MapiMessage mapiMessage in class2.Folder.EnumerateMapiMessages())
            {
                ContactAsMailMessageContext class3 = new ContactAsMailMessageContext();
                class3.Parent = class2;
                class3.Message = mapiMessage;
                this.Invoke(new MethodInvoker(class3.SetContactAsMailStatus));
                if (this.isDemo && (num >= 20))
                {
                    break;
                }
                try
                {
                    // The cast is done on both paths, so the catch can log the contact's display
                    // name even when the TNEF path is used.
                    base2 = (MapiContact) class3.Message.ToMapiMessageItem();
                    if (this.useDefaultFolders)
                    {
                        this.GetEwsClient().AppendMessage(mailboxInfo.ContactsUri, class3.Message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                    }
                    else
                    {
                        MemoryStream stream = new MemoryStream();
                        base2.Save(stream, ContactSaveFormat.VCard);
                        stream.Position = 0;
                        MailMessage message = MailMessage.Load(stream);
                        this.GetEwsClient().AppendMessage(info2.Uri, message);
                    }
                    this.Invoke(class3.Parent.StepInvoker ?? (class3.Parent.StepInvoker = new MethodInvoker(class3.Parent.StepContactAsMailProgress)));
                }
                catch (Exception exception)
                {
                    if (this.loggingEnabled)
                    {
                        StreamWriter writer = new StreamWriter(this.GetLogPath(), true);
                        try
                        {
                            writer.WriteLine(string.Concat(new object[] { DateTime.Now, StringTable.aso(40015878), base2.NameInfo.DisplayName, StringTable.aso(40041687), num, StringTable.aso(40041726), exception.Message }));
                        }
                        finally
                        {
                            if (writer != null)
                            {
                                ((IDisposable) writer).Dispose();
                            }
                        }
                    }
                }
                num++;
            }
            this.Invoke(new MethodInvoker(class2.ResetContactAsMailProgress));
            if (class2.Folder.HasSubFolders)
            {
                foreach (FolderInfo info3 in class2.Folder.EnumerateFolders())
                {
                    this.ImportContactsAsMail(mailboxInfo, info3);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Works like ImportContactsAsMail for appointments. With useDefaultFolders, each item goes to
    /// the mailbox calendar as a TNEF mail; otherwise its MSG form is appended to a fixed-name
    /// subfolder of targetFolderName. When the date filter is on, only items whose end day is in
    /// the range are sent.
    /// </summary>
    private void ImportCalendarAsMail(ExchangeMailboxInfo mailboxInfo, FolderInfo folder)
    {
        CalendarAsMailFolderContext class2 = new CalendarAsMailFolderContext();
        class2.Owner = this;
        class2.Folder = folder;
        ExchangeFolderInfo info = new ExchangeFolderInfo();
        ExchangeFolderInfo info2 = new ExchangeFolderInfo();
        try
        {
            int num = 0;
            this.Invoke(new MethodInvoker(class2.InitCalendarAsMailProgress));
            MapiCalendar calendar;
            try
            {
                if (!this.useDefaultFolders)
                {
                    if (!this.GetEwsClient().FolderExists(mailboxInfo.RootUri, this.targetFolderName, out info))
                    {
                        info = this.GetEwsClient().CreateFolder(mailboxInfo.RootUri, this.targetFolderName);
                    }
                    if (!this.GetEwsClient().FolderExists(info.Uri, StringTable.aso(40026175), out info2))
                    {
                        info2 = this.GetEwsClient().CreateFolder(info.Uri, StringTable.aso(40026175));
                    }
                }
            }
            catch (Exception)
            {
            }
            calendar = new MapiCalendar();
            foreach (MapiMessage mapiMessage in class2.Folder.EnumerateMapiMessages())
            {
                CalendarAsMailMessageContext class3 = new CalendarAsMailMessageContext();
                class3.Parent = class2;
                class3.Message = mapiMessage;
                this.Invoke(new MethodInvoker(class3.SetCalendarAsMailStatus));
                if (this.isDemo && (num >= 20))
                {
                    break;
                }
                try
                {
                    calendar = (MapiCalendar) class3.Message.ToMapiMessageItem();
                    MemoryStream stream = new MemoryStream();
                    // The MSG copy is built for every item but read only on the non-default path,
                    // after the position reset.
                    calendar.Save(stream, AppointmentSaveFormat.Msg);
                    stream.Position = 0;
                    if (this.filterByDate)
                    {
                        if ((calendar.EndDate.Date >= this.dateFrom.Date) && (calendar.EndDate.Date <= this.dateTo.Date))
                        {
                            if (this.useDefaultFolders)
                            {
                                this.GetEwsClient().AppendMessage(mailboxInfo.CalendarUri, class3.Message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                            }
                            else
                            {
                                this.GetEwsClient().AppendMessage(info2.Uri, MailMessage.Load(stream));
                            }
                        }
                    }
                    else if (this.useDefaultFolders)
                    {
                        this.GetEwsClient().AppendMessage(mailboxInfo.CalendarUri, class3.Message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true }));
                    }
                    else
                    {
                        this.GetEwsClient().AppendMessage(info2.Uri, MailMessage.Load(stream));
                    }
                    this.Invoke(class3.Parent.StepInvoker ?? (class3.Parent.StepInvoker = new MethodInvoker(class3.Parent.StepCalendarAsMailProgress)));
                }
                catch (Exception exception)
                {
                    if (this.loggingEnabled)
                    {
                        StreamWriter writer = new StreamWriter(this.GetLogPath(), true);
                        try
                        {
                            writer.WriteLine(string.Concat(new object[] { DateTime.Now, StringTable.aso(40015927), calendar.Subject, StringTable.aso(40041687), num, StringTable.aso(40041726), exception.Message }));
                        }
                        finally
                        {
                            if (writer != null)
                            {
                                ((IDisposable) writer).Dispose();
                            }
                        }
                    }
                }
                num++;
            }
            this.Invoke(new MethodInvoker(class2.ResetCalendarAsMailProgress));
            if (class2.Folder.HasSubFolders)
            {
                foreach (FolderInfo info3 in class2.Folder.EnumerateFolders())
                {
                    this.ImportCalendarAsMail(mailboxInfo, info3);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The network event is static, so the form leaves it when it closes; otherwise the event
    /// would keep the form alive and call Invoke on it after it is gone.
    /// </summary>
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        NetworkChange.NetworkAvailabilityChanged -= new NetworkAvailabilityChangedEventHandler(this.OnNetworkAvailabilityChanged);
        base.OnFormClosed(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a fixed-size window, since its minimum and maximum sizes are equal, with a status
    /// label, a progress bar and pause and cancel buttons. The pause button starts with the running
    /// text that OnPauseClick treats as not paused. The Load handler wired at the end starts the
    /// worker.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager manager = new ComponentResourceManager(typeof(ExchangeImportForm));
        this.pauseButton = new Button();
        this.statusLabel = new Label();
        this.cancelButton = new Button();
        this.progressBar = new ProgressBar();
        base.SuspendLayout();
        this.pauseButton.BackColor = Color.White;
        this.pauseButton.FlatStyle = FlatStyle.Flat;
        this.pauseButton.Font = new Font(StringTable.aso(40030680), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.pauseButton.ForeColor = Color.FromArgb(0x33, 0x33, 0x33);
        this.pauseButton.Location = new Point(0x137, 0x5e);
        this.pauseButton.Name = StringTable.aso(40042160);
        this.pauseButton.Size = new Size(0x69, 0x1f);
        this.pauseButton.TabIndex = 0x22;
        this.pauseButton.Text = StringTable.aso(40042007);
        this.pauseButton.UseVisualStyleBackColor = false;
        this.pauseButton.Click += new EventHandler(this.OnPauseClick);
        this.statusLabel.AutoSize = true;
        this.statusLabel.Font = new Font(StringTable.aso(40031903), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.statusLabel.Location = new Point(14, 12);
        this.statusLabel.MaximumSize = new Size(0x1e5, 0x26);
        this.statusLabel.MinimumSize = new Size(0x1e5, 0x26);
        this.statusLabel.Name = StringTable.aso(40042139);
        this.statusLabel.Size = new Size(0x1e5, 0x26);
        this.statusLabel.TabIndex = 0x21;
        this.statusLabel.Text = StringTable.aso(40016230);
        this.cancelButton.BackColor = Color.White;
        this.cancelButton.FlatStyle = FlatStyle.Flat;
        this.cancelButton.Font = new Font(StringTable.aso(40030680), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.cancelButton.ForeColor = Color.FromArgb(0x33, 0x33, 0x33);
        this.cancelButton.Location = new Point(120, 0x5e);
        this.cancelButton.Name = StringTable.aso(40042102);
        this.cancelButton.Size = new Size(0x69, 0x1f);
        this.cancelButton.TabIndex = 0x20;
        this.cancelButton.Text = StringTable.aso(40042119);
        this.cancelButton.UseVisualStyleBackColor = false;
        this.cancelButton.Click += new EventHandler(this.OnCancelClick);
        this.progressBar.Location = new Point(11, 0x39);
        this.progressBar.Name = StringTable.aso(40042091);
        this.progressBar.Size = new Size(0x1eb, 0x17);
        this.progressBar.TabIndex = 0x1f;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(0x200, 0x89);
        base.Controls.Add(this.pauseButton);
        base.Controls.Add(this.statusLabel);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.progressBar);
        base.Icon = (Icon) manager.GetObject(StringTable.aso(40030858));
        base.MaximizeBox = false;
        this.MaximumSize = new Size(0x210, 0xb0);
        base.MinimizeBox = false;
        this.MinimumSize = new Size(0x210, 0xb0);
        base.Name = StringTable.aso(40016276);
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringTable.aso(40016049);
        base.Load += new EventHandler(this.OnFormLoad);
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Called through Invoke from the network handler. It sets the same text that OnPauseClick
    /// treats as running.
    /// </summary>
    private void SetPauseButtonToPause()
    {
        this.pauseButton.Text = StringTable.aso(40042007);
    }

    /// <summary>
    /// Sets the paused text, so the next pause click resumes the worker.
    /// </summary>
    private void SetPauseButtonToResume()
    {
        this.pauseButton.Text = StringTable.aso(40042034);
    }

    private sealed partial class ImportItemContext
    {
        /// <summary>
        /// Set by ImportAll to the pair being processed before context.ayc is invoked.
        /// </summary>
        public StringPair Pair;
        public ExchangeImportForm Owner;
    }

    private sealed partial class ContactFolderContext
    {
        public ExchangeImportForm Owner;
        public FolderInfo Folder;
        /// <summary>
        /// Null until the folder's first successful item. It then holds the progress-step delegate
        /// that is reused for every later item of the folder.
        /// </summary>
        public MethodInvoker StepInvoker;
    }

    private sealed partial class ContactMessageContext
    {
        /// <summary>
        /// One instance per PST item, linked to its folder context so code run on the UI thread can
        /// reach both.
        /// </summary>
        public MapiMessage Message;
        public ExchangeImportForm.ContactFolderContext Parent;
    }

    private sealed partial class CalendarMessageContext
    {
        public MapiMessage Message;
        public ExchangeImportForm.CalendarFolderContext Parent;
    }

    private sealed partial class CalendarFolderContext
    {
        public ExchangeImportForm Owner;
        public FolderInfo Folder;
        /// <summary>
        /// Cached step delegate, built on the folder's first successful item.
        /// </summary>
        public MethodInvoker StepInvoker;
    }

    private sealed partial class TaskFolderContext
    {
        public ExchangeImportForm Owner;
        public FolderInfo Folder;
        /// <summary>
        /// Cached step delegate, built on the folder's first successful item.
        /// </summary>
        public MethodInvoker StepInvoker;
    }

    private sealed partial class TaskMessageContext
    {
        public MapiMessage Message;
        public ExchangeImportForm.TaskFolderContext Parent;
    }

    /// <summary>
    /// Carries the form and the current PST folder into methods that ImportMailFolder runs on the
    /// UI thread through Invoke. Each call of ImportMailFolder creates one instance.
    /// </summary>
    private sealed class MailFolderContext
    {
        public ExchangeImportForm Owner;
        public FolderInfo Folder;
        /// <summary>
        /// Built on the first successful item and reused for each later one.
        /// </summary>
        public MethodInvoker StepInvoker;

        internal void SetFolderStatus()
        {
            this.Owner.statusLabel.Text = StringTable.aso(40042300) + this.Folder.DisplayName + StringTable.aso(40040983);
        }

        /// <summary>
        /// Example: a folder with 7 items gets a maximum of 7. In demo mode the maximum is 20
        /// whatever the count, matching the loop's limit.
        /// </summary>
        internal void InitFolderProgress()
        {
            if (this.Owner.isDemo)
            {
                this.Owner.progressBar.Maximum = 20;
            }
            else
            {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }
            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = StringTable.aso(40015726) + this.Folder.DisplayName + StringTable.aso(40040983);
        }

        /// <summary>
        /// The guard keeps Value within Maximum, since setting Value above Maximum throws. With a
        /// maximum of 0, as for an empty folder, nothing changes.
        /// </summary>
        internal void StepFolderProgress()
        {
            if (this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)
            {
                this.Owner.progressBar.Value++;
            }
        }

        /// <summary>
        /// Only Value is reset; Maximum stays until the next Init call.
        /// </summary>
        internal void ResetFolderProgress()
        {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed class MailMessageContext
    {
        public MapiMessage Message;
        public ExchangeImportForm.MailFolderContext Parent;

        /// <summary>
        /// Shows the folder name and the subject of the item about to be read.
        /// </summary>
        internal void SetMessageStatus()
        {
            this.Parent.Owner.statusLabel.Text = StringTable.aso(40015752) + this.Parent.Folder.DisplayName + StringTable.aso(40040989) + this.Message.Subject + StringTable.aso(40040983);
        }
    }

    /// <summary>
    /// Plays the same role as MailFolderContext for ImportFolderTree.
    /// </summary>
    private sealed class MailFolderTreeContext
    {
        public ExchangeImportForm Owner;
        public FolderInfo Folder;
        public MethodInvoker StepInvoker;

        internal void ShowTreeFolderStatus()
        {
            this.Owner.statusLabel.Text = StringTable.aso(40042300) + this.Folder.DisplayName + StringTable.aso(40040983);
        }

        /// <summary>
        /// Unlike the other Init methods, this one does not set Value to 0. It relies on
        /// ResetTreeProgress having run at the end of the previous folder, or on the bar's starting
        /// value of 0.
        /// </summary>
        internal void InitTreeProgress()
        {
            if (this.Owner.isDemo)
            {
                this.Owner.progressBar.Maximum = 20;
            }
            else
            {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }
            this.Owner.statusLabel.Text = StringTable.aso(40015726) + this.Folder.DisplayName + StringTable.aso(40040983);
        }

        internal void StepTreeProgress()
        {
            if (this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)
            {
                this.Owner.progressBar.Value++;
            }
        }

        internal void ResetTreeProgress()
        {
            this.Owner.progressBar.Value = 0;
        }
    }

    /// <summary>
    /// Plays the same role for ImportContactsAsMail.
    /// </summary>
    private sealed class ContactAsMailFolderContext
    {
        public ExchangeImportForm Owner;
        public FolderInfo Folder;
        public MethodInvoker StepInvoker;

        internal void InitContactAsMailProgress()
        {
            if (this.Owner.isDemo)
            {
                this.Owner.progressBar.Maximum = 20;
            }
            else
            {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }
            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = StringTable.aso(40015726) + this.Folder.DisplayName + StringTable.aso(40040983);
        }

        /// <summary>
        /// Under this guard, Increment(1) has the same effect as Value++ in the other step methods.
        /// </summary>
        internal void StepContactAsMailProgress()
        {
            if (this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)
            {
                this.Owner.progressBar.Increment(1);
            }
        }

        internal void ResetContactAsMailProgress()
        {
            this.Owner.progressBar.Value = 0;
        }
    }

    /// <summary>
    /// Per-item context for ImportFolderTree; its status line has the same layout as the mail one.
    /// </summary>
    private sealed class MailCalendarItemContext
    {
        public MapiMessage Message;
        public ExchangeImportForm.MailFolderTreeContext Parent;

        internal void SetMailCalendarItemStatus()
        {
            this.Parent.Owner.statusLabel.Text = StringTable.aso(40015752) + this.Parent.Folder.DisplayName + StringTable.aso(40040989) + this.Message.Subject + StringTable.aso(40040983);
        }
    }

    private sealed class ContactAsMailMessageContext
    {
        public MapiMessage Message;
        public ExchangeImportForm.ContactAsMailFolderContext Parent;

        internal void SetContactAsMailStatus()
        {
            this.Parent.Owner.statusLabel.Text = StringTable.aso(40015752) + this.Parent.Folder.DisplayName + StringTable.aso(40040989) + this.Message.Subject + StringTable.aso(40040983);
        }
    }

    /// <summary>
    /// Plays the same role for ImportCalendarAsMail.
    /// </summary>
    private sealed class CalendarAsMailFolderContext
    {
        public ExchangeImportForm Owner;
        public FolderInfo Folder;
        public MethodInvoker StepInvoker;

        internal void InitCalendarAsMailProgress()
        {
            if (this.Owner.isDemo)
            {
                this.Owner.progressBar.Maximum = 20;
            }
            else
            {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }
            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = StringTable.aso(40015726) + this.Folder.DisplayName + StringTable.aso(40040983);
        }

        internal void StepCalendarAsMailProgress()
        {
            if (this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)
            {
                this.Owner.progressBar.Value++;
            }
        }

        internal void ResetCalendarAsMailProgress()
        {
            this.Owner.progressBar.Value = 0;
        }
    }

    /// <summary>
    /// Per-item context for ImportCalendarAsMail, with the same status layout as the others.
    /// </summary>
    private sealed class CalendarAsMailMessageContext
    {
        public MapiMessage Message;
        public ExchangeImportForm.CalendarAsMailFolderContext Parent;

        internal void SetCalendarAsMailStatus()
        {
            this.Parent.Owner.statusLabel.Text = StringTable.aso(40015752) + this.Parent.Folder.DisplayName + StringTable.aso(40040989) + this.Message.Subject + StringTable.aso(40040983);
        }
    }
}
