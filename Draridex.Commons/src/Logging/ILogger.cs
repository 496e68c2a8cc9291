/*
 * Logs text with a source, level and optional attachments.
 */
namespace Draridex.Commons.Logging
{
    public interface ILogger
    {
        void Log(LogSource source, LogLevel level, string content, params LogAttachmentInfo[] attachments);
    }
}
