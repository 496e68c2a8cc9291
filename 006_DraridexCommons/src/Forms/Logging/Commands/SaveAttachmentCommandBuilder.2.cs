using System.Collections.Generic;
using System.Windows.Forms;
using Draridex.Commons.Logging;
using Draridex.Commons.Extensions;
using Draridex.Commons.Extensions.Commands;

namespace Draridex.Commons.Forms.Logging.Commands
{
    /// <summary>
    /// Builds the single Save attachment item. It is offered only while a row is selected.
    /// </summary>
    internal sealed class SaveAttachmentCommandBuilder : CommandBuilderBase<ContextMenuStrip, ToolStripItem>
    {
        private ListView view;
        private ILoggingManager service;
        private LogSource[] sources;

        // -------------------------------------------------- CONSTRUCTOR -------------------------------------------------- //
        public SaveAttachmentCommandBuilder(Form owner, ListView view, ILoggingManager service, LogSource[] sources) : base(owner) {
            this.view = view;
            this.service = service;
            this.sources = sources;
        }

        protected override bool OnIsAvailable() {
            // Any selection counts here. The list view has MultiSelect off, so the count is 0 or
            // 1, which matches the command's own exactly-one check.
            return view.SelectedItems.Count > 0;
        }

        public override bool IsStatic() {
            // Returns false, unlike the other builders here, whose availability does not depend on
            // the selection.
            return false;
        }

        protected override IEnumerable<ToolStripItem> OnBuild(ContextMenuStrip owner) {
            ToolStripMenuItem item = new ToolStripMenuItem(StringResources.Commons_Logging_SaveAttachment);
            owner.Bind(item, (new SaveAttachmentCommand(this.owner, this.view, this.service, this.sources)));
            yield return item;
            yield break;
        }
    }
}
