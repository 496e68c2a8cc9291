/*
 * Carries one LogEntry with the NewEntry event; the entry is set at construction and only read
 * afterwards.
 */
using System;

namespace Draridex.Commons.Logging
{
    public sealed class LogEntryEventArgs : EventArgs {
        private LogEntry entry;

        public LogEntryEventArgs(LogEntry entry) {
            this.entry = entry;
        }

        public LogEntry Entry {
            get {
                return this.entry;
            }
        }
    }
}
