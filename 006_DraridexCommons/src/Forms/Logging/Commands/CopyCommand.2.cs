using System.Windows.Forms;
using Draridex.Commons.Extensions;
using Draridex.Commons.Logging;
using Draridex.Commons.Extensions.Commands;

namespace Draridex.Commons.Forms.Logging.Commands
{
    /// <summary>
    /// Copies one source's log, filtered by the shared tags, to the clipboard.
    /// </summary>
    internal sealed class CopyCommand : CommandBase
    {
        private ILoggingManager service;
        private LogSource source;
        private string[] tags;

        // -------------------------------------------------- CONSTRUCTOR -------------------------------------------------- //
        public CopyCommand(Form owner, LogSource source, ILoggingManager service, string[] tags) : base(owner)
        {
            this.service = service;
            this.source = source;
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

        protected override void OnExecute()
        {
            // Runs on every execution and keeps no state between runs.
            this.service.CopySourceToClipboard(this.source, this.tags);
        }
    }
}
