/*
 * Collects distinct source tags and filters log entries by source and tag.
 */
using System.Linq;

namespace Draridex.Commons.Logging
{
    public static class LogExtensions
    {
        public static string[] ToTags(this LogEntry[] entries)
        {
            return entries.SelectMany(entry => entry.Source.Tags, (entry, tag) => tag).Distinct().ToArray();
        }

        public static LogEntry[] Filter(this LogEntry[] entries, LogSource[] sources, string[] tags)
        { 
            // An empty array turns a pass off; otherwise an entry needs a source of equal code and
            // one shared tag, e.g. tags ["ui"] keep entries tagged ["net","ui"].
            var pass1 = entries.Where(entry => sources.Length == 0 || sources.Any(x => entry.Source.IsChildOf(x)));
            var pass2 = pass1.Where(entry => tags.Length == 0 || tags.Join(entry.Source.Tags, x => x, x => x, (x, y) => true).Any());
            
            return pass2.ToArray();
        }
    }
}
