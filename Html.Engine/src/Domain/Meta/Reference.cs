/*
 * Describes a link to another resource, with its MIME type, title and forward and reverse
 * relationships, settable only in this assembly.
 */
using Html.Engine.Domain.Core;

namespace Html.Engine.Domain.Meta
{
    public sealed class Reference
    {
        public Link Link { get; internal set; }

        public string Mimetype { get; internal set; }

        public string Title { get; internal set; }

        public ReferenceRelationship Relationship { get; internal set; }
         
        public ReferenceRelationship Reverse { get; internal set; }
    }
}
