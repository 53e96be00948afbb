/*
 * Drives ExportProgressForm through MailboxCopyTests.Copy, ticking tree nodes in a callback to
 * choose the folders. It then opens the created .pst with PersonalStorage and flattens its folders
 * into "path: subjects" lines for comparison. The checks cover nesting under the nearest checked
 * ancestor, merging of same-named folders, a delivery-date range with the trial limit, and a
 * contacts-only copy that makes one new folder at the mailbox root while writing no .eml files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Xunit;

/// <summary>
/// ExportProgressForm's options that FolderExportForm does not pass: the checked folders into a
/// new .pst, and the contacts-only copy into a new folder at the mailbox root.
/// </summary>
public class PstExportTests
{
    /// <summary>
    /// Inbox holds Hello and has two children, Projects (Plan) and Skipped (No); Archive holds only
    /// the child 2023 (Old). Workspace.Pst wraps all of this in an unnamed root folder.
    /// </summary>
    private const string Folders =
        "<folder name=\"Inbox\"><message subject=\"Hello\" date=\"2024-03-02T09:00:00\" read=\"true\"/>" +
        "<folder name=\"Projects\"><message subject=\"Plan\" date=\"2024-03-15T12:00:00\"/></folder>" +
        "<folder name=\"Skipped\"><message subject=\"No\" date=\"2024-03-15T12:00:00\"/></folder></folder>" +
        "<folder name=\"Archive\"><folder name=\"2023\"><message subject=\"Old\" date=\"2023-05-01T08:00:00\"/></folder></folder>";

    /// <summary>Exports in single mode with Inbox (all but Skipped) and Archive/2023 checked; gives the new file's tree.</summary>
    private static string[] ExportChecked(Workspace work, string pstPath, bool trial = false, bool dates = false, DateTime from = default(DateTime), DateTime to = default(DateTime),
        Action<TreeView> check = null)
    {
        // The "out" directory is the destination, yet the new file is searched for beside it in
        // work.Dir.
        string destination = Directory.CreateDirectory(Path.Combine(work.Dir, "out")).FullName;
        // The two table strings choose the options given to Copy; trial, the date range and the
        // destination pass straight through.
        DialogResult result = MailboxCopyTests.Copy(work, pstPath, StringTable.aso(40040302), StringTable.aso(40041426), check ?? (tree =>
        {
            // Nodes[0] is the root. Inbox is checked before Skipped is unchecked, so Skipped ends
            // unchecked even if checking a parent also checks its children.
            tree.Nodes[0].Checked = false;
            tree.Nodes[0].Nodes[0].Checked = true;
            tree.Nodes[0].Nodes[0].Nodes[1].Checked = false;
            tree.Nodes[0].Nodes[1].Nodes[0].Checked = true;
        }), trial, dates: dates, from: from, to: to, destination: destination);
        Assert.Equal(DialogResult.OK, result);
        // Single throws unless exactly one file matches: a name starting with "out" that contains
        // the source base name "a".
        string created = Directory.GetFiles(work.Dir, "out" + StringTable.aso(40041083) + "a" + StringTable.aso(40041444) + "*" + StringTable.aso(40026991)).Single();
        using (PersonalStorage pst = PersonalStorage.FromStream(File.OpenRead(created)))
            return Tree(pst.RootFolder, "");
    }

    /// <summary>
    /// Walks the folders depth first, emitting each folder's line before its children's. For
    /// example, Inbox holding Hello with child Projects gives "Inbox: Hello" and then
    /// "Inbox/Projects: Plan"; an empty folder gives "Name: ".
    /// </summary>
    private static string[] Tree(FolderInfo folder, string path)
    {
        return folder.GetSubFolders().SelectMany(f => new[] { path + f.DisplayName + ": " + string.Join(", ", f.EnumerateMapiMessages().Select(m => m.Subject)) }
            .Concat(Tree(f, path + f.DisplayName + "/"))).ToArray();
    }

    [Fact]
    public void CheckedFoldersAreExportedToANewPstUnderTheirNearestCheckedAncestor()
    {
        using (Workspace work = new Workspace())
        {
            string[] tree = ExportChecked(work, work.Pst("a.pst", Folders));
            // Archive is unchecked, so 2023 goes to the top of the new file rather than under
            // Archive, and Skipped is absent.
            Assert.Equal(new[] { "Inbox: Hello", "Inbox/Projects: Plan", "2023: Old" }, tree);
        }
    }

    [Fact]
    public void CheckedFoldersOfTheSameNameGoIntoOneFolderOfTheNewPstAndTheSourceStaysAsItWas()
    {
        using (Workspace work = new Workspace())
        {
            string pst = work.Pst("a.pst", "<folder name=\"Inbox\"><message subject=\"Hello\"/></folder><folder name=\"Inbox\"><message subject=\"Again\"/></folder>");
            // The source text is read before the export, so the last assertion proves the export
            // left the .pst untouched.
            string source = File.ReadAllText(pst);
            string[] tree = ExportChecked(work, pst, check: view =>
            {
                view.Nodes[0].Checked = false;
                view.Nodes[0].Nodes[0].Checked = true;
                view.Nodes[0].Nodes[1].Checked = true;
            });
            // Both sibling Inbox folders merge into one, keeping their messages in source order.
            Assert.Equal(new[] { "Inbox: Hello, Again" }, tree);
            Assert.Equal(source, File.ReadAllText(pst));
        }
    }

    [Fact]
    public void PstExportKeepsOnlyItemsDeliveredInRangeAndAtMostTwentyInATrial()
    {
        using (Workspace work = new Workspace())
        {
            // "Before" falls ahead of the range, which starts at noon on 1 March, while all 22
            // numbered items fall within it.
            string pst = work.Pst("a.pst", "<folder name=\"Inbox\"><message subject=\"Before\" date=\"2024-02-29T23:00:00\"/>" +
                Workspace.Messages(22, "2024-03-01T23:30:00") + "<folder name=\"Projects\"/><folder name=\"Skipped\"/></folder><folder name=\"Archive\"><folder name=\"2023\"/></folder>");
            string[] tree = ExportChecked(work, pst, trial: true, dates: true, from: new DateTime(2024, 3, 1, 12, 0, 0), to: new DateTime(2024, 3, 31));
            // Only the first line is checked: Inbox must hold exactly Item 1 to Item 19, in that
            // order.
            Assert.Equal("Inbox: " + string.Join(", ", Enumerable.Range(1, 19).Select(i => "Item " + i)), tree[0]);
        }
    }

    [Fact]
    public void ContactsOnlyMakesANewFolderAtTheMailboxRootAndCompletes()
    {
        using (Workspace work = new Workspace())
        {
            string pst = work.Pst("a.pst", "<folder name=\"Contacts\" class=\"IPF.Contact\"><message class=\"IPM.Contact\" subject=\"Ann\" name=\"Ann\"/></folder>");
            Assert.Equal(DialogResult.OK, MailboxCopyTests.Copy(work, pst, StringTable.aso(40040196), StringTable.aso(40041489)));
            // Single throws unless exactly one directory at the mailbox root starts with the first
            // table string.
            string made = Directory.GetDirectories(work.Mailbox()).Select(Path.GetFileName).Single(d => d.StartsWith(StringTable.aso(40041529)));
            Assert.EndsWith(StringTable.aso(40041547), made);
            // The contacts-only copy must write no .eml file anywhere under the mailbox.
            Assert.Empty(Directory.GetFiles(work.Mailbox(), "*.eml", SearchOption.AllDirectories));
        }
    }
}
