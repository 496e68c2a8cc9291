/*
 * Fetches a location with WebRequest, writing a request body first for POST, and returns a
 * Resource over the fully buffered response. Both verbs share CreateRequest, which attaches the
 * cookie container only to HTTP requests, and Read, which copies the body into memory before the
 * response is disposed.
 */
using System;
using System.IO;
using System.Net;

namespace Html.Engine.Browsing
{
    /// <summary>
    /// Loads resources with WebRequest; the whole response is read before it is handed on.
    /// </summary>
    public sealed class DefaultResourceLoader : IResourceLoader
    {
        public Resource Get(String resource, CookieContainer cookie)
        {
            var request = CreateRequest(resource, cookie);
            request.Method = "GET";
            return Read(request);
        }

        public Resource Post(String resource, String encoding, Stream data, CookieContainer cookie)
        {
            var request = CreateRequest(resource, cookie);
            request.Method = "POST";
            request.ContentType = encoding;
            using (var stream = request.GetRequestStream())
            {
                // The caller's stream is copied from its current position and is left open.
                data.CopyTo(stream);
            }
            return Read(request);
        }

        private static WebRequest CreateRequest(String resource, CookieContainer cookie)
        {
            var request = WebRequest.Create(resource);
            var http = request as HttpWebRequest;
            if (http != null)
            {
                http.CookieContainer = cookie;
            }
            return request;
        }

        private static Resource Read(WebRequest request)
        {
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                var data = buffer.ToArray();
                // Each call of the factory opens a new stream over the same bytes, so the resource
                // can still be read after the response has closed.
                return new Resource(() => new MemoryStream(data), response.ContentType, data.Length);
            }
        }
    }
}
