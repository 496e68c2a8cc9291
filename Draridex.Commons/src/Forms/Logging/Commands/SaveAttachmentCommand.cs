/*
 * Saves a copy of one attachment file to a location picked in a save dialog, offering the command
 * only while the source file exists.
 */
using System.Windows.Forms;
using Draridex.Commons.Extensions;
using Draridex.Commons.Extensions.Commands;
using Draridex.Commons.Logging;
using System.IO;

namespace Draridex.Commons.Forms.Logging.Commands
{
    internal sealed class SaveAttachmentCommand : CommandBase
    {
        private LogAttachmentInfo attachment;

        public SaveAttachmentCommand(Form owner, LogAttachmentInfo attachment) : base(owner)
        {
            this.attachment = attachment;
        }
        
        protected override bool OnCanExecute() => File.Exists(attachment.Location);

        protected override void OnExecute()
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.AutoUpgradeEnabled = true;
                dialog.CreatePrompt = false;
                // The user confirms before an existing target is replaced; no new-file prompt is
                // shown.
                dialog.OverwritePrompt = true;

                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    // The whole file is read into memory, then written out.
                    File.WriteAllBytes(dialog.FileName, File.ReadAllBytes(attachment.Location));
                }
            }
        }
        
    }
}
