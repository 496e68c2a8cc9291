/*
 * Decides whether a whois reply for a host is usable: it must carry no referralserver attribute
 * and at least one country attribute.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using Draridex.GBDownloader.Engine.GeoLocation.Core;

namespace Draridex.GBDownloader.Engine.GeoLocation.Locators
{
    public sealed class ArinLocator : WhoIsLocatorBase
    {
        public ArinLocator(String server) : base(server)
        {
        }

        protected override bool CanRecognize(String response)
        {
            String[] lines = GetLines(response, "%");
            String[] servers = GetAttributes(lines, "referralserver");
            var query = GetAttributes(lines, "country")
                .Select((line) =>
                {
                    return line.Split(new char[] { '#' })[0].Trim();
                });
            // Only existence is checked here, so a single country line of any length is enough,
            // while any referralserver line refuses the reply.
            return servers.Length == 0 && query.Any();
        }

        protected override Location Recognize(String response)
        {
            return null;
        }
    }
}
