/*
 * Closed set of four log levels: the constructor is private, so only the static instances exist,
 * each with a short code and a display name.
 */
namespace Draridex.Commons.Logging
{
    public sealed class LogLevel
    {
        private readonly string code;
        private readonly string name;

        private LogLevel(string code, string name)
        {
            this.code = code;
            this.name = name;
        }

        public string Code => code;

        public string Name => name;

        /// <summary>
        /// Equality and hashing go by code alone, kept in step so levels work as dictionary keys.
        /// </summary>
        public override int GetHashCode() => code.GetHashCode();

        public override bool Equals(object obj)
        {
            var level = obj as LogLevel;

            return level != null && level.Code == Code;
        }

        public static readonly LogLevel Debug = new LogLevel("DBG", "Debug");

        public static readonly LogLevel Info = new LogLevel("INF", "Info");

        public static readonly LogLevel Warning = new LogLevel("WRN", "Warning");

        public static readonly LogLevel Fatal = new LogLevel("FTL", "Fatal");
    }
}
