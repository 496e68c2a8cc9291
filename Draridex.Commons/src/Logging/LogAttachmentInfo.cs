/*
 * Immutable pair of an attachment's display name and the file path the save and export commands
 * read from.
 */
namespace Draridex.Commons.Logging
{
    public sealed class LogAttachmentInfo
    {
        private readonly string name;
        private readonly string location;

        public LogAttachmentInfo(string name, string location)
        {
            this.name = name;
            this.location = location;
        }

        public string Name => name;

        public string Location => location;
    }
}
