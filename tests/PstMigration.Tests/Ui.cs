using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Storage.Pst;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Answers the dialogs the code under test shows, on the dialog's own thread, and keeps the
/// order they came in (message boxes by their text).
/// </summary>
internal sealed class DialogWatcher : IDisposable
{
    private readonly Dictionary<string, Action<Form>> handlers = new Dictionary<string, Action<Form>>();
    private readonly HashSet<Form> answered = new HashSet<Form>();
    private readonly Thread thread;
    private volatile bool stopped;
    public readonly List<string> Seen = new List<string>();

    public DialogWatcher()
    {
        thread = new Thread(Watch) { IsBackground = true };
        thread.Start();
    }

    /// <summary>Answers every form of that type; a message box is "MessageBox".</summary>
    public DialogWatcher On<T>(Action<T> handle) where T : Form
    {
        lock (handlers)
            handlers[typeof(T).Name] = f => handle((T)f);
        return this;
    }

    public DialogWatcher OnMessageBox()
    {
        lock (handlers)
            handlers["MessageBoxForm"] = f => f.Close();
        return this;
    }

    private void Watch()
    {
        while (!stopped)
        {
            Thread.Sleep(100);
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                Action<Form> handle;
                lock (handlers)
                    if (answered.Contains(form) || !form.Visible || !handlers.TryGetValue(form.GetType().Name, out handle))
                        continue;
                answered.Add(form);
                lock (Seen)
                    Seen.Add(form.GetType().Name == "MessageBoxForm" ? "MessageBox:" + Field(form, "msgbox_text") : form.GetType().Name);
                form.BeginInvoke(new MethodInvoker(() => handle(form)));
            }
        }
    }

    public void Dispose()
    {
        stopped = true;
        thread.Join();
    }

    public static object Field(object owner, string name)
    {
        return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    /// <summary>Pumps the form's thread until the worker thread in that field has ended, or ten seconds have passed.</summary>
    public static void AwaitWorker(Form form, string field)
    {
        Thread worker = (Thread)Field(form, field);
        DateTime limit = DateTime.Now.AddSeconds(10);
        while (worker.IsAlive && DateTime.Now < limit)
            Application.DoEvents();
    }

    /// <summary>Calls the form's handler of NetworkChange.NetworkAvailabilityChanged as the event would.</summary>
    public static void NetworkChanged(Form form, string handler, bool available)
    {
        object args = Activator.CreateInstance(typeof(NetworkAvailabilityEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { available }, null);
        form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new[] { null, args });
    }

    /// <summary>The objects whose handlers Mono's NetworkChange calls when network availability changes.</summary>
    public static object[] NetworkSubscribers()
    {
        object change = typeof(NetworkChange).GetField("networkChange", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Delegate handlers = change == null ? null : (Delegate)change.GetType().GetField("AvailabilityChanged", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(change);
        return handlers == null ? new object[0] : handlers.GetInvocationList().Select(d => d.Target).ToArray();
    }
}

/// <summary>Folders on this machine that stand for .pst files and for the Exchange server.</summary>
internal sealed class Workspace : IDisposable
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "pstmigration-" + Guid.NewGuid().ToString("N"));
    public readonly string Server;

    public Workspace()
    {
        Server = Directory.CreateDirectory(Path.Combine(Dir, "server")).FullName;
    }

    public string Pst(string name, string folders)
    {
        string path = Path.Combine(Dir, name);
        File.WriteAllText(path, "<folder>" + folders + "</folder>");
        return path;
    }

    public static string Messages(int count, string date)
    {
        return string.Concat(Enumerable.Range(1, count).Select(i => $"<message subject=\"Item {i}\" body=\"b\" from=\"a@example.org\" to=\"b@example.org\" date=\"{date}\"/>"));
    }

    public IEWSClient SignIn(string user = "bob@example.org")
    {
        return EWSClient.GetEWSClient(Server, user, "secret");
    }

    public string Mailbox(string user = "bob@example.org")
    {
        return Path.Combine(Server, user);
    }

    /// <summary>The subjects stored in a mailbox folder, sorted.</summary>
    public string[] Subjects(string folder)
    {
        if (!Directory.Exists(folder))
            return new string[0];
        return Directory.GetFiles(folder, "*.eml").Select(f => MimeKit.MimeMessage.Load(f).Subject).OrderBy(s => s).ToArray();
    }

    public void Dispose()
    {
        Directory.Delete(Dir, true);
    }

    /// <summary>The folder window's tree over an open file, built as the start builds it.</summary>
    public static TreeView FolderWindowTree(PersonalStorage pst, string path)
    {
        TreeView tree = new TreeView();
        tree.Nodes.Add(FolderExportForm.AddChildNode(pst.RootFolder));
        FolderExportForm window = new FolderExportForm(tree, pst.RootFolder, path, pst);
        return (TreeView)DialogWatcher.Field(window, "treeView1");
    }
}
