// Stand-in for Aspose.Email's MAPI items, read from the .pst stand-in's <message> elements
// (attributes: class, subject, body, from, to, date, read, start, end, name, email, status, ...;
// <attachment name="..."> children holding base64). The .msg save formats write that same element
// (the stand-in's item form), not Outlook's format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Aspose.Email.Calendar;
using MimeKit;

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat { Ics, Msg }
}

namespace Aspose.Email.Mapi
{
    [Flags]
    public enum MapiMessageFlags { MSGFLAG_READ = 1, MSGFLAG_UNSENT = 8 }

    public enum ContactSaveFormat { VCard, Msg, Mht }

    public enum NoteSaveFormat { Msg }

    public enum TaskSaveFormat { Msg }

    public enum MapiTaskStatus { NotStarted, InProgress, Complete, Waiting, Deferred }

    public interface IMapiMessageItem
    {
    }

    public sealed class MapiRecipient
    {
        public string EmailAddress { get; internal set; }
    }

    public sealed class MapiAttachment
    {
        internal byte[] Data;

        public string FileName { get; internal set; }

        public void Save(string path)
        {
            File.WriteAllBytes(path, Data);
        }
    }

    /// <summary>What every item reads from its element, and the item form it saves as.</summary>
    public abstract class MapiItem : IMapiMessageItem
    {
        internal readonly XElement Element;

        internal MapiItem(XElement element)
        {
            Element = element;
        }

        internal string Text(string name) => (string)Element.Attribute(name);

        internal DateTime Time(string name) => Text(name) == null ? DateTime.MinValue : DateTime.Parse(Text(name), CultureInfo.InvariantCulture);

        internal int Number(string name) => Text(name) == null ? 0 : int.Parse(Text(name), CultureInfo.InvariantCulture);

        public string Subject => Text("subject") ?? string.Empty;

        public string Body => Text("body") ?? string.Empty;

        public List<MapiRecipient> Recipients => (Text("to") ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(a => new MapiRecipient { EmailAddress = a.Trim() }).ToList();

        public List<MapiAttachment> Attachments => Element.Elements("attachment")
            .Select(a => new MapiAttachment { FileName = (string)a.Attribute("name"), Data = Convert.FromBase64String(a.Value) }).ToList();

        internal void SaveItem(Stream stream)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(Element.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    public sealed class MapiMessage : MapiItem
    {
        internal MapiMessage(XElement element) : base(element)
        {
        }

        public string MessageClass => Text("class") ?? "IPM.Note";

        public DateTime DeliveryTime => Time("date");

        /// <summary>
        /// Only the read bit comes from the item here, so MSGFLAG_UNSENT is never set, unlike
        /// Aspose.Email, which reports the item's stored flags.
        /// </summary>
        public MapiMessageFlags Flags => Text("read") == "true" ? MapiMessageFlags.MSGFLAG_READ : 0;

        /// <summary>The typed item its message class names; any other class gives the message itself.</summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            string type = MessageClass.Split('.').ElementAtOrDefault(1);
            switch (type)
            {
                case "Contact": return new MapiContact(Element);
                case "Appointment": return new MapiCalendar(Element);
                case "Task": return new MapiTask(Element);
                case "Activity": return new MapiJournal(Element);
                case "StickyNote": return new MapiNote(Element);
                default: return this;
            }
        }

        public MailMessage ToMailMessage(MailConversionOptions options)
        {
            MailMessage message = new MailMessage
            {
                Subject = Subject,
                Body = Body,
                Date = DeliveryTime,
                From = Text("from"),
                MessageClass = options.ConvertAsTnef ? MessageClass : null,
            };
            message.To.AddRange(Recipients.Select(r => r.EmailAddress));
            message.Attachments.AddRange(Attachments.Select(a => new Attachment(a.FileName, a.Data)));
            return message;
        }
    }

    public sealed class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
    }

    public sealed class MapiContact : MapiItem
    {
        public MapiContact() : this(new XElement("message", new XAttribute("class", "IPM.Contact")))
        {
        }

