/*
 * Checks that a WCF service contract works end to end over net.tcp. The test hosts a local Peer,
 * opens a client channel to it, and calls Ping, then Queue, then Collect in that order. Collect
 * finds its links by the agreement id that Queue returned, so the two calls must reach the same
 * Peer instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Draridex.GBDownloader.Engine.Channels.P2P.Core;
using Xunit;

namespace Draridex.Tests
{
    public class PeerToPeerTests
    {
        /// <summary>
        /// PerSession gives each client channel its own Peer, so the queued dictionary keeps its
        /// entries between Queue and Collect on one channel.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
        private sealed class Peer : IGoogleBookDownloaderService
        {
            private readonly Dictionary<Guid, string[]> queued = new Dictionary<Guid, string[]>();
            /// <summary>
            /// Static because the test cannot reach the Peer instance that the host creates, so it
            /// reads the count through the type.
            /// </summary>
            public static int Pings;

            public void Ping() { Pings++; }

            public Agreement Queue(Specification specification)
            {
                var id = Guid.NewGuid();
                queued[id] = specification.Links;
                return new Agreement { Id = id, Links = specification.Links };
            }

            public Good Collect(Payment payment)
            {
                // Each entry's data is one byte holding the link's length: "a" gives 1 and "bcd"
                // gives 3.
                return new Good { Entries = queued[payment.Id].Select(link => new DataEntry { Link = link, Data = new byte[] { (byte)link.Length } }).ToArray() };
            }
        }

        [Fact]
        public void PeerHostsTheServiceAndAnotherQueuesAndCollects()
        {
            // The port comes from Server.FreePort, so each run listens on a port the system
            // currently reports as free.
            var address = new Uri("net.tcp://127.0.0.1:" + Server.FreePort() + "/peer");
            var binding = new NetTcpBinding(SecurityMode.None);
            var host = new ServiceHost(typeof(Peer));
            host.AddServiceEndpoint(typeof(IGoogleBookDownloaderService), binding, address);
            host.Open();
            var factory = new ChannelFactory<IGoogleBookDownloaderService>(binding, new EndpointAddress(address));
            try
            {
                var peer = factory.CreateChannel();

                peer.Ping();
                var agreement = peer.Queue(new Specification { Id = Guid.NewGuid(), Links = new[] { "a", "bcd" } });
                var good = peer.Collect(new Payment { Id = agreement.Id });

                Assert.Equal(1, Peer.Pings);
                Assert.Equal(new[] { "a", "bcd" }, agreement.Links);
                Assert.Equal(new[] { "a", "bcd" }, good.Entries.Select(x => x.Link));
                // Entry 1 is "bcd", whose length of 3 becomes its single data byte.
                Assert.Equal(new byte[] { 3 }, good.Entries[1].Data);
                ((IClientChannel)peer).Close();
            }
            finally
            {
                // Closes the client factory before the host, which stops the listener.
                factory.Close();
                host.Close();
            }
        }
    }
}
