using System;
using System.IO;
using System.Net;
using Html.Engine.Domain;
using Html.Engine.Domain.Core;
using Html.Engine.Serialization;

namespace Html.Engine.Browsing
{
    /// <summary>
    /// Represents HTML browser capable of navigating to given resource, retrieving information about current page, modifing DOM tree and submitting new resources.
    /// </summary>
    public class Browser : IBrowser
    {
        private CookieContainer cookie;
        private Page page;
        private string location;
        private IBrowsingInterface iface;
        private IResourceLoader resourceLoader;

        public Browser()
        {
            this.cookie = new CookieContainer();
            this.iface = new BrowsingInterface(this);
            this.resourceLoader = new DefaultResourceLoader();
        }

        internal string GetCurrentLocation()
        {
            return location;
        }

        public IResourceLoader ResourceLoader
        {
            get { return resourceLoader; }
            set { this.resourceLoader = value; }
        }

        /// <summary>
        /// Returns the browsing interface of the browser.
        /// </summary>
        public IBrowsingInterface GetInterface()
        {
            return iface;
        }

        /// <summary>
        /// Returns the page which is currently loaded by the browser.
        /// </summary>
        /// <returns>Current page instance, or null if there is no page loaded yet.</returns>
        public Page GetUnderlyingPage()
        {
            return page;
        }

        /// <summary>
        /// Reads, parses and renders page from given location.
        /// </summary>
        /// <param name="location">URI of the resource to read.</param>
        public void NavigateTo(String location)
        {
            var deserializer = new PageDeserializer();
            // Location and page are set only once the new page is read, so a failure keeps both.
            using (var stream = resourceLoader.Get(location, cookie).OpenStream())
            {
                var page = AttachEventsToPage(deserializer.Deserialize<Page>(stream));
                this.location = location;
                this.page = page;
            }
        }

        /// <summary>
        /// Gets the resource data from given resource location. This method DOES NOT perform requests for external resources.
        /// </summary>
        /// <param name="resource">Local URI of the resource.</param>
        /// <seealso cref="NavigateTo"/>
        public Resource GetResourceData(String resource)
        {
            return GetResourceData(new StaticResourceLocation(resource));
        }

        /// <summary>
        /// Gets the resource data from given resourceable object. This method DOES NOT perform requests for external resources.
        /// </summary>
        /// <seealso cref="NavigateTo"/>
        public Resource GetResourceData(IResourceable resource)
        {
            // The method string must match exactly in upper case; any other value, including
            // lower-case "get", throws.
            switch (resource.Method)
            {
                case "GET": return GetResourceDataViaGetMethod(resource);
                case "POST": return GetResourceDataViaPostMethod(resource);

                default: throw new NotSupportedException();
            }
        }

        private Resource GetResourceDataViaGetMethod(IResourceable resource)
        {
            var service = new LinkService();
            // An empty location reuses the current page's location, and relative ones are resolved
            // against it.
            var location = String.IsNullOrEmpty(resource.Location) ? this.location : service.GetFullPath(this.location, resource.Location);

            var builder = new UriBuilder(location);
            // The request body becomes the query only when the URL has none, so an existing query
            // wins and the body is then never read.
            if (String.IsNullOrEmpty(builder.Query))
            {
                using (var stream = resource.OpenRequestStream())
                using (var reader = new StreamReader(stream))
                    builder.Query = reader.ReadToEnd();
            }

            return resourceLoader.Get(builder.ToString(), cookie);
        }

        private Resource GetResourceDataViaPostMethod(IResourceable resource)
        {
            var service = new LinkService();
            var location = String.IsNullOrEmpty(resource.Location) ? this.location : service.GetFullPath(this.location, resource.Location);

            using (var stream = resource.OpenRequestStream())
                return resourceLoader.Post(location, resource.Encoding, stream, cookie);
        }

        /// <summary>
        /// Submits the form and parses returned page
        /// </summary>
        /// <param name="resource">Resource to submit.</param>
        public Page Submit(ISubmittable resource)
        {
            var deserializer = new PageDeserializer();

            // Unlike NavigateTo, the browser's location and page are not updated, so the caller
            // owns the returned page.
            var stream = GetResourceData(resource);
            using (var output = stream.OpenStream())
            {
                return AttachEventsToPage(deserializer.Deserialize<Page>(output));
            }
        }

        /// <summary>
        /// Submits the form and parses returned page
        /// </summary>
        /// <param name="resource">Resource to submit.</param>
        /// <typeparam name="T">Type of element to return.</typeparam>
        public T SubmitAs<T>(ISubmittable resource)
            where T: Element
        {
            var deserializer = new PageDeserializer();

            // No events are attached because the result may be any element type.
            var stream = GetResourceData(resource);
            using (var output = stream.OpenStream())
            {
                return deserializer.Deserialize<T>(output);
            }
        }

        /// <summary>
        /// Attaches new event handlers to the page, setups OM tree, etc.
        /// </summary>
        private Page AttachEventsToPage(Page page)
        {
            return page;
        }
    }

    internal sealed class BrowsingInterface : IBrowsingInterface
    {
        private Browser browser;

        public BrowsingInterface(Browser browser)
        {
            this.browser = browser;
        }

        /// <summary>
        /// The link is resolved against the current location and then loaded through NavigateTo,
        /// which replaces the browser's page.
        /// </summary>
        public void Follow(Domain.Core.LinkElement target)
        {
            var service = new LinkService();
            var current = browser.GetCurrentLocation();
            var location = target.Target.Location;
            var path = service.GetFullPath(current, location);

            browser.NavigateTo(path);
        }
    }
}
