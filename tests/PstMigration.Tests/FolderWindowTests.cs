/*
 * Runs the program's entry point with command-line arguments and answers the windows it opens
 * through DialogWatcher handlers, which fill fields, click buttons or close each form of the named
 * type as it appears. The tests check the exit code, the folders the folder window's tree shows
 * for sample.pst, the usage text printed with no arguments, and which windows follow the Start
 * button. watcher.Seen gives the order in which the forms and message boxes appeared, so the
 * sequences asserted here also prove which windows were never opened.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>The start with one .pst: the folder window, its Start checks and the licence gate.</summary>
public class FolderWindowTests
{
    /// <summary>
    /// sample.pst is looked up in the folder the test assembly was loaded from, so it has to be
    /// copied to the test output.
    /// </summary>
    private static readonly string SamplePst = Path.Combine(Path.GetDirectoryName(typeof(FolderWindowTests).Assembly.Location), "sample.pst");

    private static int Start(params string[] args)
    {
        // The args array is wrapped in an object array so the entry point gets it as its one
        // string[] parameter instead of having it spread into separate arguments; the cast to int
        // is the exit code.
        return (int)typeof(FolderExportForm).Assembly.EntryPoint.Invoke(null, new object[] { args });
    }

    [Fact]
    public void StartShowsTheFoldersOfThePstAndBackClosesIt()
    {
        string[] shown = null;
        using (DialogWatcher watcher = new DialogWatcher().On<FolderExportForm>(window =>
        {
            TreeView tree = DialogWatcher.Find<TreeView>(window, "treeView1");
            // Only two levels are flattened: each child of the root node, followed by that child's
            // own children. Deeper folders would not appear, so Projects comes right after Inbox
            // and before Sent Items.
            shown = tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>()))
                .Select(n => n.Name + "|" + n.Text + "|" + n.Tag).ToArray();
            DialogWatcher.Find<Button>(window, "btnBack").PerformClick();
        }))
            Assert.Equal(0, Start(SamplePst));
        // Each row is Name|Text|Tag. The text adds the item count in brackets, and the tag is a
        // slash-joined path of sibling indices, so Projects, the first folder under the first
        // folder, has the tag 0/0.
        Assert.Equal(new[] { "Inbox|Inbox (2)|0", "Projects|Projects (1)|0/0", "Sent Items|Sent Items (1)|1", "Calendar|Calendar (1)|2", "Contacts|Contacts (1)|3" }, shown);
    }

    [Fact]
    public void StartWithNoArgumentsPrintsTheUsage()
    {
        StringWriter output = new StringWriter();
        TextWriter console = System.Console.Out;
        // Console output is swapped for a StringWriter so the usage line can be read back. The
        // finally block puts the real writer back even when the assert fails.
        System.Console.SetOut(output);
        try
        {
            Assert.Equal(1, Start());
        }
        finally
        {
            System.Console.SetOut(console);
        }
        // No arguments give exit code 1 and a message that begins with the usage line.
        Assert.StartsWith("usage: PstMigration.exe <file.pst>", output.ToString());
    }

    [Fact]
    public void LicenceGateRefusesTheKeyAndNothingIsCopied()
    {
        using (Workspace work = new Workspace())
        using (DialogWatcher watcher = new DialogWatcher()
            .On<ActivationForm>(form =>
            {
                DialogWatcher.Find<TextBox>(form, "txtKey").Text = "ABCD-EFGH-IJKL";
                DialogWatcher.Find<Button>(form, "btnOk").PerformClick();
            })
            .On<DemoNoticeForm>(form => DialogWatcher.Find<Button>(form, "btnOk").PerformClick())
            .On<SourceSelectionForm>(form => form.Close())
            .On<FolderExportForm>(window =>
            {
                DialogWatcher.Find<CheckBox>(window, "chkSepFile").Checked = false;
                DialogWatcher.Find<Button>(window, "btnMigrate").PerformClick();
                DialogWatcher.Find<Button>(window, "btnBack").PerformClick();
            }))
        {
            Assert.Equal(0, Start(SamplePst));
            // The SourceSelectionForm handler is registered but never runs. After the key is
            // refused and the demo notice is confirmed, no sign-in window opens.
            Assert.Equal(new[] { "FolderExportForm", "ActivationForm", "DemoNoticeForm" }, watcher.Seen);
            // Nothing was written under the workspace's server folder, so refusing the licence
            // copies nothing.
            Assert.Empty(Directory.GetFileSystemEntries(work.Server));
        }
    }

    [Fact]
    public void StartRefusesAnEmptySelectionEvenAfterAStartAndAnEmptyLabel()
    {
        // The ActivationForm is closed without entering a key, and message boxes are confirmed
        // automatically, so every Start click either stops at a check or opens a window that the
        // seen list records.
        using (DialogWatcher watcher = new DialogWatcher().OnMessageBox().On<ActivationForm>(form => form.Close())
            .On<FolderExportForm>(window =>
            {
                DialogWatcher.Find<CheckBox>(window, "chkSepFile").Checked = false;
                DialogWatcher.Find<Button>(window, "btnMigrate").PerformClick();
                DialogWatcher.Find<RadioButton>(window, "rbtnSingle").Checked = true;
                DialogWatcher.Find<Button>(window, "btnMigrate").PerformClick();
                DialogWatcher.Find<RadioButton>(window, "rdNewlocation").Checked = true;
                DialogWatcher.Find<CheckBox>(window, "chklable").Checked = true;
                DialogWatcher.Find<Button>(window, "btnMigrate").PerformClick();
                DialogWatcher.Find<Button>(window, "btnBack").PerformClick();
            }))
        {
            Assert.Equal(0, Start(SamplePst));
            // The activation window appears only for the first Start. In Single mode the next
            // Start is stopped by the message with table id 40040133. The label check gives the
            // Write Label Name prompt when the label box is ticked but its text is empty.
            Assert.Equal(new[] { "FolderExportForm", "ActivationForm", "MessageBox:40040133", "MessageBox:Write Label Name " }, watcher.Seen);
        }
    }
}
