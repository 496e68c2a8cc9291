/*
 * Checks geographic lookup of hosts through the registry locators, the list of available
 * locations, and the cached public-address resolver. GeoLocationService is built per test over a
 * LoggingManager, so a lookup's log line can be read back from that manager. The resolver test
 * reaches its private static cache fields by reflection so it can force, skip and break refreshes.
 */
using System;
using System.Linq;
using System.Reflection;
using Draridex.Commons.Logging;
using Draridex.GBDownloader.Engine.Channels.Helpers;
using Draridex.GBDownloader.Engine.GeoLocation.Core;
using Draridex.GBDownloader.Engine.GeoLocation.Exception;
using Draridex.GBDownloader.Engine.GeoLocation.Impl;
using Draridex.GBDownloader.Engine.GeoLocation.Locators;
using Xunit;

namespace Draridex.Tests
{
    /// <summary>
    /// Runs against the whois and public-address stand-ins that stubs/setup.sh starts.
    /// </summary>
    public class GeoLocationTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets an empty log.
        /// </summary>
        private readonly LoggingManager logger = new LoggingManager();

        [Fact]
        public void RipeAddressGivesItsCountryAndIsLogged()
        {
            var location = new GeoLocationService(logger).GetLocation(new Host("193.0.0.1"));

            Assert.Equal("nl", location.Code);
            Assert.Equal("Netherlands", location.Name);
            // An empty source array asks for every entry, so the assertion finds the lookup's line
            // whatever its source.
            Assert.Contains(logger.GetAllEntries(new LogSource[0]), x => x.Content == "'193.0.0.1' location is 'Netherlands'");
        }

        [Fact]
        public void RegistriesThatDoNotKnowOrPassOnAreSkipped()
        {
            var service = new GeoLocationService(logger);

            // Each of these addresses is first met by a registry that does not know it or only
            // refers it on; the service goes on to a later locator that returns the country.
            Assert.Equal("de", service.GetLocation(new Host("62.40.100.1")).Code);
            Assert.Equal("br", service.GetLocation(new Host("200.160.2.3")).Code);
            Assert.Equal("za", service.GetLocation(new Host("1.0.0.1")).Code);
            Assert.Equal("mu", service.GetLocation(new Host("196.216.2.1")).Code);
        }

        [Fact]
        public void HostNameIsLocatedByItsFirstAddress()
        {
            // A name is resolved to addresses and only the first is located.
            Assert.Equal("cz", new GeoLocationService(logger).GetLocation(new Host("whois.ripe.net")).Code);
        }

        [Fact]
        public void UnknownAddressOrNameGivesNotFound()
        {
            var service = new GeoLocationService(logger);

            // A private-range address has no registry entry, and a name under the reserved
            // .invalid domain never resolves; both end in NotFoundException, not a null location.
            Assert.Throws<NotFoundException>(() => service.GetLocation(new Host("10.1.2.3")));
            Assert.Throws<NotFoundException>(() => service.GetLocation(new Host("no-such-host.invalid")));
        }

        [Fact]
        public void RegistryThatIsDownGivesCommunicationException()
        {
            Location location;

            // The locator is pointed at the loopback host, where the test expects no registry to
            // answer, so the connection failure surfaces as CommunicationException.
            Assert.Throws<CommunicationException>(() => new RipeLocator("127.0.0.1").TryLocate(out location, new Host("193.0.0.1")));
        }

        [Fact]
        public void AvailableLocationsAreDistinctRegions()
        {
            var locations = new GeoLocationService(logger).GetAvailableLocations();

            // Codes in this list are upper case, while GetLocation returns lower-case codes.
            Assert.Contains(locations, x => x.Code == "NL" && x.Name == "Netherlands");
            Assert.Equal(locations.Length, locations.Select(x => x.Code).Distinct().Count());
        }

        [Fact]
        public void ArinRecognisesAFinalAnswerAndPassesOverAReferral()
        {
            Location location;
            var arin = new ArinLocator("whois.arin.net");

            // For an address that registry answers itself, TryLocate returns true yet leaves
            // location null. A referred address and a private one both return false.
            Assert.True(arin.TryLocate(out location, new Host("8.8.8.8")));
            Assert.Null(location);
            Assert.False(arin.TryLocate(out location, new Host("193.0.0.1")));
            Assert.False(arin.TryLocate(out location, new Host("10.0.0.1")));
        }

        [Fact]
        public void PublicAddressIsReadCachedAndKeptOnFailure()
        {
            var checkedAt = typeof(MyIPResolver).GetField("lastChecked", BindingFlags.Static | BindingFlags.NonPublic);

            var result = typeof(MyIPResolver).GetField("lastResult", BindingFlags.Static | BindingFlags.NonPublic);
            // Setting the last check to DateTime.MinValue makes the cache look stale, so the next
            // call does a real request.
            checkedAt.SetValue(null, DateTime.MinValue);

            var address = MyIPResolver.GetMyPublicIP();
            Assert.StartsWith("127.", address);
            // With a fresh check time, a planted value comes straight back, proving no request is
            // made inside the cache window.
            result.SetValue(null, "cached");
            Assert.Equal("cached", MyIPResolver.GetMyPublicIP());
            // Eleven minutes back is outside the window, so the request runs again and replaces
            // the planted value.
            checkedAt.SetValue(null, DateTime.Now.AddMinutes(-11));
            Assert.Equal(address, MyIPResolver.GetMyPublicIP());

            checkedAt.SetValue(null, DateTime.Now.AddMinutes(-11));
            // The proxy is one nothing answers on, so the refresh fails and the last good result
            // must be returned.
            System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:9");
            try
            {
                Assert.Equal(address, MyIPResolver.GetMyPublicIP());
            }
            finally
            {
                // DefaultWebProxy is process-wide, so it is reset even when the assertion fails,
                // keeping later web requests in the run unaffected.
                System.Net.WebRequest.DefaultWebProxy = null;
            }
        }
    }
}
