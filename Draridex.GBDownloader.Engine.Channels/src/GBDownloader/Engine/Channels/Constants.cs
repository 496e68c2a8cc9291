/*
 * Shared values for the channels code: one log source and two fixed strings.
 */
using Draridex.Commons.Logging;

namespace Draridex.GBDownloader.Engine.Channels
{
    public sealed class Constants
    {
        /// <summary>
        /// Single static log source with the short code and name shown, created once per app
        /// domain.
        /// </summary>
        public readonly static LogSource Source = new LogSource("CHL", "Channels");

        public const string UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729)";
        public const string GoogleCookieLink = "http://www.google.com";
    }
}
