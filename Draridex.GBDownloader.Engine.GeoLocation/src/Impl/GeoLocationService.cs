/*
 * Locates a host by asking whois locators for the RIPE, LACNIC, APNIC and AFRINIC servers in that
 * order, and returns the first location one of them recognizes. A resolution or communication
 * failure from any locator ends the search with that exception rather than moving on to the next
 * one. The region list comes separately from .NET culture data, using the same culture scan as
 * GetCountry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draridex.Commons.Logging;
using Draridex.GBDownloader.Engine.GeoLocation.Core;
using Draridex.GBDownloader.Engine.GeoLocation.Locators;

namespace Draridex.GBDownloader.Engine.GeoLocation.Impl
{
    public sealed class GeoLocationService : IGeoLocationService
    {
        private static readonly LogSource Source = new LogSource("GEO", String.Empty);
        private ILogger logger;
        private List<ILocator> locators = new List<ILocator>();

        public GeoLocationService(ILogger logger)
        {
            this.logger = logger;
            // Order decides the result: RIPE is asked first, and LACNIC accepts any two-letter
            // country, so APNIC is consulted only when LACNIC's reply has none.
            this.locators.Add(new RipeLocator("whois.ripe.net"));
            this.locators.Add(new LacnicLocator("whois.lacnic.net"));
            this.locators.Add(new ApnicLocator("whois.apnic.net"));
            this.locators.Add(new AfrinicLocator("whois.afrinic.net"));
        }

        public Location GetLocation(Host host)
        {
            logger.Log(Source, LogLevel.Debug, String.Format("Geolocating node '{0}'...", host.Address));
            foreach (ILocator locator in locators)
            {
                try
                {
                    Location location = null;
                    if (locator.TryLocate(out location, host))
                    {
                        logger.Log(Source, LogLevel.Debug, String.Format("'{0}' location is '{1}'", host.Address, location.Name));
                        return location;
                    }
                }
                catch (Exception.NotFoundException)
                {
                    throw;
                }
                catch (Exception.CommunicationException)
                {
                    throw;
                }
            }
            // Reached only when all four locators returned false.
            throw new Exception.NotFoundException();
        }
        public Location[] GetAvailableLocations()
        {
            var query = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures)
                .Where((culture) =>
                {
                    // RegionInfo rejects neutral culture names and the invariant culture has an
                    // empty name, so both are filtered out before the conversion.
                    return !culture.IsNeutralCulture && !String.IsNullOrEmpty(culture.Name);
                })
                .Select((culture) =>
                {
                    return new System.Globalization.RegionInfo(culture.Name);
                })
                .Distinct()
                .Select((info) =>
                {
                    return new Location(info.TwoLetterISORegionName, info.EnglishName);
                });
            return query.ToArray();
        }
    }
}
