/*
 * Reads an AFRINIC whois reply for a host: the first country attribute, stripped of any trailing #
 * remark, becomes the location code, and GetCountry supplies its English name.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using Draridex.GBDownloader.Engine.GeoLocation.Core;

namespace Draridex.GBDownloader.Engine.GeoLocation.Locators
{
    public sealed class AfrinicLocator : WhoIsLocatorBase
    {
        public AfrinicLocator(String server)
            : base(server)
        {
        }

        protected override bool CanRecognize(String response)
        {
            String[] lines = GetLines(response, "%");
            var query = GetAttributes(lines, "country")
                .Select((line) =>
                {
                    // Drops an inline # remark, so a lowercased line such as country: za # note
                    // yields za.
                    return line.Split(new char[] { '#' })[0].Trim();
                });
            // A value of eu is refused, so TryLocate returns false and the service moves on to the
            // next locator.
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
