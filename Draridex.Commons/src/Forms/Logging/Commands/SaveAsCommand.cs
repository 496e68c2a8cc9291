/*
 * Exports log entries to a user-chosen XML file. Once the dialog is confirmed, entries are
 * fetched, filtered by the command's sources and tags, and projected into a Logs document with one
 * Entry element per entry, embedding attachment files that still exist as base64. The LINQ chain
 * is lazy and runs when the document is built.
 */
using Draridex.Commons.Extensions.Commands;
using System;
using Draridex.Commons.Logging;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using System.Linq;

namespace Draridex.Commons.Forms.Logging.Commands
{
    internal sealed class SaveAsCommand : CommandBase
    {
        private ListView view;
        private ILoggingManager service;
        private LogSource[] sources;
        private string[] tags;

        public SaveAsCommand(Form owner, ListView view, ILoggingManager service, LogSource[] sources, string[] tags) : base(owner)
        {
            this.view = view;
            this.service = service;
            this.sources = sources;
            this.tags = tags;
        }

        protected override bool OnCanExecute() => true;
        
        protected override void OnExecute()
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.AddExtension = true;
                dialog.AutoUpgradeEnabled = true;
                dialog.CheckPathExists = true;
                dialog.DefaultExt = ".xml";
                dialog.Filter = "XML Files (*.xml)|*.xml";

                // Cancelling returns before any entries are read or files touched.
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return;

                var entries = service.GetAllEntries(new LogSource[0]).Filter(sources, tags);
                
                var taggedEntries = entries.Select(entry => new { entry = entry, tags = entry.Source.Tags.Select(tag => new XElement("Tag", tag)) });
                // Attachments whose file no longer exists are left out; the others are read whole
                // into memory.
                var entriesWithAttachments = taggedEntries.Select(e => new { e.entry, e.tags, attachments = e.entry.GetAttachments().Where(attachment => File.Exists(attachment.Location)).Select(attachment => new XElement("Attachment", new XAttribute("name", attachment.Name), GetData(attachment.Location))) });
                // Element order per entry is Tag elements, Date, Thread, Level (its name), Source,
                // Content as CDATA, then Attachment elements.
                var entryElements = entriesWithAttachments.Select(e => new XElement("Entry", e.tags.ToArray(), new XElement("Date", e.entry.Date), new XElement("Thread", e.entry.Thread), new XElement("Level", e.entry.Level.Name), new XElement("Source", new XAttribute("code", e.entry.Source.Code), new XAttribute("name", e.entry.Source.Name)), new XElement("Content", new XCData(e.entry.Content)), e.attachments.ToArray()));
                
                var document = new XDocument(new XElement("Logs", entryElements.ToArray()));

                document.Save(dialog.FileName);
            }
        }
        
        public string GetData(string location)
        {
           // Base64 without line breaks; e.g. a 3-byte file yields 4 characters.
           return Convert.ToBase64String(File.ReadAllBytes(location), Base64FormattingOptions.None);
        }
    }
}
