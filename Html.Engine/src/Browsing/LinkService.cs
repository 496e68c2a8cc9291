using System;

namespace Html.Engine.Browsing
{
    /// <summary>
    /// Resolves locations written in a page against the page's own location.
    /// </summary>
    internal sealed class LinkService
    {
        /// <summary>
        /// A relative location is resolved against the current one; an absolute one, or any
        /// location when there is no current one, is returned as it is.
        /// </summary>
        public string GetFullPath(string current, string location)
        {
            if (String.IsNullOrEmpty(current))
                return location;

            return new Uri(new Uri(current), location).ToString();
        }
    }
}
