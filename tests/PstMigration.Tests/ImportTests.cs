/*
 * Drives ExchangeImportForm, which imports whole .pst files into mailboxes, both through the
 * program's entry point and by calling its private ImportAll directly. A Workspace writes the .pst
 * files from folder markup such as Folders and signs in a client whose mailboxes are folders on
 * disk, so each test reads the results back as subjects of the files under Mailbox(). The form's
 * flags choose the mailbox's own folders or a target folder, calendars, contacts or appointments
 * only, a date range, a trial limit and a log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;
using Xunit;

/// <summary>ExchangeImportForm importing whole .pst files into mailboxes, behind its licence check.</summary>
public class ImportTests
{
    /// <summary>
    /// Inbox holds one message and the Projects sub-folder, Calendar holds two appointments ending
    /// on 2024-03-05 and 2024-04-01, and Contacts holds one contact whose subject Ann differs from
    /// its name Ann Lee. These differences let the tests tell which field a conversion used.
    /// </summary>
    internal const string Folders =
        "<folder name=\"Inbox\" standard=\"Inbox\"><message subject=\"Hello\" date=\"2024-03-02T09:00:00\"/>" +
        "<folder name=\"Projects\"><message subject=\"Plan\" date=\"2024-03-15T12:00:00\"/></folder></folder>" +
        "<folder name=\"Calendar\" class=\"IPF.Appointment\" standard=\"Appointments\"><message class=\"IPM.Appointment\" subject=\"Review\" end=\"2024-03-05T11:00:00\"/>" +
        "<message class=\"IPM.Appointment\" subject=\"Offsite\" end=\"2024-04-01T00:10:00\"/></folder>" +
        "<folder name=\"Contacts\" class=\"IPF.Contact\" standard=\"Contacts\"><message class=\"IPM.Contact\" subject=\"Ann\" name=\"Ann Lee\" email=\"ann@example.org\"/></folder>";

    private static StringPair Pair(string pst, string mailbox)
    {
        StringPair pair = new StringPair();
        pair.SetFirst(pst);
        pair.SetSecond(mailbox);
        return pair;
    }

    /// <summary>
    /// The optional parameters follow the constructor's order, so each test names only the flags it
    /// changes. The defaults are a licensed run into the mailbox's own folders with no date filter,
    /// no log and no typed-only import.
    /// </summary>
    private static ExchangeImportForm Import(IEWSClient client, List<StringPair> pairs, bool demo = false, bool own = true, string target = "",
        bool dates = false, DateTime from = default(DateTime), DateTime to = default(DateTime), bool log = false, string logDirectory = "",
        bool calendars = false, bool contacts = false, bool appointments = false)
    {
        ExchangeImportForm form = new ExchangeImportForm(client, pairs, demo, own, target, dates, from, to, log, logDirectory, calendars, contacts, appointments);
        // Reading Handle creates the window handle without showing the form. The form needs the
        // handle before it can marshal calls onto its thread.
        Assert.NotEqual(IntPtr.Zero, form.Handle);
        // The private ImportAll is called on the test thread by reflection. The form's own window
        // is never shown.
        typeof(ExchangeImportForm).GetMethod("ImportAll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        return form;
    }

    [Fact]
    public void StartWithTwoPairsSignsInAndTheLicenceCheckRefuses()
    {
        ExchangeImportForm import = null;
        Exception networkError = null;
        using (Workspace work = new Workspace())
        using (DialogWatcher watcher = new DialogWatcher()
            .On<SourceSelectionForm>(form =>
            {
                DialogWatcher.Find<TextBox>(form, "txtServer").Text = work.Server;
                DialogWatcher.Find<TextBox>(form, "txtUser").Text = "admin@example.org";
                DialogWatcher.Find<Button>(form, "btnOk").PerformClick();
            })
            .On<ActivationForm>(form => DialogWatcher.Find<Button>(form, "btnOk").PerformClick())
            .On<DemoNoticeForm>(form =>
            {
                DialogWatcher.Find<Button>(form, "btnOk").PerformClick();
                import = Application.OpenForms.OfType<ExchangeImportForm>().Single();
                import.BeginInvoke(new MethodInvoker(() =>
                {
                    DialogWatcher.AwaitWorker(import, "workerThread");
                    // Record.Exception keeps an exception thrown inside the queued call, which
                    // would not otherwise reach the test, so it can be asserted after the run
                    // ends.
                    networkError = Record.Exception(() => DialogWatcher.NetworkChanged(import, "OnNetworkAvailabilityChanged", true));
                    import.Close();
                }));
            }))
        {
            // The arguments alternate .pst path and mailbox, giving two pairs: a.pst for bob and
            // b.pst for ann.
            int result = (int)typeof(ExchangeImportForm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { work.Pst("a.pst", Folders), "bob@example.org", work.Pst("b.pst", Folders), "ann@example.org" } });
            Assert.Equal(0, result);
            Assert.Equal(new[] { "SourceSelectionForm", "ActivationForm", "DemoNoticeForm" }, watcher.Seen);
            // The licence refusal leaves no imported item anywhere on the server.
            Assert.Empty(Directory.GetFiles(work.Server, "*.eml", SearchOption.AllDirectories));
            Assert.Null(networkError);
            // Once the form is closed it must no longer be subscribed to network changes.
            Assert.DoesNotContain(import, DialogWatcher.NetworkSubscribers());
        }
    }

    [Fact]
    public void OwnFoldersImportEachFileIntoItsMailboxFoldersOfTheSameName()
    {
        using (Workspace work = new Workspace())
        {
            string second = work.Pst("b.pst", "<folder name=\"Inbox\"><message subject=\"For Ann\" date=\"2024-03-02T09:00:00\"/></folder>");
            // The client is signed in as admin, yet each file's items land in the mailbox named in
            // its pair. Mailbox() with no argument is bob's, and b.pst goes to ann.
            ExchangeImportForm form = Import(work.SignIn("admin@example.org"), new List<StringPair> { Pair(work.Pst("a.pst", Folders), "bob@example.org"), Pair(second, "ann@example.org") });
            Assert.Equal(DialogResult.OK, form.DialogResult);
            // Both pairs were processed, so the count is 2 and the result is OK.
            Assert.Equal(2, form.GetProcessedCount());
            Assert.Equal(new[] { "Hello" }, work.Subjects(Path.Combine(work.Mailbox(), "Inbox")));
            Assert.Equal(new[] { "Plan" }, work.Subjects(Path.Combine(work.Mailbox(), "Inbox", "Projects")));
            Assert.Equal(new[] { "Offsite", "Review" }, work.Subjects(Path.Combine(work.Mailbox(), "Calendar")));
            Assert.Equal(new[] { "For Ann" }, work.Subjects(Path.Combine(work.Mailbox("ann@example.org"), "Inbox")));
        }
    }

    [Fact]
    public void TargetFolderHoldsOneFolderPerFileReusedTheSameDay()
    {
        using (Workspace work = new Workspace())
        {
            string pst = work.Pst("a.pst", Folders);
            // The per-file folder under the target is the file name without its extension, a, then
            // table string 40026143, today's long UTC date and table string 40026134.
            string perFile = Path.Combine(work.Mailbox(), "Imported", "a" + StringTable.aso(40026143) + DateTime.UtcNow.ToLongDateString() + StringTable.aso(40026134));
            Import(work.SignIn(), new List<StringPair> { Pair(pst, "bob@example.org") }, own: false, target: "Imported");
            Assert.Equal(DialogResult.OK, Import(work.SignIn(), new List<StringPair> { Pair(pst, "bob@example.org") }, own: false, target: "Imported").DialogResult);
            // Going one level further down from the per-file folders gives just Calendar, Contacts
            // and Inbox, with no repeats. So the second import on the same day reused the same
            // per-file folder, which is why each subject below appears twice.
            Assert.Equal(new[] { "Calendar", "Contacts", "Inbox" }, Directory.GetDirectories(Path.Combine(work.Mailbox(), "Imported")).SelectMany(Directory.GetDirectories).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { "Hello", "Hello" }, work.Subjects(Path.Combine(perFile, "Inbox")));
            Assert.Equal(new[] { "Plan", "Plan" }, work.Subjects(Path.Combine(perFile, "Inbox", "Projects")));
        }
    }

    [Fact]
    public void TargetFolderImportConvertsTypedFoldersAndSendsAppointmentsToTheTargetMailboxCalendar()
    {
        using (Workspace work = new Workspace())
        {
            // The folder classes come from table ids 40041737 and 40041751. The items are typed as
            // an appointment and a contact.
            string pst = work.Pst("a.pst", "<folder name=\"Meetings\" class=\"" + StringTable.aso(40041737) + "\"><message class=\"IPM.Appointment\" subject=\"Review\" end=\"2024-03-05T11:00:00\"/></folder>" +
                "<folder name=\"People\" class=\"" + StringTable.aso(40041751) + "\"><message class=\"IPM.Contact\" subject=\"Ann\" name=\"Ann Lee\" email=\"ann@example.org\"/></folder>");
            string perFile = Path.Combine(work.Mailbox(), "Imported", "a" + StringTable.aso(40026143) + DateTime.UtcNow.ToLongDateString() + StringTable.aso(40026134));
            Import(work.SignIn("admin@example.org"), new List<StringPair> { Pair(pst, "bob@example.org") }, own: false, target: "Imported");
            Assert.Equal(new[] { "Review" }, work.Subjects(Path.Combine(perFile, "Meetings")));
            // The converted contact is stored under its name, Ann Lee, not under its subject Ann.
            Assert.Equal(new[] { "Ann Lee" }, work.Subjects(Path.Combine(perFile, "People")));
            // With appointments set, the appointment goes to the Calendar of the pair's mailbox,
            // bob. The signed-in admin's Calendar stays empty.
            Import(work.SignIn("admin@example.org"), new List<StringPair> { Pair(pst, "bob@example.org") }, own: false, target: "Imported", appointments: true);
            Assert.Equal(new[] { "Review" }, work.Subjects(Path.Combine(work.Mailbox(), "Calendar")));
            Assert.Empty(work.Subjects(Path.Combine(work.Mailbox("admin@example.org"), "Calendar")));
        }
    }

    [Fact]
    public void CalendarsOnlyImportTheAppointmentsUnderTheTargetFolder()
    {
        using (Workspace work = new Workspace())
        {
            Import(work.SignIn(), new List<StringPair> { Pair(work.Pst("a.pst", Folders), "bob@example.org") }, own: false, target: "Imported", calendars: true);
            // Calendars-only with a target creates just one folder under Imported, named by table
            // string 40026175, with no per-file folder. Both appointments go into it, and Inbox
            // gets nothing.
            Assert.Equal(new[] { StringTable.aso(40026175) }, Directory.GetDirectories(Path.Combine(work.Mailbox(), "Imported")).Select(Path.GetFileName));
            Assert.Equal(new[] { "Offsite", "Review" }, work.Subjects(Path.Combine(work.Mailbox(), "Imported", StringTable.aso(40026175))));
            Assert.Empty(work.Subjects(Path.Combine(work.Mailbox(), "Inbox")));
        }
    }

    [Fact]
    public void ContactsOnlyImportVCardMessagesAndLogTheItemsThatFail()
    {
        using (Workspace work = new Workspace())
        {
            string pst = work.Pst("a.pst", "<folder name=\"Contacts\" class=\"IPF.Contact\" standard=\"Contacts\"><message class=\"IPM.Contact\" subject=\"Ann\" name=\"Ann Lee\" email=\"ann@example.org\"/>" +
                "<message subject=\"Stray mail\"/></folder>");
            string logs = Path.Combine(work.Dir, "logs");
            // The log directory acts as a name prefix. The log file is created in work.Dir under a
            // name that starts with "logs" and table string 40015777, not inside the logs folder.
            Import(work.SignIn(), new List<StringPair> { Pair(pst, "bob@example.org") }, own: false, target: "Imported", contacts: true, log: true, logDirectory: logs);
            // Only the IPM.Contact item becomes a card in the 40026158 folder. The stray message
            // without a class is not imported.
            string[] cards = Directory.GetFiles(Path.Combine(work.Mailbox(), "Imported", StringTable.aso(40026158)), "*.eml");
            MimeKit.MimeMessage card = MimeKit.MimeMessage.Load(cards.Single());
            Assert.Equal("Ann Lee", card.Subject);
            // The card's single attachment is a vCard text part whose FN line carries the
            // contact's name.
            Assert.Contains("FN:Ann Lee", ((MimeKit.TextPart)card.Attachments.Single()).Text);
            string[] log = File.ReadAllLines(Directory.GetFiles(work.Dir, "logs" + StringTable.aso(40015777) + "*").Single());
            Assert.EndsWith(StringTable.aso(40015816), log[0]);
            // The first and last lines end with fixed table strings. The middle line names Ann Lee
            // and holds the number 1 between three table strings.
            Assert.Contains(StringTable.aso(40015878) + "Ann Lee" + StringTable.aso(40041687) + "1" + StringTable.aso(40041726), log[1]);
            Assert.EndsWith(StringTable.aso(40041420), log[2]);
        }
    }

    [Fact]
    public void CalendarsAndContactsWithOwnFoldersGoToTheMailboxCalendarAndContacts()
    {
        using (Workspace work = new Workspace())
        {
            ExchangeImportForm form = Import(work.SignIn(), new List<StringPair> { Pair(work.Pst("a.pst", Folders), "bob@example.org") }, calendars: true, contacts: true);
            // One pair gives a processed count of 1. In own-folder mode, calendars and contacts go
            // to the mailbox's Calendar and Contacts, and the contact keeps its subject Ann.
            Assert.Equal(1, form.GetProcessedCount());
            Assert.Equal(new[] { "Offsite", "Review" }, work.Subjects(Path.Combine(work.Mailbox(), "Calendar")));
            Assert.Equal(new[] { "Ann" }, work.Subjects(Path.Combine(work.Mailbox(), "Contacts")));
            Assert.Empty(work.Subjects(Path.Combine(work.Mailbox(), "Inbox")));
        }
    }

    [Fact]
    public void DateFilterKeepsCalendarEndDatesAndMessageDatesInRange()
    {
        using (Workspace work = new Workspace())
        {
            string pst = work.Pst("a.pst", Folders);
            // The range starts at 18:00 on 2024-03-02. Review ends on 2024-03-05 and is kept,
            // while Offsite ends at 00:10 on 2024-04-01 and is dropped, so appointments are
            // filtered by their end date.
            DateTime from = new DateTime(2024, 3, 2, 18, 0, 0), to = new DateTime(2024, 3, 31);
            Import(work.SignIn(), new List<StringPair> { Pair(pst, "bob@example.org") }, own: false, target: "Imported", calendars: true, dates: true, from: from, to: to);
            Assert.Equal(new[] { "Review" }, work.Subjects(Path.Combine(work.Mailbox(), "Imported", StringTable.aso(40026175))));
            // Starting on 2024-03-03 drops Hello, dated 2024-03-02 09:00, but keeps Plan from
            // 2024-03-15. The first import was calendars-only, so Inbox was still empty before
            // this one.
            Import(work.SignIn(), new List<StringPair> { Pair(pst, "bob@example.org") }, dates: true, from: new DateTime(2024, 3, 3), to: to);
            Assert.Empty(work.Subjects(Path.Combine(work.Mailbox(), "Inbox")));
            Assert.Equal(new[] { "Plan" }, work.Subjects(Path.Combine(work.Mailbox(), "Inbox", "Projects")));
        }
    }

    [Fact]
    public void TrialImportsAtMostTwentyItemsAFolder()
    {
        using (Workspace work = new Workspace())
        {
            // 23 messages in one folder with demo set leave exactly 20 in Inbox.
            string pst = work.Pst("a.pst", "<folder name=\"Inbox\">" + Workspace.Messages(23, "2024-03-02T09:00:00") + "</folder>");
            Import(work.SignIn(), new List<StringPair> { Pair(pst, "bob@example.org") }, demo: true);
            Assert.Equal(20, work.Subjects(Path.Combine(work.Mailbox(), "Inbox")).Length);
        }
    }

    [Fact]
    public void PairsThatCannotBeImportedShowTheirMessageAndTheOthersGoOn()
    {
        using (Workspace work = new Workspace())
        using (DialogWatcher watcher = new DialogWatcher().OnMessageBox())
        {
            string pst = work.Pst("a.pst", Folders);
            // The pair with no .pst path and the pair with no mailbox each show message 40042305
            // and are skipped. The third pair still imports, so the count is 1 and the result is
            // OK.
            ExchangeImportForm form = Import(work.SignIn(), new List<StringPair> { Pair("", "ann@example.org"), Pair(pst, ""), Pair(pst, "bob@example.org") });
            Assert.Equal(1, form.GetProcessedCount());
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(new[] { "Hello" }, work.Subjects(Path.Combine(work.Mailbox(), "Inbox")));
            // With no client, the form shows message 40042455 and leaves DialogResult at None.
            Assert.Equal(DialogResult.None, Import(null, new List<StringPair> { Pair(pst, "bob@example.org") }).DialogResult);
            Assert.Equal(new[] { "MessageBox:" + StringTable.aso(40042305), "MessageBox:" + StringTable.aso(40042305), "MessageBox:" + StringTable.aso(40042455) }, watcher.Seen);
        }
    }
}
