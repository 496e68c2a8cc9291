/*
 * Reads an APNIC whois reply: the first country attribute, trimmed but otherwise kept whole,
 * becomes the code, and GetCountry supplies the name.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using Draridex.GBDownloader.Engine.GeoLocation.Core;

namespace Draridex.GBDownloader.Engine.GeoLocation.Locators
{
    public sealed class ApnicLocator : WhoIsLocatorBase
    {
        public ApnicLocator(String server) : base(server)
        {
        }

        protected override bool CanRecognize(String response)
        {
            String[] lines = GetLines(response, "%");
            var query = GetAttributes(lines, "country")
                .Select((line) =>
                {
                    return line.Trim();
                });
            // Without # stripping, a value like jp # note is longer than two characters and is
            // refused; au is refused as well, so TryLocate reports false.
            return query.Any() && query.First().Length == 2 && query.First() != "au";
        }

        protected override Location Recognize(String response)
        {
            String[] lines = GetLines(response, "%");
            var query = GetAttributes(lines, "country")
                .Select((line) =>
                {
                    return line.Trim();
                });

            return new Location(query.First(), GetCountry(query.First()));
        }
    }
}
