/*
 * Builds the copy submenu lazily: an "All" item, then, if any sources were given, a separator and
 * one item per source. Each item is bound to its own CopyCommand that shares the builder's logging
 * manager and tags.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Draridex.Commons.Extensions;
using Draridex.Commons.Extensions.Commands;
using Draridex.Commons.Logging;

namespace Draridex.Commons.Forms.Logging.Commands
{
    internal sealed class CopyCommandBuilder : CommandBuilderBase<ContextMenuStrip, ToolStripItem>
    {
        private ListView view;
        private ILoggingManager service;
        private LogSource[] sources;
        private string[] tags;

        public CopyCommandBuilder(Form owner, ListView view, ILoggingManager service, LogSource[] sources, string[] tags) : base(owner)
        {
            this.view = view;
            this.service = service;
            this.sources = sources;
            this.tags = tags;
        }

        protected override bool OnIsAvailable() => true;

        public override bool IsStatic() => true;

        protected override IEnumerable<ToolStripItem> OnBuild(ContextMenuStrip owner)
        {
            {
                // The "All" command gets an empty source array, which Filter treats as no source
                // restriction; the tags still apply.
                var menu = new ToolStripMenuItem("All");

                owner.Bind(menu, (new CopyCommand(this.owner, service, new LogSource[0], tags)));

                yield return menu;
            }

            if (sources.Length > 0)
            {
                yield return new ToolStripSeparator();

                // Each per-source command keeps only entries whose source code equals this
                // source's code, e.g. source "NET" copies only NET entries.
                foreach (var source in sources)
                {
                    var menu = new ToolStripMenuItem(source.Name);

                    owner.Bind(menu, (new CopyCommand(this.owner, service, new[] { source }, tags)));

                    yield return menu;
                }
            }
        }
        
    }
}
