/*
 * Builds the Show submenu of the log view: one checkable item per log source, each bound to a
 * ShowCommand that gets this builder as its switch controller. The enabled set is the same HashSet
 * the owning LogsControl filters by, so toggling it here changes that control's filter directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draridex.Commons.Extensions;
using System.Windows.Forms;
using Draridex.Commons.Logging;
using Draridex.Commons.Extensions.Commands;

namespace Draridex.Commons.Forms.Logging.Commands
{
    sealed class ShowCommandBuilder : CommandBuilderBase<ContextMenuStrip, ToolStripItem>, ISwitchController<LogSource>
    {
        private IRefreshable refreshable;
        private LogSource[] sources;
        private HashSet<LogSource> enabled;

        // -------------------------------------------------- CONSTRUCTOR -------------------------------------------------- //
        public ShowCommandBuilder(Form owner, IRefreshable refreshable, LogSource[] sources, HashSet<LogSource> enabled) : base(owner)
        {
            this.refreshable = refreshable;
            this.sources = sources;
            this.enabled = enabled;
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
            foreach (LogSource source in this.sources)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(source.Name);
                item.CheckOnClick = true;
                // The check mark is read from the shared set at build time, so it reflects toggles
                // already made through Switch.
                item.Checked = this.enabled.Contains(source);

                owner.Bind(item, new ShowCommand(this.owner, source, this));
                yield return item;
            }
            yield break;
        }

        #region ISwitchController<LogSource> Members

        void ISwitchController<LogSource>.Switch(LogSource item)
        {
            if(this.enabled.Contains(item))
            {
                this.enabled.Remove(item);
            }
            else
            {
                this.enabled.Add(item);
            }

            // The refresh must follow the toggle: changing the set alone only affects entries that
            // arrive later, while rows already listed stay until the list is reloaded.
            this.refreshable.Refresh();
        }

        #endregion
    }
}
