/*
 * Raised when a host name cannot be resolved or no locator recognizes the host.
 */
using System;

namespace Draridex.GBDownloader.Engine.GeoLocation.Exception
{
    [Serializable]
    public sealed class NotFoundException : ApplicationException
    {
        public NotFoundException() : base()
        {
        }
    }
}
