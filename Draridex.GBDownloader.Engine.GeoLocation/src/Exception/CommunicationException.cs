/*
 * Raised when a whois exchange fails for any reason other than an unresolved host name.
 */
using System;

namespace Draridex.GBDownloader.Engine.GeoLocation.Exception
{
    [Serializable]
    public sealed class CommunicationException : ApplicationException
    {
        public CommunicationException()
            : base()
        {
        }
    }
}
