/*
 * Contract for locating one host and for listing the selectable regions as Location values.
 */
using Draridex.GBDownloader.Engine.GeoLocation.Core;

namespace Draridex.GBDownloader.Engine.GeoLocation
{
    public interface IGeoLocationService
    {
        Location GetLocation(Host host);
        Location[] GetAvailableLocations();
    }
}
