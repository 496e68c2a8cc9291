using System;
using System.Windows.Forms;
using Draridex.Commons.Logging;
using Draridex.Commons.Extensions.Commands;
using System.Linq;
using Draridex.Commons.Extensions;

namespace Draridex.Commons.Forms.Logging.Commands
{
    /// <summary>
    /// Saves the attachments of the entry in the selected row.
    /// </summary>
    internal sealed class SaveAttachmentCommand : CommandBase
    {
        private ListView view;
        private ILoggingManager service;
        private LogSource[] sources;

        // -------------------------------------------------- CONSTRUCTOR -------------------------------------------------- //
        public SaveAttachmentCommand(Form owner, ListView view, ILoggingManager service, LogSource[] sources) : base(owner) {
            this.view = view;
            this.service = service;
            this.sources = sources;
        }

        protected override bool OnIsAvailable() {
            // Exactly one row must be selected, because OnExecute reads SelectedItems[0].
            return this.view.SelectedItems.Count == 1;
        }

        public override bool IsStatic() {
            return false;
        }

        protected override void OnExecute() {
            // Using "as" yields null when the Tag is not a LogEntry. Such rows, and entries with
            // no attachments, do nothing.
            LogEntry entry = this.view.SelectedItems[0].Tag as LogEntry;
            if (entry == null || !entry.Attachments.Any())
            {
                return;
            }

            // A single attachment asks for a file name. Several attachments ask for a folder and
            // keep each attachment's own name.
            if(entry.Attachments.Length == 1)
            {
                this.SaveAttachment(entry.Attachments[0]);
            }
            else
            {
                this.SaveAttachments(entry.Attachments);
            }
        }

        private void SaveAttachments(Tuple<string, byte[]>[] attachments)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            try {
                dlg.Description = StringResources.Commons_Logging_SaveAttachmentTitle;

                if (dlg.ShowDialog(this.view.FindForm()) != DialogResult.OK) {
                    return;
                }

                foreach (Tuple<string, byte[]> attachment in attachments)
                {
                    String name = attachment.Item1;
                    byte[] data = attachment.Item2;

                    // Attachments with null or empty data are skipped, so they produce no files.
                    if (data != null && data.Length > 0)
                    {
                        // Path.Combine returns the name itself when the name is a rooted path.
                        data.SaveToFile(System.IO.Path.Combine(dlg.SelectedPath, name));
                    }
                }
            } finally {
                DialogUtils.Dispose(dlg);
            }
        }

        private void SaveAttachment(Tuple<string, byte[]> attachment)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            try {
                dlg.Title = StringResources.Commons_Logging_SaveAttachmentTitle;
                dlg.AddExtension = true;
                // The dialog starts with the attachment's own name filled in.
                dlg.FileName = attachment.Item1;

                if (dlg.ShowDialog(this.view.FindForm()) != DialogResult.OK) {
                    return;
                }
                attachment.Item2.SaveToFile(dlg.FileName);
            } finally {
                // The dialog is disposed on every path, including cancel.
                DialogUtils.Dispose(dlg);
            }
        }
    }
}
