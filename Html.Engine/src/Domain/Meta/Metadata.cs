/*
 * Holds one metadata entry's name, content, scheme and type; only this assembly sets them.
 */
namespace Html.Engine.Domain.Meta
{
    public sealed class Metadata
    {
        public string Name { get; internal set; }

        public string Content { get; internal set; }

        public string Scheme { get; internal set; }

        public MetadataType Type { get; internal set; }
    }
}
