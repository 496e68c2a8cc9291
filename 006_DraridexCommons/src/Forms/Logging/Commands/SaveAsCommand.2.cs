using System.Windows.Forms;
using Draridex.Commons.Logging;
using Draridex.Commons.Extensions.Commands;

namespace Draridex.Commons.Forms.Logging.Commands
{
    /// <summary>
    /// Writes every entry of the given sources, filtered by tags, to a file the user picks.
    /// </summary>
    internal sealed class SaveAsCommand : CommandBase
    {
        private ListView view;
        private ILoggingManager service;
        private LogSource[] sources;
        private string[] tags;
        private string lastPath;

        // -------------------------------------------------- CONSTRUCTOR -------------------------------------------------- //
        public SaveAsCommand(Form owner, ListView view, ILoggingManager service, LogSource[] sources, string[] tags) : base(owner) {
            this.view = view;
            this.service = service;
            this.sources = sources;
            this.tags = tags;
        }

        protected override bool OnIsAvailable() {
            return true;
        }

        public override bool IsStatic() {
            return true;
        }

        protected override void OnExecute() {
            SaveFileDialog dlg = new SaveFileDialog();
            try {
                dlg.Title = StringResources.Commons_Logging_SaveAllTitle;
                dlg.Filter = StringResources.Commons_FileFilter_LogFiles;

                // On cancel nothing is written and lastPath keeps its previous value.
                if (dlg.ShowDialog(this.view.FindForm()) != DialogResult.OK) {
                    return;
                }
                // lastPath is set before SaveLog, so it holds the chosen path even if the save
                // throws.
                this.lastPath = dlg.FileName;
                this.service.SaveLog(dlg.FileName, this.sources, this.tags);
            } finally {
                // The dialog is disposed on every path, including cancel and a failing save.
                DialogUtils.Dispose(dlg);
            }
        }
    }
}
