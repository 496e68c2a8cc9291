/*
 * Fetches text from a fixed web address and caches it for ten minutes; the method is synchronized,
 * so concurrent callers wait on one lookup.
 */
using System;
using System.Net;
using System.Text;

namespace Draridex.GBDownloader.Engine.Channels.Helpers
{
    public static class MyIPResolver
    {
        private static string lastResult = string.Empty;
        private static DateTime lastChecked = DateTime.MinValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static string GetMyPublicIP()
        {
            // Checked at minute 0, calls before minute 10 return the stored text without a
            // request.
            if (lastChecked + TimeSpan.FromMinutes(10) > DateTime.Now)
                return lastResult;
            // On any failure lastChecked stays unchanged, so the next call retries, and the
            // previous text, initially empty, is returned.
            try
            {
                string url = "http://www.geekpedia.com/ip.php";
                using (var client = new WebClient())
                    lastResult = Encoding.UTF8.GetString(client.DownloadData(url));
                lastChecked = DateTime.Now;
            }
            catch
            {
            }
            return lastResult;
        }
    }
}
