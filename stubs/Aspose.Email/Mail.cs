// Stand-in for Aspose.Email's MailMessage and its options. MIME goes through MimeKit; the .msg
// format is the .pst stand-in's item form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Aspose.Email.Mapi;
using MimeKit;

namespace Aspose.Email
{
    public sealed class MailConversionOptions
    {
        public bool ConvertAsTnef { get; set; }
    }

    public enum MailFormat { Msg, Eml, Html, Mhtml }

    public sealed class SaveOptions
    {
        internal MailFormat Format;

        public static SaveOptions DefaultMsg => new SaveOptions { Format = MailFormat.Msg };
        public static SaveOptions DefaultEml => new SaveOptions { Format = MailFormat.Eml };
        public static SaveOptions DefaultHtml => new SaveOptions { Format = MailFormat.Html };
        public static SaveOptions DefaultMhtml => new SaveOptions { Format = MailFormat.Mhtml };
    }

    public sealed class Attachment
    {
        internal readonly byte[] Data;

        /// <summary>Reads the file now, so the file may go once the attachment is built.</summary>
        public Attachment(string path) : this(Path.GetFileName(path), File.ReadAllBytes(path))
        {
        }

        internal Attachment(string name, byte[] data)
        {
            Name = name;
            Data = data;
        }

        public string Name { get; }
    }

    public sealed class MailMessage
    {
        public string Subject { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public string From { get; set; }
        public List<string> To { get; } = new List<string>();
        public List<Attachment> Attachments { get; } = new List<Attachment>();
        /// <summary>The item's message class, kept by a conversion with ConvertAsTnef.</summary>
        public string MessageClass { get; set; }

        /// <summary>Reads from the stream's current position: the stand-in's item form, a vCard, or MIME.</summary>
        public static MailMessage Load(Stream stream)
        {
            byte[] bytes = new BinaryReader(stream).ReadBytes((int)(stream.Length - stream.Position));
            string text = Encoding.UTF8.GetString(bytes);
            if (text.StartsWith("<"))
                return new MapiMessage(XElement.Parse(text)).ToMailMessage(new MailConversionOptions { ConvertAsTnef = true });
            if (text.StartsWith("BEGIN:VCARD"))
            {
                string name = text.Split('\n').First(l => l.StartsWith("FN:")).Substring(3).Trim();
                MailMessage card = new MailMessage { Subject = name, Date = DateTime.Now, MessageClass = "IPM.Contact" };
                card.Attachments.Add(new Attachment(name + ".vcf", bytes));
                return card;
            }
            return FromMime(MimeMessage.Load(new MemoryStream(bytes)));
        }

        internal static MailMessage FromMime(MimeMessage mime)
        {
            MailMessage message = new MailMessage
            {
                Subject = mime.Subject ?? string.Empty,
                Body = mime.TextBody ?? mime.HtmlBody ?? string.Empty,
                Date = mime.Date.LocalDateTime,
                From = mime.From.Mailboxes.FirstOrDefault()?.Address,
                MessageClass = mime.Headers["X-Message-Class"],
            };
            message.To.AddRange(mime.To.Mailboxes.Select(m => m.Address));
            foreach (MimePart part in mime.Attachments.OfType<MimePart>())
            {
                MemoryStream data = new MemoryStream();
                part.Content.DecodeTo(data);
                message.Attachments.Add(new Attachment(part.FileName, data.ToArray()));
            }
            return message;
        }

        internal MimeMessage ToMime(bool html = false)
        {
            MimeMessage mime = new MimeMessage { Subject = Subject };
            if (Date != DateTime.MinValue)
                mime.Date = Date;
            if (!string.IsNullOrEmpty(From))
                mime.From.Add(MailboxAddress.Parse(From));
            mime.To.AddRange(To.Select(MailboxAddress.Parse));
            if (MessageClass != null)
                mime.Headers.Add("X-Message-Class", MessageClass);
            BodyBuilder body = new BodyBuilder();
            if (html)
                body.HtmlBody = Body;
            else
                body.TextBody = Body;
            foreach (Attachment attachment in Attachments)
                body.Attachments.Add(attachment.Name, attachment.Data);
            mime.Body = body.ToMessageBody();
            return mime;
        }

        public void Save(string path, SaveOptions options)
        {
            // Attachments are left out of the Msg form in this stub, whereas Aspose.Email's .msg
            // output keeps them.
            if (options.Format == MailFormat.Msg)
                File.WriteAllText(path, new XElement("message", new XAttribute("class", MessageClass ?? "IPM.Note"), new XAttribute("subject", Subject),
                    new XAttribute("body", Body), new XAttribute("from", From ?? string.Empty), new XAttribute("to", string.Join(";", To)),
                    new XAttribute("date", Date.ToString("s"))).ToString());
            else if (options.Format == MailFormat.Html)
                File.WriteAllText(path, "<html><body>" + System.Net.WebUtility.HtmlEncode(Body) + "</body></html>");
            else
                ToMime(options.Format == MailFormat.Mhtml).WriteTo(path);
        }
    }
}
