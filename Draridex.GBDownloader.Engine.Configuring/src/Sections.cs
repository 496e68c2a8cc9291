/*
 * Defines three more configuration sections: the direct channel, the peer-to-peer channel and the
 * quality settings. The two channel sections use the text form of their Guid Id as section code,
 * report themselves primary unconditionally, and keep timeouts as whole seconds converted to and
 * from TimeSpan. The quality section keeps an optional default resolution and writes its absence
 * as an empty element. In each section, Save writes current values as child elements, and Load
 * overwrites only the values whose elements are present.
 */
using Draridex.Commons.Configuration;
using System;
using System.Xml.Linq;

namespace Draridex.GBDownloader.Engine.Configuring
{
    public sealed class DirectChannelSection : IConfigurationSection
    {
        public static readonly Guid Id = new Guid("{8D4FAF4C-86FB-44ae-A60B-33AB2233B278}");
        /// <summary>
        /// Guid.ToString() yields the lowercase hyphenated form, which becomes the section code;
        /// the Id itself is what ChannelsSection.IsPrimaryChannel tests.
        /// </summary>
        public static readonly string SectionCode = Id.ToString();

        private const string WarmUpTimeoutKey = "WarmUpTimeout";
        private const string DownloadTimeoutKey = "DownloadTimeout";

        private int warmupTimeoutInSeconds;
        private int downloadTimeoutInSeconds;
        
        public DirectChannelSection()
        {
            warmupTimeoutInSeconds = 30;
            downloadTimeoutInSeconds = 30;            
        }
        
        public TimeSpan GetWarmUpTimeout()
        {
            return TimeSpan.FromSeconds(warmupTimeoutInSeconds);
        }
        
        public TimeSpan GetDownloadTimeout()
        {
            return TimeSpan.FromSeconds(downloadTimeoutInSeconds);
        }
        
        public void SetWarmUpTimeout(TimeSpan timeout)
        {
            // Rounded to whole seconds with the to-even rule, so 2.5 s is stored as 2 and 3.5 s as
            // 4. Convert.ToInt32 throws OverflowException past the int range.
            warmupTimeoutInSeconds = Convert.ToInt32(Math.Round(timeout.TotalSeconds));
        }
        
        public void SetDownloadTimeout(TimeSpan timeout)
        {
            downloadTimeoutInSeconds = Convert.ToInt32(Math.Round(timeout.TotalSeconds));
        }
        
        public bool IsPrimary()
        {
            // Unconditional, so ChannelsSection.IsPrimaryChannel is true for this channel's Id.
            return true;
        }

        string IConfigurationSection.Code
        {
            get { return SectionCode; }
        }

        IConfigurationSection[] IConfigurationSection.GetSubsections()
        {
            return new IConfigurationSection[0];
        }

        bool IConfigurationSection.HasSubsections()
        {
            return false;
        }

        /// <summary>
        /// Missing elements keep the current value. Non-integer text makes int.Parse throw; if only
        /// the download element is bad, the warm-up value has already been replaced.
        /// </summary>
        void IConfigurationSection.Load(XElement data)
        {
            var warmupTimeout = data.Element(WarmUpTimeoutKey);
            if (warmupTimeout != null)
            {                
                warmupTimeoutInSeconds = int.Parse(warmupTimeout.Value);
            }
            
            var downloadTimeout = data.Element(DownloadTimeoutKey);
            if (downloadTimeout != null)
            {   
                downloadTimeoutInSeconds = int.Parse(downloadTimeout.Value);
            }
        }

        void IConfigurationSection.Save(XElement data)
        {
            data.Add(new XElement(WarmUpTimeoutKey, warmupTimeoutInSeconds));
            data.Add(new XElement(DownloadTimeoutKey, downloadTimeoutInSeconds));
        }
    }

    public sealed class PeerToPeerSection : IConfigurationSection
    {
        public static readonly Guid Id = new Guid("{F3D62205-F70C-46a8-8A2E-3119F94436BD}");
        public static readonly string SectionCode = Id.ToString();

        private const string ConnectivityKey = "Connectivity";
        private const string IPAddressKey = "IPAddress";        

        private Connectivity connectivity;
        private string ipaddress;
        private int warmupTimeoutInSeconds;
        /// <summary>
        /// These timeouts, with defaults of 30 and 240 seconds, are not read by Load or written by
        /// Save, so they hold only constructor or setter values.
        /// </summary>
        private int downloadTimeoutInSeconds;
        
        public PeerToPeerSection()
        {
            connectivity = Connectivity.Passive;
            ipaddress = string.Empty;
            warmupTimeoutInSeconds = 30;
            downloadTimeoutInSeconds = 240;
        }

