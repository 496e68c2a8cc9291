using Draridex.Commons.Extensions;
using System.Windows.Forms;
using System.Collections.Generic;
using Draridex.Commons.Logging;
using Draridex.Commons.Extensions.Commands;

namespace Draridex.Commons.Forms.Logging.Commands
{
    /// <summary>
    /// Builds one Copy sub-item per source. Each item copies that source's log, filtered by the
    /// shared tags, to the clipboard.
    /// </summary>
    internal sealed class CopyCommandBuilder : CommandBuilderBase<ContextMenuStrip, ToolStripItem>
    {
        private ILoggingManager service;
        private LogSource[] sources;
        private string[] tags;

        // -------------------------------------------------- CONSTRUCTOR -------------------------------------------------- //
        public CopyCommandBuilder(Form owner, ListView view, ILoggingManager service, LogSource[] sources, string[] tags) : base(owner)
        {
            this.service = service;
            this.sources = sources;
            this.tags = tags;
        }

        protected override bool OnIsAvailable()
        {
            return true;
        }

        public override bool IsStatic()
        {
            return true;
        }

        protected override IEnumerable<ToolStripItem> OnBuild(ContextMenuStrip owner)
        {
            // An empty sources array produces no sub-items.
            foreach(LogSource source in this.sources)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(source.Name);
                item.Owner = owner;

                owner.Bind(item, (new CopyCommand(this.owner, source, this.service, this.tags)));
                yield return item;
            }
            yield break;
        }
    }
}
