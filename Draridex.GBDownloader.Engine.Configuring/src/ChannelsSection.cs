/*
 * Holds per-channel enable flags and weights for the three download channels and owns the direct,
 * proxy and peer-to-peer subsections, which it exposes both as properties and through
 * GetSubsections. Channels are keyed by Guid: a channel not in the disabled set counts as enabled,
 * and one with no stored weight reads as the default weight. The query and mutator methods and
 * Load/Save are Synchronized, so calls through them lock on the instance and never touch the set
 * and map concurrently. Save writes one Channel element per Guid found in either collection, and
 * Load reads that same shape back.
 */
using Draridex.Commons.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace Draridex.GBDownloader.Engine.Configuring
{
    public sealed class ChannelsSection : IConfigurationSection
    {
        public const string SectionCode = "CHANNELS";
        
        /// <summary>
        /// Weight that GetWeight reports for a channel never given one through SetWeight or Load.
        /// </summary>
        private const int DefaultChannelWeight = 5;

        private DirectChannelSection direct;
        private ProxyChannelSection proxies;
        private PeerToPeerSection p2p;
        /// <summary>
        /// Only disabled channels are stored, so absence means enabled and an unknown Guid is
        /// reported as enabled.
        /// </summary>
        private HashSet<Guid> disabled = new HashSet<Guid>();
        private Dictionary<Guid, int> weights = new Dictionary<Guid, int>();

        public ChannelsSection()
        {
            direct = new DirectChannelSection();
            proxies = new ProxyChannelSection();
            p2p = new PeerToPeerSection();
        }
        
        public DirectChannelSection Direct
        {
            get { return direct; }
        }
        
        public ProxyChannelSection Proxies
        {
            get { return proxies; }
        }

        public PeerToPeerSection PeerToPeer
        {
            get { return p2p; }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool IsEnabled(Guid channel)
        {
            return !disabled.Contains(channel);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Enable(Guid channel)
        {
            disabled.Remove(channel);
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Disable(Guid channel)
        {
            if (!disabled.Contains(channel))
            {
                disabled.Add(channel);
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public int GetWeight(Guid channel)
        {
            return weights.ContainsKey(channel) ? weights[channel] : DefaultChannelWeight;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SetWeight(Guid channel, int weight)
        {
            if (!weights.ContainsKey(channel))
            {
                weights.Add(channel, weight);
            }

            weights[channel] = weight;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool IsPrimaryChannel(Guid channel)
        {
            // Dispatches on the three known subsection Ids. Any other Guid is not primary, even
            // one present in the weights or disabled collections. Only the proxy section can
            // answer false, depending on its usage setting.
            return channel == DirectChannelSection.Id ? direct.IsPrimary() :
                channel == ProxyChannelSection.Id ? proxies.IsPrimary() :
                channel == PeerToPeerSection.Id ? p2p.IsPrimary() :
                false;
        }

        string IConfigurationSection.Code
        {
            get { return SectionCode; }
        }

        IConfigurationSection[] IConfigurationSection.GetSubsections()
        {
            return new IConfigurationSection[] { direct, proxies, p2p };
        }

        bool IConfigurationSection.HasSubsections()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        void IConfigurationSection.Load(XElement data)
        {
            // Each Channel element must carry id, enabled and weight attributes. A missing one
            // gives a null Attribute, and the .Value access throws; a malformed Guid, bool or int
            // throws from its parser. ToArray parses every element before any state changes, so a
            // bad element leaves both collections untouched.
            var items = data.Elements("Channel").
                Select(element => new { element = element, id = element.Attribute("id").Value }).
                Select(x => new { withId = x, enabled = x.element.Attribute("enabled").Value }).
                Select(x => new { withEnabled = x, weight = x.withId.element.Attribute("weight").Value } ).
                Select(x => new { channel = new Guid(x.withEnabled.withId.id), enabled = bool.Parse(x.withEnabled.enabled), weight = int.Parse(x.weight) }).
                ToArray();

            foreach (var item in items)
            {
                if (!item.enabled)
                {
                    disabled.Add(item.channel);
                }

                // Dictionary.Add throws ArgumentException if the same id appears twice in the data
                // or already has a weight, for example from an earlier SetWeight or Load on this
                // instance.
                weights.Add(item.channel, item.weight);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        void IConfigurationSection.Save(XElement data)
        {
            // The union of both collections means a disabled channel with no stored weight is
            // still written: a Guid only in disabled yields enabled=false and weight=5. The
            // IsEnabled and GetWeight calls re-enter this instance's lock, which Monitor allows on
            // the same thread.
            foreach (var channel in disabled.Concat(weights.Keys).Distinct())
            {
                data.Add(new XElement("Channel",
                    new XAttribute("id", channel.ToString()),
                    new XAttribute("enabled", IsEnabled(channel)),
                    new XAttribute("weight", GetWeight(channel))));
            }
        }
    }
}
