// Stand-in for an Exchange / Office 365 server reached through Aspose.Email's EWS client. The
// server address is a folder on this machine (a path or a file:// URI); each mailbox is a
// sub-folder named by its address, a mail folder is a directory (its Uri), an item an .eml file
// written with MimeKit. Sign-in is not rebuilt: passwords are not checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Mapi;
using MimeKit;

namespace Aspose.Email.Clients.Exchange
{
    public sealed class ExchangeFolderInfo
    {
        public string Uri { get; set; }
        public string DisplayName { get; set; }
    }

    public sealed class ExchangeFolderInfoCollection : List<ExchangeFolderInfo>
    {
    }

    public sealed class ExchangeMailboxInfo
    {
        internal ExchangeMailboxInfo(string root)
        {
            RootUri = root;
        }

        private string Folder(string name)
        {
            // Reading any of these Uri properties creates the folder in this stub, unlike
            // Aspose.Email, whose mailbox info only reports the server's existing folders.
            return Directory.CreateDirectory(Path.Combine(RootUri, name)).FullName;
        }

        public string RootUri { get; }
        public string InboxUri => Folder("Inbox");
        public string DraftsUri => Folder("Drafts");
        public string OutboxUri => Folder("Outbox");
        public string SentItemsUri => Folder("Sent Items");
        public string JunkeMailsUri => Folder("Junk Email");
        public string DeletedItemsUri => Folder("Deleted Items");
        public string NotesUri => Folder("Notes");
        public string TasksUri => Folder("Tasks");
        public string JournalUri => Folder("Journal");
        public string CalendarUri => Folder("Calendar");
        public string ContactsUri => Folder("Contacts");
    }

    public sealed class ExchangeTask
    {
        public string Subject { get; set; }
        public MapiTaskStatus Status { get; set; }
        public DateTime StartDate { get; set; }
        public float PercentComplete { get; set; }
        public string Body { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime CompletionDate { get; set; }
        public List<Attachment> Attachments { get; } = new List<Attachment>();
        public int ActualWork { get; set; }
        public List<string> Attendees { get; } = new List<string>();
        public string BillingInformation { get; set; }
        public List<string> Companies { get; } = new List<string>();
        public string Mileage { get; set; }
        public DateTime ReminderDate { get; set; }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public interface IEWSClient
    {
        ExchangeMailboxInfo MailboxInfo { get; }
        bool UseSlashAsFolderSeparator { get; set; }
        ExchangeMailboxInfo GetMailboxInfo(string address);
        ExchangeFolderInfo GetFolderInfo(string folderUri);
        bool FolderExists(string parentUri, string name);
        bool FolderExists(string parentUri, string name, out ExchangeFolderInfo folder);
        ExchangeFolderInfo CreateFolder(string parentUri, string name);
        ExchangeFolderInfoCollection ListSubFolders(string folderUri);
        string AppendMessage(string folderUri, MailMessage message);
        void SetReadFlag(string itemUri, bool isRead);
        string CreateTask(string folderUri, ExchangeTask task);
        string CreateContact(MapiContact contact);
        void MoveItem(string itemUri, string folderUri);
    }

    public static class EWSClient
    {
        /// <summary>Any address that is not a folder on this machine fails as an unreachable server does.</summary>
        public static IEWSClient GetEWSClient(string url, string user, string password)
        {
            string root = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
            if (!Directory.Exists(root))
                throw new WebException("Unable to connect to the remote server " + url, WebExceptionStatus.ConnectFailure);
            return new FolderServerClient(Path.GetFullPath(root), user);
        }
    }

    internal sealed class FolderServerClient : IEWSClient
    {
        private readonly string server;

        internal FolderServerClient(string server, string user)
        {
            this.server = server;
            MailboxInfo = GetMailboxInfo(user);
        }

        public ExchangeMailboxInfo MailboxInfo { get; }

        public bool UseSlashAsFolderSeparator { get; set; }

        public ExchangeMailboxInfo GetMailboxInfo(string address)
        {
            return new ExchangeMailboxInfo(Directory.CreateDirectory(Path.Combine(server, address)).FullName);
        }

        public ExchangeFolderInfo GetFolderInfo(string folderUri)
        {
            if (folderUri == null || !Path.IsPathRooted(folderUri) || !Directory.Exists(folderUri))
                return null;
            return new ExchangeFolderInfo { Uri = Path.GetFullPath(folderUri), DisplayName = Path.GetFileName(folderUri) };
        }

        private string Child(string parentUri, string name)
        {
            return Path.Combine(parentUri, UseSlashAsFolderSeparator ? name : name.Replace("/", "%2F"));
        }

        public bool FolderExists(string parentUri, string name)
        {
            return Directory.Exists(Child(parentUri, name));
        }

        public bool FolderExists(string parentUri, string name, out ExchangeFolderInfo folder)
        {
            folder = GetFolderInfo(Child(parentUri, name));
            return folder != null;
        }

        public ExchangeFolderInfo CreateFolder(string parentUri, string name)
        {
            if (FolderExists(parentUri, name))
                throw new InvalidOperationException("The folder " + name + " already exists.");
            return GetFolderInfo(Directory.CreateDirectory(Child(parentUri, name)).FullName);
        }

        public ExchangeFolderInfoCollection ListSubFolders(string folderUri)
        {
            ExchangeFolderInfoCollection folders = new ExchangeFolderInfoCollection();
            folders.AddRange(Directory.GetDirectories(folderUri).Select(GetFolderInfo));
            return folders;
        }

        public string AppendMessage(string folderUri, MailMessage message)
        {
            if (GetFolderInfo(folderUri) == null)
                throw new DirectoryNotFoundException("No folder " + folderUri);
            string item = Path.Combine(folderUri, Guid.NewGuid().ToString("N") + ".eml");
            message.ToMime().WriteTo(item);
            return item;
        }

        /// <summary>The read state is the item's X-Read header.</summary>
        public void SetReadFlag(string itemUri, bool isRead)
        {
            MimeMessage item = MimeMessage.Load(new MemoryStream(File.ReadAllBytes(itemUri)));
            item.Headers["X-Read"] = isRead ? "true" : "false";
            item.WriteTo(itemUri);
        }

        public string CreateTask(string folderUri, ExchangeTask task)
        {
            // Only the subject, body, due date, attendees and attachments are kept here. Status,
            // start and completion dates, percent complete, work, billing, companies, mileage and
            // reminder are dropped, while Aspose.Email's CreateTask stores them on the server.
            MailMessage message = new MailMessage { Subject = task.Subject ?? string.Empty, Body = task.Body ?? string.Empty, Date = task.DueDate, MessageClass = "IPM.Task" };
            message.To.AddRange(task.Attendees);
            message.Attachments.AddRange(task.Attachments);
            return AppendMessage(folderUri, message);
        }

        /// <summary>Made in the signed-in mailbox's contacts folder, as a message carrying the vCard.</summary>
        public string CreateContact(MapiContact contact)
        {
            MemoryStream card = new MemoryStream();
            contact.Save(card, ContactSaveFormat.VCard);
            card.Position = 0;
            return AppendMessage(MailboxInfo.ContactsUri, MailMessage.Load(card));
        }

        public void MoveItem(string itemUri, string folderUri)
        {
            string moved = Path.Combine(folderUri, Path.GetFileName(itemUri));
            if (moved != itemUri)
                File.Move(itemUri, moved);
        }
    }
}
