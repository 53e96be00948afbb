// Stand-in for Aspose.Email's .pst storage. Outlook's .pst format is not rebuilt: the file is UTF-8
// XML, one <folder> element a folder (name, class, standard) holding <message> elements and
// sub-folders. Changes are written back to the file on Dispose.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    /// <summary>
    /// Create ignores version in this stub and starts an empty XML root, while Aspose.Email writes
    /// a new .pst in the requested format.
    /// </summary>
    public enum FileFormatVersion { Ansi, Unicode }

    public enum StandardIpmFolder { Inbox, Outbox, SentItems, DeletedItems, Drafts, Appointments, Contacts, Tasks, Notes, Journal, JunkEmail }

    public sealed class MessageInfo
    {
        internal MapiMessage Message;
    }

    public sealed class PersonalStorage : IDisposable
    {
        private readonly Stream stream;
        private readonly XElement root;
        internal bool Changed;

        private PersonalStorage(Stream stream, XElement root)
        {
            this.stream = stream;
            this.root = root;
        }

        public static PersonalStorage FromStream(Stream stream)
        {
            return new PersonalStorage(stream, XElement.Load(stream));
        }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            return new PersonalStorage(new FileStream(path, FileMode.CreateNew), new XElement("folder")) { Changed = true };
        }

        public FolderInfo RootFolder => new FolderInfo(this, root);

        public FolderInfo GetPredefinedFolder(StandardIpmFolder folder)
        {
            XElement found = root.Descendants("folder").FirstOrDefault(e => (string)e.Attribute("standard") == folder.ToString());
            return found == null ? null : new FolderInfo(this, found);
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            FolderInfo created = RootFolder.AddSubFolder(name);
            created.Element.SetAttributeValue("standard", folder.ToString());
            return created;
        }

        /// <summary>
        /// ExtractMessage returns the MapiMessage object held in info in this stub, while
        /// Aspose.Email reads the message from the storage.
        /// </summary>
        public MapiMessage ExtractMessage(MessageInfo info)
        {
            return info.Message;
        }

        public void Dispose()
        {
            if (Changed)
            {
                stream.SetLength(0);
                root.Save(stream);
            }
            stream.Dispose();
        }
    }

    public sealed class FolderInfo
    {
        private readonly PersonalStorage store;
        internal readonly XElement Element;

        public FolderInfo()
        {
        }

        internal FolderInfo(PersonalStorage store, XElement element)
        {
            this.store = store;
            Element = element;
        }

        public string DisplayName => (string)Element.Attribute("name") ?? string.Empty;

        public string ContainerClass => (string)Element.Attribute("class") ?? string.Empty;

        public int ContentCount => Element.Elements("message").Count();

        public bool HasSubFolders => Element.Elements("folder").Any();

        /// <summary>The folder's place in the file, one sibling index a level: stable while the file is.</summary>
        public string EntryIdString
        {
            get
            {
                List<string> path = new List<string>();
                for (XElement e = Element; e.Parent != null; e = e.Parent)
                    path.Insert(0, e.ElementsBeforeSelf("folder").Count().ToString());
                return string.Join("/", path);
            }
        }

        public List<FolderInfo> GetSubFolders()
        {
            return Element.Elements("folder").Select(e => new FolderInfo(store, e)).ToList();
        }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return GetSubFolders();
        }

        public IEnumerable<MapiMessage> EnumerateMapiMessages()
        {
            return Element.Elements("message").Select(e => new MapiMessage(e)).ToList();
        }

        public FolderInfo GetSubFolder(string name)
        {
            return GetSubFolders().FirstOrDefault(f => f.DisplayName == name);
        }

        public FolderInfo AddSubFolder(string name)
        {
            if (GetSubFolder(name) != null)
                throw new InvalidOperationException("A folder named " + name + " already exists.");
            XElement folder = new XElement("folder", new XAttribute("name", name));
            Element.Add(folder);
            store.Changed = true;
            return new FolderInfo(store, folder);
        }

        public void AddMessage(MapiMessage message)
        {
            Element.Add(new XElement(message.Element));
            store.Changed = true;
        }
    }
}
