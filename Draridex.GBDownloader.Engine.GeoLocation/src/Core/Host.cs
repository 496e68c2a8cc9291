/*
 * Holds the address string, an IP literal or a host name, that a whois lookup is made for.
 */
namespace Draridex.GBDownloader.Engine.GeoLocation.Core
{
    public sealed class Host
    {
        private string address;

        public Host(string address)
        {
            this.address = address;
        }

        public string Address
        {
            get { return address; }
        }
    }
}
