/*
 * Chooses one of two windows by argument count. With one argument it opens the .pst read-only and
 * shows the folder window over its tree. With an even count it first asks for an Exchange sign-in,
 * then pairs the arguments as file and mailbox and hands all pairs to the import window. It
 * returns 1 on bad usage or a cancelled sign-in, otherwise 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;

internal static class Program
{
	/// <summary>
	/// PstMigration.exe file.pst: the folder window over the file's folder tree.
	/// PstMigration.exe file.pst mailbox [file.pst mailbox ...]: sign in, then import each file
	/// into its mailbox's own folders.
	/// </summary>
	[STAThread]
	static int Main(string[] args)
	{
		// For example, 1, 2 or 4 arguments pass, while 0 or 3 print the usage.
		if (args.Length == 0 || (args.Length > 1 && args.Length % 2 != 0))
		{
			Console.WriteLine("usage: PstMigration.exe <file.pst>");
			Console.WriteLine("       PstMigration.exe <file.pst> <mailbox> [<file.pst> <mailbox> ...]");
			return 1;
		}
		Application.EnableVisualStyles();
		if (args.Length == 1)
		{
			using (PersonalStorage pst = PersonalStorage.FromStream(new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.Read)))
			{
				TreeView tree = new TreeView();
				tree.Nodes.Add(FolderExportForm.AddChildNode(pst.RootFolder));
				// ShowDialog blocks, so the storage stays open inside the using block for as long
				// as the window is shown.
				new FolderExportForm(tree, pst.RootFolder, args[0], pst).ShowDialog();
			}
			return 0;
		}
		SourceSelectionForm signIn = new SourceSelectionForm();
		if (signIn.ShowDialog() != DialogResult.OK)
			return 1;
		List<StringPair> pairs = new List<StringPair>();
		// Arguments are taken two at a time: args[0] and args[1] make the first pair, args[2] and
		// args[3] the second.
		for (int i = 0; i < args.Length; i += 2)
		{
			StringPair pair = new StringPair();
			pair.SetFirst(args[i]);
			pair.SetSecond(args[i + 1]);
			pairs.Add(pair);
		}
		new ExchangeImportForm(signIn.GetClient(), pairs, false, true, string.Empty, false, DateTime.Today, DateTime.Today, false, string.Empty, false, false, false).ShowDialog();
		return 0;
	}
}
