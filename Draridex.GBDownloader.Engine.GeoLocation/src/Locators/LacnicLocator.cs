/*
 * Reads a LACNIC whois reply: the first trimmed country attribute becomes the code, and GetCountry
 * supplies its English name, falling back to the uppercased code.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using Draridex.GBDownloader.Engine.GeoLocation.Core;

namespace Draridex.GBDownloader.Engine.GeoLocation.Locators
{
    public sealed class LacnicLocator : WhoIsLocatorBase
    {
        public LacnicLocator(String server) : base(server)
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
            // Unlike the RIPE, APNIC and AFRINIC locators, no value is refused beyond the length
            // check, so any two-letter country such as br is accepted.
            return query.Any() && query.First().Length == 2;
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