        internal MapiContact(XElement element) : base(element)
        {
            NameInfo = new MapiContactNamePropertySet { DisplayName = Text("name") };
        }

        public MapiContactNamePropertySet NameInfo { get; }

        public void Save(Stream stream, ContactSaveFormat format)
        {
            if (format == ContactSaveFormat.Msg)
            {
                SaveItem(stream);
            }
            else if (format == ContactSaveFormat.Mht)
            {
                new MimeMessage(new MailboxAddress[0], new MailboxAddress[0], NameInfo.DisplayName ?? string.Empty,
                    new TextPart("html") { Text = "<html><body>" + System.Net.WebUtility.HtmlEncode(NameInfo.DisplayName) + "</body></html>" }).WriteTo(stream);
            }
            else
            {
                // This vCard has only the name and e-mail lines, whereas Aspose.Email writes the
                // contact's other fields as well. A contact built with the public constructor has
                // no email attribute, so its EMAIL line is empty.
                byte[] card = Encoding.UTF8.GetBytes("BEGIN:VCARD\r\nVERSION:3.0\r\nFN:" + NameInfo.DisplayName + "\r\nEMAIL:" + Text("email") + "\r\nEND:VCARD\r\n");
                stream.Write(card, 0, card.Length);
            }
        }

        public void Save(string path, ContactSaveFormat format)
        {
            using (FileStream stream = File.Create(path))
                Save(stream, format);
        }
    }

    public sealed class MapiCalendar : MapiItem
    {
        public MapiCalendar() : this(new XElement("message", new XAttribute("class", "IPM.Appointment")))
        {
        }

        internal MapiCalendar(XElement element) : base(element)
        {
        }

        public DateTime EndDate => Time("end");

        public void Save(Stream stream, AppointmentSaveFormat format)
        {
            if (format == AppointmentSaveFormat.Msg)
            {
                SaveItem(stream);
                return;
            }
            // This calendar carries only the summary, start and end, while Aspose.Email writes the
            // appointment's other properties too.
            byte[] ics = Encoding.UTF8.GetBytes("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nBEGIN:VEVENT\r\nSUMMARY:" + Subject + "\r\nDTSTART:" + Time("start").ToString("yyyyMMdd'T'HHmmss") +
                "\r\nDTEND:" + EndDate.ToString("yyyyMMdd'T'HHmmss") + "\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
            stream.Write(ics, 0, ics.Length);
        }

        public void Save(string path, AppointmentSaveFormat format)
        {
            using (FileStream stream = File.Create(path))
                Save(stream, format);
        }
    }

    public sealed class MapiTask : MapiItem
    {
        public MapiTask() : this(new XElement("message", new XAttribute("class", "IPM.Task")))
        {
        }

        internal MapiTask(XElement element) : base(element)
        {
        }

        public MapiTaskStatus Status => Text("status") == null ? MapiTaskStatus.NotStarted : (MapiTaskStatus)Enum.Parse(typeof(MapiTaskStatus), Text("status"));

        public DateTime StartDate => Time("start");

        public DateTime DueDate => Time("due");

        public DateTime DateCompleted => Time("completed");

        public DateTime ReminderTime => Time("reminder");

        public int PercentComplete => Number("percent");

        public int ActualEffort => Number("effort");

        public string Billing => Text("billing");

        public string Mileage => Text("mileage");

        public string[] Companies => Text("companies")?.Split(';');

        public void Save(Stream stream, TaskSaveFormat format)
        {
            SaveItem(stream);
        }
    }

    public sealed class MapiJournal : MapiItem
    {
        internal MapiJournal(XElement element) : base(element)
        {
        }

        public void Save(Stream stream)
        {
            SaveItem(stream);
        }
    }

    public sealed class MapiNote : MapiItem
    {
        internal MapiNote(XElement element) : base(element)
        {
        }

        public void Save(Stream stream, NoteSaveFormat format)
        {
            SaveItem(stream);
        }
    }
}
