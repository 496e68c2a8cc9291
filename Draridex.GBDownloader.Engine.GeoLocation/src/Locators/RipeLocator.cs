/*
 * Reads a RIPE whois reply: the first country attribute, with any # remark removed, becomes the
 * location code, and GetCountry turns it into an English region name.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using Draridex.GBDownloader.Engine.GeoLocation.Core;

namespace Draridex.GBDownloader.Engine.GeoLocation.Locators
{
    public sealed class RipeLocator : WhoIsLocatorBase
    {
        public RipeLocator(String server) : base(server)
        {
        }

        protected override bool CanRecognize(String response)
        {
            String[] lines = GetLines(response, "%");
            var query = GetAttributes(lines, "country")
                .Select((line) =>
                {
                    // Splitting before trimming means country: nl # comment yields nl rather than
                    // failing the two-letter check.
                    return line.Split(new char[] { '#' })[0].Trim();
                });
            // A value of eu is refused, which leaves the host to the next locator.
            return query.Any() && query.First().Length == 2 && query.First() != "eu";
        }

        protected override Location Recognize(String response)
        {
            String[] lines = GetLines(response, "%");
            var query = GetAttributes(lines, "country")
                .Select((line) =>
                {
                    return line.Split(new char[] { '#' })[0].Trim();
                });

            return new Location(query.First(), GetCountry(query.First()));
        }
    }
}
