/*
 * Copies log entries to the clipboard as plain text: entries from the logging manager are narrowed
 * by Filter with the command's sources and tags, and each becomes one line from BuildLine.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Draridex.Commons.Extensions;
using Draridex.Commons.Extensions.Commands;
using Draridex.Commons.Logging;

namespace Draridex.Commons.Forms.Logging.Commands
{
    internal sealed class CopyCommand : CommandBase
    {
        private ILoggingManager service;
        private LogSource[] sources;
        private string[] tags;

        public CopyCommand(Form owner, ILoggingManager service, LogSource[] sources, string[] tags) : base(owner)
        {
            this.service = service;
            this.sources = sources;
            this.tags = tags;
        }

        protected override bool OnCanExecute() => true;
        
        protected override void OnExecute()
        {
            var entries = service.GetAllEntries(sources).Filter(sources, tags);

            var lines = entries.Select(entry => BuildLine(entry));

            var text = string.Join(Environment.NewLine, lines.ToArray());
            // SetText rejects an empty string, so an empty result leaves the clipboard untouched.
            if (text.Length > 0)
            {
                Clipboard.SetText(text, TextDataFormat.Text);
            }
        }

        private string BuildLine(LogEntry entry)
        {
            // Thread is right-aligned to four characters, e.g. 7 becomes "   7"; longer numbers
            // are not truncated.
            return string.Format("{0} {1} {2}", entry.Date, entry.Thread.ToString().PadLeft(4, ' '), entry.Content);
        }
        
    }
}
