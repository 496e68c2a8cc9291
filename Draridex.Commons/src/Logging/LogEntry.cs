/*
 * Immutable log record holding time, source, level, thread number, text and attachments, created
 * only inside this assembly.
 */
using System;
using System.Linq;

namespace Draridex.Commons.Logging
{
    public sealed class LogEntry
    {
        private readonly DateTime date;
        private readonly LogSource source;
        private readonly LogLevel level;

        private readonly int thread;
        private readonly string content;

        /// <summary>
        /// Never handed out directly; readers get a copy, so callers cannot change the entry's
        /// attachments. Must not be null, since both accessors dereference it.
        /// </summary>
        private readonly LogAttachmentInfo[] attachments;
        
        internal LogEntry(DateTime date, LogSource source, LogLevel level, int thread, string content, LogAttachmentInfo[] attachments)
        {
            this.date = date;
            this.source = source;
            this.level = level;
            this.thread = thread;
            this.content = content;
            this.attachments = attachments;
        }

        public DateTime Date => date;

        public LogSource Source => source;

        public LogLevel Level => level;

        public string Content => content;

        public int Thread => thread;

        public int AttachmentsCount => attachments.Length;

        public LogAttachmentInfo[] GetAttachments()
        {
            // ToArray returns a new array on each call; the attachment objects themselves are
            // shared.
            return attachments.ToArray();
        }
    }
}
