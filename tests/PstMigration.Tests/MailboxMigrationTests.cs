/*
 * Builds a MailboxMigrationForm over one .pst paired with one mailbox user, and checks
 * ProcessedCount, DialogResult and the .eml subjects that Workspace.Subjects finds under the
 * server's mailbox folders. The first two tests call the private StartMigration directly and check
 * the results as soon as it returns. The third test instead shows the form, so its own Load
 * handler starts the worker thread kept in field "t". It then pauses and stops that worker, calls
 * the network-availability handler after a finished run, and checks that the closed form is gone
 * from NetworkChange's subscribers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;
using Xunit;

/// <summary>MailboxMigrationForm, the import dialog under its other name, with its worker run as its Load handler runs it.</summary>
public class MailboxMigrationTests
{
    /// <summary>
    /// Passes the .pst path as the pair's first string and the mailbox user as its second. Only
    /// resume, destination and the calendar and contact selections vary; the other flags stay
    /// false, and both dates are today.
    /// </summary>
    private static MailboxMigrationForm Form(IEWSClient client, string pst, bool resume, string destination, bool calendars = false, bool contacts = false)
    {
        StringPair pair = new StringPair();
        pair.SetFirst(pst);
        pair.SetSecond("bob@example.org");
        return new MailboxMigrationForm(client, new List<StringPair> { pair }, false, resume, destination, false, DateTime.Today, DateTime.Today, false, string.Empty, calendars, contacts, false);
    }

    private static MailboxMigrationForm Migrate(IEWSClient client, string pst, bool resume, string destination = "", bool calendars = false, bool contacts = false)
    {
        MailboxMigrationForm form = Form(client, pst, resume, destination, calendars, contacts);
        // Reading Handle creates the window handle without showing the form, so the form has one
        // even though Show and its Load handler never run.
        Assert.NotEqual(IntPtr.Zero, form.Handle);
        // Runs the migration without Load; any exception it throws arrives wrapped in a
        // TargetInvocationException.
        typeof(MailboxMigrationForm).GetMethod("StartMigration", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        return form;
    }

    [Fact]
    public void ResumeCopiesIntoTheMailboxFoldersOrUnderTheDestinationConvertingTypedFolders()
    {
        using (Workspace work = new Workspace())
        {
            string pst = work.Pst("a.pst", ImportTests.Folders);
            // With no destination, items go into the mailbox folders of the same name, and
            // Projects stays nested under Inbox.
            MailboxMigrationForm form = Migrate(work.SignIn(), pst, true);
            Assert.Equal(1, form.ProcessedCount);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(new[] { "Hello" }, work.Subjects(Path.Combine(work.Mailbox(), "Inbox")));
            Assert.Equal(new[] { "Plan" }, work.Subjects(Path.Combine(work.Mailbox(), "Inbox", "Projects")));
            Assert.Equal(new[] { "Offsite", "Review" }, work.Subjects(Path.Combine(work.Mailbox(), "Calendar")));
            // With a destination, each file gets its own folder under it, named from the .pst base
            // name "a", an underscore, the current UTC long date and a table string.
            Migrate(work.SignIn(), pst, true, "Imported");
            string perFile = Path.Combine(work.Mailbox(), "Imported", "a_" + DateTime.UtcNow.ToLongDateString() + StringTable.aso(40026134));
            Assert.Equal(new[] { "Offsite", "Review" }, work.Subjects(Path.Combine(perFile, "Calendar")));
            Assert.Equal(new[] { "Ann Lee" }, work.Subjects(Path.Combine(perFile, "Contacts")));
        }
    }

    [Fact]
    public void CalendarAndContactSelectionsCopyOnlyThoseFolders()
    {
        using (Workspace work = new Workspace())
        {
            string pst = work.Pst("a.pst", ImportTests.Folders);
            // Selecting calendars and contacts fills only Calendar and Contacts. The Inbox check
            // passes whether or not that folder exists, since Subjects gives an empty array for a
            // missing folder.
            Assert.Equal(1, Migrate(work.SignIn(), pst, true, calendars: true, contacts: true).ProcessedCount);
            Assert.Equal(new[] { "Offsite", "Review" }, work.Subjects(Path.Combine(work.Mailbox(), "Calendar")));
            Assert.Equal(new[] { "Ann" }, work.Subjects(Path.Combine(work.Mailbox(), "Contacts")));
            Assert.Empty(work.Subjects(Path.Combine(work.Mailbox(), "Inbox")));
            // Without resume, the selected folders land directly under "Imported", with no
            // per-file folder between.
            Migrate(work.SignIn(), pst, false, "Imported", calendars: true, contacts: true);
            Assert.Equal(new[] { "Offsite", "Review" }, work.Subjects(Path.Combine(work.Mailbox(), "Imported", "Calendar")));
            Assert.Equal(new[] { "Ann Lee" }, work.Subjects(Path.Combine(work.Mailbox(), "Imported", "Contacts")));
        }
    }

    [Fact]
    public void StopEndsAPausedWorkerAndANetworkReturnAfterTheEndIsHarmless()
    {
        using (Workspace work = new Workspace())
        {
            // Two thousand messages keep the worker running long enough to be paused and stopped
            // mid-run.
            MailboxMigrationForm busy = Form(work.SignIn(), work.Pst("big.pst", "<folder name=\"Inbox\">" + Workspace.Messages(2000, "2024-03-02T09:00:00") + "</folder>"), true, "");
            busy.Show();
            ProgressBar bar = DialogWatcher.Find<ProgressBar>(busy, "pbrFiles");
            // DoEvents lets the worker's progress updates reach the bar; without pumping, the loop
            // would never see the value rise.
            while (bar.Value < 10)
                Application.DoEvents();
            // The thread is captured before stopping, so the assertion checks this worker even if
            // the field is later replaced.
            Thread worker = (Thread)DialogWatcher.Field(busy, "t");
            DialogWatcher.Find<Button>(busy, "btnResume").PerformClick();
            DialogWatcher.Find<Button>(busy, "btnStop").PerformClick();
            DialogWatcher.AwaitWorker(busy, "t");
            Assert.False(worker.IsAlive);
            Assert.Equal(DialogResult.Abort, busy.DialogResult);

            MailboxMigrationForm done = Form(work.SignIn(), work.Pst("a.pst", ImportTests.Folders), true, "");
            done.Show();
            DialogWatcher.AwaitWorker(done, "t");
            // The worker has already ended here, and the handler must not throw.
            Assert.Null(Record.Exception(() => DialogWatcher.NetworkChanged(done, "NetworkChange_NetworkAvailabilityChanged", true)));
            done.Close();
            // After Close, no MailboxMigrationForm may stay among the handlers that NetworkChange
            // calls.
            Assert.DoesNotContain(DialogWatcher.NetworkSubscribers(), subscriber => subscriber is MailboxMigrationForm);
        }
    }
}
