using System.Windows.Forms;
using Draridex.Commons.Logging;
using Draridex.Commons.Extensions;
using Draridex.Commons.Extensions.Commands;

namespace Draridex.Commons.Forms.Logging.Commands
{
    /// <summary>
    /// Toggles one source. The field named refreshable is the switch controller that flips the
    /// source and refreshes the list.
    /// </summary>
    internal sealed class ShowCommand : CommandBase
    {
        private ISwitchController<LogSource> refreshable;
        private LogSource source;

        // -------------------------------------------------- CONSTRUCTOR -------------------------------------------------- //
        public ShowCommand(Form owner, LogSource source, ISwitchController<LogSource> refreshable) : base(owner) {
            this.refreshable = refreshable;
            this.source = source;
        }

        protected override bool OnIsAvailable() {
            return true;
        }

        public override bool IsStatic() {
            return true;
        }

        protected override void OnExecute() {
            // Each run flips the source, so an enabled source becomes disabled and a disabled one
            // becomes enabled.
            this.refreshable.Switch(this.source);
        }
    }
}
