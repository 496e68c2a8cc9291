/*
 * Builds one menu item per attachment of the single selected log entry, each bound to a
 * SaveAttachmentCommand for that attachment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draridex.Commons.Extensions;
using Draridex.Commons.Extensions.Commands;
using Draridex.Commons.Logging;

namespace Draridex.Commons.Forms.Logging.Commands
{
    internal sealed class SaveAttachmentCommandBuilder : CommandBuilderBase<ContextMenuStrip, ToolStripItem>
    {
        private ListView view;
        private ILoggingManager service;
        private LogSource[] sources;

        public SaveAttachmentCommandBuilder(Form owner, ListView view, ILoggingManager service, LogSource[] sources) : base(owner)
        {
            this.view = view;
            this.service = service;
            this.sources = sources;
        }
        
        /// <summary>
        /// Available only when exactly one row is selected; zero or several rows hide it.
        /// </summary>
        protected override bool OnIsAvailable() => view.SelectedIndices.Count == 1;

        protected override IEnumerable<ToolStripItem> OnBuild(ContextMenuStrip owner)
        {
            // Rechecked so building yields nothing unless exactly one row is selected.
            if (view.SelectedIndices.Count == 1)
            {
                var log = view.GetSelectedValues<LogEntry>().First();

                // Attachments with missing files still get items; their commands report they
                // cannot run. An entry with no attachments yields no items.
                foreach (var attachment in log.GetAttachments())
                {
                    var menu = new ToolStripMenuItem(attachment.Name);

                    owner.Bind(menu, new SaveAttachmentCommand(this.owner, attachment));
                    
                    yield return menu;
                }
            }
        }
        
    }
}