        public Connectivity GetConnectivity()
        {
            return connectivity;
        }
        
        public string GetIPAddress()
        {
            return ipaddress;
        }
        
        public TimeSpan GetWarmUpTimeout()
        {
            return TimeSpan.FromSeconds(warmupTimeoutInSeconds);
        }
        
        public TimeSpan GetDownloadTimeout()
        {
            return TimeSpan.FromSeconds(downloadTimeoutInSeconds);
        }

        public void SetConnectivity(Connectivity connectivity)
        {
            this.connectivity = connectivity;
        }
        
        public void SetIPAddress(string ipaddress)
        {
            // Null is stored as an empty string, so GetIPAddress does not return null after this
            // call.
            this.ipaddress = ipaddress ?? string.Empty;
        }
        
        public void SetWarmUpTimeout(TimeSpan timeout)
        {
            warmupTimeoutInSeconds = Convert.ToInt32(Math.Round(timeout.TotalSeconds));
        }
        
        public void SetDownloadTimeout(TimeSpan timeout)
        {
            downloadTimeoutInSeconds = Convert.ToInt32(Math.Round(timeout.TotalSeconds));
        }
        
        public bool IsPrimary()
        {
            return true;
        }

        string IConfigurationSection.Code
        {
            get { return SectionCode; }
        }

        IConfigurationSection[] IConfigurationSection.GetSubsections()
        {
            return new IConfigurationSection[0];
        }

        bool IConfigurationSection.HasSubsections()
        {
            return false;
        }

        void IConfigurationSection.Load(XElement data)
        {
            var connectivitySection = data.Element(ConnectivityKey);
            if (connectivitySection != null)
            {
                // Once Connectivity is present, the mode attribute and the IPAddress child are
                // both required; a missing one makes .Value on null throw. If only IPAddress is
                // missing, connectivity has already been replaced. Enum.Parse is case-sensitive
                // and takes the name Save writes, such as AutoActive.
                connectivity = (Connectivity)Enum.Parse(typeof(Connectivity), connectivitySection.Attribute("mode").Value);
                ipaddress = connectivitySection.Element(IPAddressKey).Value;
            }
        }

        void IConfigurationSection.Save(XElement data)
        {
            // The element is written even when ipaddress is empty, so a saved file gives Load both
            // the mode and the IPAddress child.
            data.Add(new XElement(ConnectivityKey,
                new XAttribute("mode", connectivity.ToString()),
                new XElement(IPAddressKey, ipaddress)));            
        }

        /// <summary>
        /// Because the values are explicit, a numeric mode string also parses in Load: "1" becomes
        /// AutoActive.
        /// </summary>
        public enum Connectivity
        { 
            Passive = 0,
            AutoActive=1,
            Active = 2
        }
    }

    public sealed class QualitySection : IConfigurationSection
    {        
        public const string SectionCode = "QUALITY";
        
        private const string DefaultResolutionKey = "DefaultResolution";
        
        /// <summary>
        /// Null means no default resolution; the field starts null because there is no constructor.
        /// </summary>
        private int? defaultResolution;
        
        public void SetDefaultResolution(int resolution)
        {
            defaultResolution = resolution;
        }
        
        public void DisableDefaultResolution()
        {
            defaultResolution = null;
        }

        public bool HasDefaultResolution()
        {
            return defaultResolution != null;
        }

        public int GetDefaultResolution()
        {
            // Throws InvalidOperationException when no default is set, so check
            // HasDefaultResolution first.
            return defaultResolution.Value;
        }

        string IConfigurationSection.Code
        {
            get { return SectionCode; }
        }

        IConfigurationSection[] IConfigurationSection.GetSubsections()
        {
            return new IConfigurationSection[0];
        }

        bool IConfigurationSection.HasSubsections()
        {
            return false;
        }

        void IConfigurationSection.Load(XElement data)
        {
            // An absent element and an empty one both leave the current value unchanged rather
            // than clearing it: loading an empty DefaultResolution into a section set to 720 keeps
            // 720.
            if (data.Element(DefaultResolutionKey) != null && !String.IsNullOrEmpty(data.Element(DefaultResolutionKey).Value))
            {
                defaultResolution = int.Parse(data.Element(DefaultResolutionKey).Value);
            }
        }

        void IConfigurationSection.Save(XElement data)
        {
            // No value is written as an empty element, which Load treats as absent; a value such
            // as 1080 is written as its text.
            data.Add(new XElement(DefaultResolutionKey, defaultResolution.HasValue ? defaultResolution.Value.ToString() : string.Empty));
        }
    }
}
