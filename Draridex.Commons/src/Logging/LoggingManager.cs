/*
 * Keeps every logged entry in memory and notifies subscribers as each arrives. Log stamps each
 * entry with local time and the calling thread's id, appends it under a lock, then raises
 * NewEntry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Draridex.Commons.Logging
{
    /// <summary>
    /// Records every entry logged through it and hands them to the readers of the log.
    /// </summary>
    public sealed class LoggingManager : ILogger, ILoggingManager
    {
        private List<LogEntry> entries = new List<LogEntry>();

        public event EventHandler<LogEntryEventArgs> NewEntry;

        public void Log(LogSource source, LogLevel level, string content, params LogAttachmentInfo[] attachments)
        {
            // A null attachments array becomes an empty one, so stored entries never hold null.
            var entry = new LogEntry(DateTime.Now, source, level, Thread.CurrentThread.ManagedThreadId, content,
                attachments ?? new LogAttachmentInfo[0]);
            lock (entries)
            {
                entries.Add(entry);
            }
            // Raised outside the lock, on the logging thread, once the entry is stored.
            NewEntry?.Invoke(this, new LogEntryEventArgs(entry));
        }

        public LogEntry[] GetAllEntries(LogSource[] sources)
        {
            lock (entries)
            {
                // Empty sources keeps everything; ToArray copies the list inside the lock, so
                // callers get a snapshot.
                return entries.Where(entry => sources.Length == 0 || sources.Any(x => entry.Source.IsChildOf(x))).ToArray();
            }
        }
    }
}
