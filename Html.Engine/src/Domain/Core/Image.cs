/*
 * Represents an image element that can be fetched as a resource. Its location comes from the
 * Source link, the method is always GET and the request body is empty.
 */
using System;
using System.IO;

using Html.Engine.Domain.Scripting;

namespace Html.Engine.Domain.Core
{
    public sealed class Image : Element, IResourceable
    {
        public override ElementType Type { get { return ElementType.Image; } }

        public Link Source { get; set; }


        string IResourceable.Location { get { return Source.Location; } }

        string IResourceable.Method { get { return "GET"; } }

        /// <summary>
        /// Reading Encoding through the interface always throws.
        /// </summary>
        string IResourceable.Encoding { get { throw new NotSupportedException(); } }

        Stream IResourceable.OpenRequestStream()
        {
            return new MemoryStream();
        }
    }
}
