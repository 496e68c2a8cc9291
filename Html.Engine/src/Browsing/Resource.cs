/*
 * Pairs a stream factory with a content type and size; OpenStream calls the factory each time, so
 * each call may return a separate stream.
 */
using System;
using System.IO;

namespace Html.Engine.Browsing
{
    public sealed class Resource
    {
        private Func<Stream> streamProvider;
        private string       type;
        private long         length;

        public Resource(Func<Stream> streamProvider, string type, long length)
        {
            this.streamProvider = streamProvider;
            this.type = type;
            this.length = length;
        }

        public bool IsBinaryStream()
        {
            // Only types beginning with "text/html" count as non-binary, so "text/plain" is
            // binary; a null type throws here.
            return !type.StartsWith("text/html");
        }

        public long Size
        {
            get { return this.length; }
        }

        public Stream OpenStream()
        {
            return streamProvider();
        }
    }
}
