/*
 * Carries out one whois exchange per lookup and leaves the reading of the reply to subclasses.
 * TryLocate turns the host into an IP literal, sends it to TCP port 43 of the configured server
 * and reads until the server closes the connection. It then calls CanRecognize and, only when that
 * returns true, Recognize on the same text. GetLines, GetAttributes and GetCountry are the shared
 * parsing helpers, and every failure inside TryLocate surfaces as NotFoundException or
 * CommunicationException.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Draridex.GBDownloader.Engine.GeoLocation.Core;

namespace Draridex.GBDownloader.Engine.GeoLocation.Locators
{
    public abstract class WhoIsLocatorBase : ILocator
    {
        private string server;

        protected WhoIsLocatorBase(string server)
        {
            this.server = server;
        }

        public bool TryLocate(out Location location, Host host)
        {
            location = null;
            try
            {
                using (TcpClient client = new TcpClient(server, 43))
                {
                    using (NetworkStream nstream = client.GetStream())
                    {
                        using (StreamWriter sw = new StreamWriter(nstream))
                        {
                            using (StreamReader sr = new StreamReader(nstream))
                            {
                                IPAddress ip = null;
                                String hostAddress = host.Address;
                                // A literal IP is sent as is; a name is resolved by DNS and its
                                // first address is sent, so an unresolvable name raises a
                                // HostNotFound SocketException, handled below.
                                if (!IPAddress.TryParse(hostAddress, out ip))
                                {
                                    hostAddress = new IPAddress(Dns.GetHostEntry(host.Address).AddressList.First().GetAddressBytes()).ToString();
                                }
                                sw.WriteLine(hostAddress);
                                // StreamWriter buffers its output, so without Flush the query
                                // would not reach the server before ReadToEnd waits for the reply.
                                sw.Flush();
                                // ReadToEnd returns only once the server closes the connection,
                                // which a whois server does after answering.
                                String response = sr.ReadToEnd();
                                if (!CanRecognize(response))
                                {
                                    return false;
                                }
                                location = Recognize(response);
                                return true;
                            }
                        }
                    }
                }
            }
            catch (SocketException se)
            {
                // HostNotFound can come from resolving either the whois server or the queried host
                // name, and both become NotFoundException; any other socket error becomes
                // CommunicationException.
                if (se.SocketErrorCode == SocketError.HostNotFound)
                {
                    throw new Exception.NotFoundException();
                }
                else
                {
                    throw new Exception.CommunicationException();
                }
            }
            catch
            {
                // Any other failure, including an empty DNS address list or an exception thrown by
                // CanRecognize or Recognize, is reported as CommunicationException.
                throw new Exception.CommunicationException();
            }
        }
        /// <summary>
        /// Lines are trimmed before the prefix test, so indented comment lines are dropped too, and
        /// blank lines vanish; for example a percent-sign note line followed by "  Country: NL"
        /// yields the single entry country: nl. Because every line is lowercased, callers must
        /// compare against lowercase names and values.
        /// </summary>
        protected String[] GetLines(String data, String comment)
        {
            String[] source = data.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var query = source
                .Select((line) =>
                {
                    return new
                    {
                        trimmed = line.Trim()
                    };
                })
                .Where((o) =>
                {
                    return !o.trimmed.StartsWith(comment);
                })
                .Where((o) =>
                {
                    return o.trimmed.Length > 0;
                })
                .Select((o) =>
                {
                    return o.trimmed.ToLower();
                });

            return query.ToArray();
        }
        /// <summary>
        /// Splits at the first colon only, so a value that holds colons stays whole, and lines
        /// without a colon are skipped. The key must equal name exactly, and it is lowercase after
        /// GetLines. Returns every matching value, trimmed, in reply order; for example country: nl
        /// # x gives nl # x.
        /// </summary>
        protected String[] GetAttributes(String[] lines, String name)
        {
            var query = lines
                .Select((line) =>
                {
                    return new
                    {
                        parts = line.Split(new char[] { ':' }, 2)
                    };
                })
                .Where((o) =>
                {
                    return o.parts.Length == 2;
                })
                .Where((o) =>
                {
                    return o.parts[0].Trim() == name;
                })
                .Select((o) =>
                {
                    return o.parts[1].Trim();
                });
            return query.ToArray();
        }

        /// <summary>
        /// Matches the code case-insensitively against the two-letter region names of the specific
        /// cultures and returns the first English name found; an unknown code such as xx comes back
        /// as XX.
        /// </summary>
        protected String GetCountry(String code)
        {
            var query = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures)
                .Where((culture) =>
                {
                    return !culture.IsNeutralCulture && !String.IsNullOrEmpty(culture.Name);
                })
                .Select((culture) =>
                {
                    return new System.Globalization.RegionInfo(culture.Name);
                })
                .Distinct()
                .Where((info) =>
                {
                    return info.TwoLetterISORegionName.ToLower() == code.ToLower();
                })
                .Select((info) =>
                {
                    return info.EnglishName;
                });
            return query.FirstOrDefault() ?? code.ToUpper();
        }
        /// <summary>
        /// Implementations parse the raw reply; TryLocate calls Recognize only after CanRecognize
        /// has accepted the same response.
        /// </summary>
        protected abstract bool CanRecognize(String response);
        protected abstract Location Recognize(String response);
    }
}
