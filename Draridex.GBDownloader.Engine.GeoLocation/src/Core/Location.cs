/*
 * Pairs a region code with a display name, both fixed at construction; whois locators pass a
 * lowercase code, GetAvailableLocations an uppercase RegionInfo one.
 */
namespace Draridex.GBDownloader.Engine.GeoLocation.Core
{
    public sealed class Location
    {
        private string code;
        private string name;

        public Location(string code, string name)
        {
            this.code = code;
            this.name = name;
        }

        public string Code
        {
            get { return code; }
        }
        public string Name
        {
            get { return name; }
        }
    }
}
