/*
 * Identifies where log entries come from by a code, a display name and a list of tags. Tagging
 * returns a new source with the extra tag, leaving the original unchanged, and equality, hashing
 * and IsChildOf all compare the code only, so a tagged variant still equals and matches its base.
 */
using System.Collections.Generic;
using System.Linq;

namespace Draridex.Commons.Logging
{
    public sealed class LogSource
    {
        private readonly string code;
        private readonly string name;
        private readonly List<string> tags;

        public static readonly LogSource Default = new LogSource(string.Empty, "Default");

        public LogSource(string code, string name)
        {
            this.code = code;
            this.name = name;
            this.tags = new List<string>();
        }

        private LogSource(LogSource source, string tag)
        {
            this.code = source.Code;
            this.name = source.Name;
            this.tags = new List<string>(source.Tags);
            // Tags accumulate, e.g. Tag("a").Tag("b") gives ["a","b"]; duplicates are not removed.
            this.tags.Add(tag);
        }

        public string Code => code;
        
        public string Name => name;
        
        public string[] Tags => tags.ToArray();
        
        /// <summary>
        /// A null tag is stored as an empty string.
        /// </summary>
        public LogSource Tag(string name) => new LogSource(this, name ?? string.Empty);

        public bool IsChildOf(LogSource parent)
        {
            if (Code != parent.Code)
                return false;

            return true;
        }
        
        public override int GetHashCode() => code.GetHashCode();

        public override bool Equals(object obj)
        {
            var source = obj as LogSource;
            if (source == null || source.Code != Code)
                return false;

            return true;
        }
    }
}
