/*
 * Runs ExportProgressForm modally on a .pst opened read-only, with a folder tree built as the
 * folder window would build it, and then checks the .eml files written into the signed-in
 * mailbox's folders. Mode and option strings come from the string table, so tests choose
 * all-folders or single mode by table id. The tests cover folders of the same name, a label
 * folder, checked-only copying, error paths, a date filter with a log, the trial limit, and
 * signing in through SourceSelectionForm.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Xunit;

/// <summary>
/// ExportProgressForm copying a .pst's folders into the signed-in mailbox, constructed with what
/// FolderExportForm's Start passes once past the licence gate.
/// </summary>
public class MailboxCopyTests
{
    /// <summary>
    /// Inbox has one read and one unread message plus the Projects sub-folder, and Sent Items sits
    /// beside it. The read flag is what the X-Read header check below relies on.
    /// </summary>
    private const string Folders =
        "<folder name=\"Inbox\" class=\"IPF.Note\"><message subject=\"Read one\" from=\"a@example.org\" to=\"b@example.org\" date=\"2024-03-02T09:00:00\" read=\"true\"/>" +
        "<message subject=\"Unread one\" from=\"a@example.org\" to=\"b@example.org\" date=\"2024-04-10T18:30:00\"/>" +
        "<folder name=\"Projects\" class=\"IPF.Note\"><message subject=\"Plan\" date=\"2024-03-15T12:00:00\"/></folder></folder>" +
        "<folder name=\"Sent Items\" class=\"IPF.Note\"><message subject=\"Sent\" date=\"2024-03-03T10:00:00\"/></folder>";

    internal static DialogResult Copy(Workspace work, string pstPath, string mode, string option, Action<TreeView> check = null, bool trial = false,
        bool existing = true, string label = "", bool dates = false, DateTime from = default(DateTime), DateTime to = default(DateTime),
        bool log = false, string destination = "", bool destinationFolder = false)
    {
        using (PersonalStorage pst = PersonalStorage.FromStream(new FileStream(pstPath, FileMode.Open, FileAccess.Read)))
        {
            // The tree is built from the open storage and its path, and check may change its check
            // marks before the form reads them.
            TreeView tree = Workspace.FolderWindowTree(pst, pstPath);
            check?.Invoke(tree);
            ExportProgressForm form = new ExportProgressForm(work.SignIn(), pst, tree, pstPath, mode, option, trial, existing, label, dates, from, to, log, destination, destinationFolder);
            DialogResult result = form.ShowDialog();
            // The worker named MigrationThread is awaited before the using block disposes the
            // storage, so it finishes reading the .pst and writing the mailbox before either
            // happens or the caller asserts.
            DialogWatcher.AwaitWorker(form, "MigrationThread");
            return result;
        }
    }

    private static DialogResult CopyAll(Workspace work, string pstPath, bool trial = false, string label = "", bool dates = false,
        DateTime from = default(DateTime), DateTime to = default(DateTime), bool log = false, string destination = "")
    {
        // All-folders mode, table id 40040196, with option 40040222, copying into existing
        // folders.
        return Copy(work, pstPath, StringTable.aso(40040196), StringTable.aso(40040222), null, trial, true, label, dates, from, to, log, destination);
    }

    [Fact]
    public void AllFoldersLandInTheMailboxFoldersOfTheSameNameWithTheirReadState()
    {
        using (Workspace work = new Workspace())
        {
            Assert.Equal(DialogResult.OK, CopyAll(work, work.Pst("a.pst", Folders)));
            string inbox = Path.Combine(work.Mailbox(), "Inbox");
            Assert.Equal(new[] { "Read one", "Unread one" }, work.Subjects(inbox));
            Assert.Equal(new[] { "Plan" }, work.Subjects(Path.Combine(inbox, "Projects")));
            Assert.Equal(new[] { "Sent" }, work.Subjects(Path.Combine(work.Mailbox(), "Sent Items")));
            // Only the message marked read carries X-Read: true, so the read state is copied with
            // each item.
            Assert.Equal(new[] { "Read one" }, Directory.GetFiles(inbox, "*.eml").Select(f => MimeKit.MimeMessage.Load(f))
                .Where(m => m.Headers["X-Read"] == "true").Select(m => m.Subject));
        }
    }

    [Fact]
    public void AllFoldersWithALabelLandUnderANewFolderOfThatName()
    {
        using (Workspace work = new Workspace())
        {
            string meetings = "<folder name=\"Meetings\" class=\"" + StringTable.aso(40041737) + "\"><message class=\"IPM.Appointment\" subject=\"Review\" end=\"2024-03-05T11:00:00\"/></folder>";
            // With a label, every folder, including the typed Meetings folder, goes under a new
            // folder named Old mail. The mailbox's own Inbox stays empty.
            Assert.Equal(DialogResult.OK, CopyAll(work, work.Pst("a.pst", Folders + meetings), label: "Old mail"));
            string labelled = Path.Combine(work.Mailbox(), "Old mail");
            Assert.Equal(new[] { "Review" }, work.Subjects(Path.Combine(labelled, "Meetings")));
            Assert.Equal(new[] { "Read one", "Unread one" }, work.Subjects(Path.Combine(labelled, "Inbox")));
            Assert.Equal(new[] { "Plan" }, work.Subjects(Path.Combine(labelled, "Inbox", "Projects")));
            Assert.Equal(new[] { "Sent" }, work.Subjects(Path.Combine(labelled, "Sent Items")));
            Assert.Empty(work.Subjects(Path.Combine(work.Mailbox(), "Inbox")));
        }
    }

    [Fact]
    public void SingleModeCopiesOnlyTheCheckedFolders()
    {
        using (Workspace work = new Workspace())
        {
            DialogResult result = Copy(work, work.Pst("a.pst", Folders), StringTable.aso(40040302), StringTable.aso(40040222), tree =>
            {
                tree.Nodes[0].Checked = false;
                // Nodes[0] is the root, so this unchecks it and checks Projects under Inbox.
                // Projects then lands at the top of the mailbox, not under Inbox.
                tree.Nodes[0].Nodes[0].Nodes[0].Checked = true;
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { "Plan" }, work.Subjects(Path.Combine(work.Mailbox(), "Projects")));
            Assert.Empty(work.Subjects(Path.Combine(work.Mailbox(), "Inbox")));
            Assert.Empty(work.Subjects(Path.Combine(work.Mailbox(), "Sent Items")));
        }
    }

    [Fact]
    public void FolderErrorsShowTheErrorDialogAndCopyNothing()
    {
        using (Workspace work = new Workspace())
        {
            Exception networkError = null;
            using (DialogWatcher watcher = new DialogWatcher().On<ErrorDialog>(dialog =>
            {
                dialog.Close();
                ExportProgressForm progress = Application.OpenForms.OfType<ExportProgressForm>().Single();
                // The queued call waits for the worker and, if the progress form is still visible,
                // raises its network handler once with true and then closes it. The ?? keeps the
                // first exception recorded.
                progress.BeginInvoke(new MethodInvoker(() =>
                {
                    DialogWatcher.AwaitWorker(progress, "MigrationThread");
                    if (!progress.Visible)
                        return;
                    networkError = networkError ?? Record.Exception(() => DialogWatcher.NetworkChanged(progress, "NetworkStatusChange", true));
                    progress.Close();
                }));
            }))
            {
                string pst = work.Pst("a.pst", Folders);
                // Three failing setups each must show one ErrorDialog: no existing folders with a
                // destination folder, a label whose path is taken by a file, and single mode with
                // that same label.
                Assert.NotEqual(DialogResult.OK, Copy(work, pst, StringTable.aso(40040196), StringTable.aso(40040222), existing: false, destinationFolder: true));
                File.WriteAllText(Path.Combine(work.Mailbox(), "Blocked"), "a file where the label folder would go");
                Assert.NotEqual(DialogResult.OK, CopyAll(work, pst, label: "Blocked"));
                Copy(work, pst, StringTable.aso(40040302), StringTable.aso(40040222), label: "Blocked");
                Assert.Equal(new[] { "ErrorDialog", "ErrorDialog", "ErrorDialog" }, watcher.Seen);
            }
            Assert.Null(networkError);
            Assert.Empty(Directory.GetFiles(work.Mailbox(), "*.eml", SearchOption.AllDirectories));
            // None of the closed progress forms may still be subscribed to network changes.
            Assert.DoesNotContain(DialogWatcher.NetworkSubscribers(), subscriber => subscriber is ExportProgressForm);
        }
    }

    [Fact]
    public void DateFilterKeepsWholeDaysAtBothEndsAndTheLogGetsItsLinesAndFailedItems()
    {
        using (Workspace work = new Workspace())
        {
            string pst = work.Pst("a.pst", "<folder name=\"Inbox\"><message subject=\"Before\" date=\"2024-02-29T23:59:00\"/>" +
                "<message subject=\"First day late\" date=\"2024-03-01T23:30:00\"/><message subject=\"Last day\" date=\"2024-03-31T23:59:00\"/>" +
                "<message subject=\"After\" date=\"2024-04-01T00:10:00\"/></folder><folder name=\"" + StringTable.aso(40026349) + "\"><message subject=\"Unplaced\"/></folder>");
            string logs = Path.Combine(work.Dir, "logs");
            // The range from noon on 2024-03-01 to 08:00 on 2024-03-31 is widened to whole days.
            // First day late at 23:30 and Last day at 23:59 are kept, while 2024-02-29 23:59 and
            // 2024-04-01 00:10 are dropped.
            Assert.Equal(DialogResult.OK, CopyAll(work, pst, dates: true, from: new DateTime(2024, 3, 1, 12, 0, 0), to: new DateTime(2024, 3, 31, 8, 0, 0), log: true, destination: logs));
            Assert.Equal(new[] { "First day late", "Last day" }, work.Subjects(Path.Combine(work.Mailbox(), "Inbox")));
            // The log is created in work.Dir under a name made of the destination's name, "logs",
            // and table string 40041047.
            string log = Directory.GetFiles(work.Dir, "logs" + StringTable.aso(40041047) + "*").Single();
            string[] lines = File.ReadAllLines(log);
            // The first and last lines must end in the eight characters of table strings 40041388
            // and 40041420.
            Assert.Equal(new[] { StringTable.aso(40041388), StringTable.aso(40041420) }, new[] { lines[0], lines[2] }.Select(l => l.Substring(l.Length - 8)));
            // The middle line names the dateless Unplaced item from the folder named by table
            // string 40026349, with the number 0 between table strings. The log has exactly three
            // lines.
            Assert.Contains(StringTable.aso(40041959) + "Unplaced" + StringTable.aso(40041687) + "0" + StringTable.aso(40041726), lines[1]);
            Assert.Equal(3, lines.Length);
        }
    }

    [Fact]
    public void TrialRunCopiesAtMostTwentyItemsAFolder()
    {
        using (Workspace work = new Workspace())
        {
            string pst = work.Pst("a.pst", "<folder name=\"Inbox\">" + Workspace.Messages(25, "2024-03-02T09:00:00") +
                "<folder name=\"Old\">" + Workspace.Messages(21, "2024-03-02T09:00:00") + "</folder></folder>");
            // The limit applies to each folder, not the run: Inbox's 25 messages and Old's 21 both
            // stop at 20.
            Assert.Equal(DialogResult.OK, CopyAll(work, pst, trial: true));
            Assert.Equal(20, work.Subjects(Path.Combine(work.Mailbox(), "Inbox")).Length);
            Assert.Equal(20, work.Subjects(Path.Combine(work.Mailbox(), "Inbox", "Old")).Length);
        }
    }

    [Fact]
    public void SignInToAnAddressThatIsNoFolderHereIsRefusedAndTheDialogStays()
    {
        using (Workspace work = new Workspace())
        using (DialogWatcher watcher = new DialogWatcher().OnMessageBox())
        {
            SourceSelectionForm signIn = new SourceSelectionForm();
            watcher.On<SourceSelectionForm>(form =>
            {
                // The .invalid domain cannot resolve, so the connection fails, the message box
                // shows, and the form stays open for a second try.
                DialogWatcher.Find<TextBox>(form, "txtServer").Text = "https://outlook.example.invalid/EWS/Exchange.asmx";
                DialogWatcher.Find<TextBox>(form, "txtUser").Text = "bob@example.org";
                DialogWatcher.Find<Button>(form, "btnOk").PerformClick();
                Assert.True(form.Visible);
                DialogWatcher.Find<TextBox>(form, "txtServer").Text = work.Server;
                DialogWatcher.Find<Button>(form, "btnOk").PerformClick();
            });
            Assert.Equal(DialogResult.OK, signIn.ShowDialog());
            Assert.Equal(new[] { "SourceSelectionForm", "MessageBox:Unable to connect to the remote server https://outlook.example.invalid/EWS/Exchange.asmx" }, watcher.Seen);
            // Signing in against the workspace server gives a client whose mailbox root is the
            // server folder joined with the user name.
            Assert.Equal(Path.Combine(work.Server, "bob@example.org"), signIn.GetClient().MailboxInfo.RootUri);
        }
    }
}
