/*
 * Contract for one lookup that reports through its bool whether a location was found for the host.
 */
namespace Draridex.GBDownloader.Engine.GeoLocation.Core
{
    public interface ILocator
    {
        bool TryLocate(out Location location, Host host);
    }
}
