using System;

namespace Draridex.Commons.Logging
{
    public interface ILoggingManager
    {
        /// <summary>
        /// Entries in the order they were logged; an empty array means every source.
        /// </summary>
        LogEntry[] GetAllEntries(LogSource[] sources);

        event EventHandler<LogEntryEventArgs> NewEntry;
    }
}
