/*
 * Command that can always run and, when run, passes its stored log source to the switch
 * controller, so one command exists per source to switch to.
 */
using System.Windows.Forms;
using Draridex.Commons.Extensions;
using Draridex.Commons.Extensions.Commands;
using Draridex.Commons.Logging;

namespace Draridex.Commons.Forms.Logging.Commands
{
    internal sealed class ShowCommand : CommandBase
    {
        private LogSource source;
        private ISwitchController<LogSource> switcher;

        public ShowCommand(Form owner, LogSource source, ISwitchController<LogSource> switcher) : base(owner)
        {
            this.source = source;
            this.switcher = switcher;
        }

        protected override bool OnCanExecute() => true;

        protected override void OnExecute()
        {
            this.switcher.Switch(this.source);
        }
        
    }
}
