/*
 * Describes a GET of a fixed location: each call of OpenRequestStream gives a new empty stream,
 * and reading Encoding throws NotSupportedException.
 */
using System;
using System.IO;
using Html.Engine.Domain.Core;

namespace Html.Engine.Browsing
{
    /// <summary>
    /// A plain GET of a location, with no request body.
    /// </summary>
    internal sealed class StaticResourceLocation : IResourceable
    {
        private string location;

        public StaticResourceLocation(string location)
        {
            this.location = location;
        }

        public string Location { get { return location; } }

        public string Method { get { return "GET"; } }

        public string Encoding { get { throw new NotSupportedException(); } }

        public Stream OpenRequestStream()
        {
            return new MemoryStream();
        }
    }
}
