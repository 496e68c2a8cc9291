/*
 * Holds the proxy channel's settings: how often its crawler runs, how often proxies are rechecked,
 * how many proxies are rechecked and geolocated per crawler pass, warm-up and download timeouts,
 * and whether the channel is always used or only when another is unavailable. Durations are kept
 * as whole minutes, hours or seconds and converted to and from TimeSpan by the getters and
 * setters; Load and Save exchange those same integer units with XML. Its section code is the text
 * form of its Guid Id, which ChannelsSection also compares against in IsPrimaryChannel. The usage
 * setting alone decides IsPrimary.
 */
using Draridex.Commons.Configuration;
using System;
using System.Xml.Linq;

namespace Draridex.GBDownloader.Engine.Configuring
{
    public sealed class ProxyChannelSection : IConfigurationSection
    {
        public static readonly Guid Id = new Guid("{5681C7D7-294A-44b3-9880-CFD30711B966}");
        /// <summary>
        /// Guid.ToString() gives the lowercase hyphenated form, so the section code follows Id;
        /// changing Id changes the code.
        /// </summary>
        public static readonly string SectionCode = Id.ToString();

        private const string CrawlerExecutionDelayKey = "CrawlerExecutionDelay";
        private const string ProxyRecheckingDelayKey = "ProxyRecheckingDelay";
        private const string NumberOfProxiesToRecheckKey = "NumberOfProxiesToRecheck";
        private const string NumberOfProxiesToGeolocateKey = "NumberOfProxiesToGeolocate";
        private const string WarmUpTimeoutKey = "WarmUpTimeout";
        private const string DownloadTimeoutKey = "DownloadTimeout";
        private const string UsageKey = "Usage";

        /// <summary>
        /// These integer fields are what Save writes. Each getter wraps its field in a TimeSpan of
        /// the unit named in the field.
        /// </summary>
        private int crawlerExecutionDelayInMinutes;
        private int proxyRecheckingDelayInHours;
        private int numberOfProxiesToRecheckInCrawlerPass;
        private int numberOfProxiesToGeolocateInCrawlerPass;
        private int warmupTimeoutInSeconds;
        private int downloadTimeoutInSeconds;
        /// <summary>
        /// Defaults to IfAnotherUnavailable, so a fresh section is not primary until usage is set
        /// to Always.
        /// </summary>
        private ChannelUsage usage;
        
        public ProxyChannelSection()
        {
            crawlerExecutionDelayInMinutes = 10;
            proxyRecheckingDelayInHours = 8;
            numberOfProxiesToRecheckInCrawlerPass = 25;
            numberOfProxiesToGeolocateInCrawlerPass = 50;
            warmupTimeoutInSeconds = 30;
            downloadTimeoutInSeconds = 30;
            usage = ChannelUsage.IfAnotherUnavailable;
        }
        
        public TimeSpan GetCrawlerExecutionDelay()
        {
            return TimeSpan.FromMinutes(crawlerExecutionDelayInMinutes);
        }

        public TimeSpan GetProxyRecheckingDelay()
        {
            return TimeSpan.FromHours(proxyRecheckingDelayInHours);
        }

        public int GetNumberOfProxiesToRecheckInCrawlerPass()
        {
            return numberOfProxiesToRecheckInCrawlerPass;
        }

        public int GetNumberOfProxiesToGeolocateInCrawlerPass()
        {
            return numberOfProxiesToGeolocateInCrawlerPass;
        }

        public TimeSpan GetWarmUpTimeout()
        {
            return TimeSpan.FromSeconds(warmupTimeoutInSeconds);
        }

        public TimeSpan GetDownloadTimeout()
        {
            return TimeSpan.FromSeconds(downloadTimeoutInSeconds);
        }

        public ChannelUsage GetChannelUsage()
        {
            return usage;
        }

        public void SetCrawlerExecutionDelay(TimeSpan delay)
        {
            // Rounds to whole minutes with the to-even rule: 90 seconds is 1.5 minutes and becomes
            // 2, while 1 minute 20 seconds becomes 1. Spans of 30 seconds or less become 0.
            crawlerExecutionDelayInMinutes = Convert.ToInt32(Math.Round(delay.TotalMinutes));
        }

        public void SetProxyRecheckingDelay(TimeSpan delay)
        {
            // Same rounding at hour granularity: 8 h 40 min (about 8.67 h) is stored as 9.
            proxyRecheckingDelayInHours = Convert.ToInt32(Math.Round(delay.TotalHours));
        }

        public void SetNumberOfProxiesToRecheckInCrawlerPass(int value)
        {
            numberOfProxiesToRecheckInCrawlerPass = value;
        }

        public void SetNumberOfProxiesToGeolocateInCrawlerPass(int value)
        {
            numberOfProxiesToGeolocateInCrawlerPass = value;
        }

        public void SetWarmUpTimeout(TimeSpan timeout)
        {
            warmupTimeoutInSeconds = Convert.ToInt32(Math.Round(timeout.TotalSeconds));
        }

        public void SetDownloadTimeout(TimeSpan timeout)
        {
            downloadTimeoutInSeconds = Convert.ToInt32(Math.Round(timeout.TotalSeconds));
        }

        public void SetChannelUsage(ChannelUsage usage)
        {
            this.usage = usage;
        }
        
        public bool IsPrimary()
        {
            // Only Always makes the proxy channel primary; the default IfAnotherUnavailable does
            // not.
            return this.usage == ChannelUsage.Always;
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
            return true;
        }

        /// <summary>
        /// Each element is optional, and an absent one keeps the current value. A present element
        /// with non-integer text makes int.Parse throw, after the fields handled earlier in this
        /// method have already been updated.
        /// </summary>
        void IConfigurationSection.Load(XElement data)
        {   
            var crawlerExecutionDelay = data.Element(CrawlerExecutionDelayKey);
            if (crawlerExecutionDelay != null)
            {
                crawlerExecutionDelayInMinutes = int.Parse(crawlerExecutionDelay.Value);
            }            

            var proxyRecheckingDelay = data.Element(ProxyRecheckingDelayKey);
            if (proxyRecheckingDelay != null)
            {
                proxyRecheckingDelayInHours = int.Parse(proxyRecheckingDelay.Value);
            }

            var numberOfProxiesToRecheck = data.Element(NumberOfProxiesToRecheckKey);
            if (numberOfProxiesToRecheck != null)
            {
                numberOfProxiesToRecheckInCrawlerPass = int.Parse(numberOfProxiesToRecheck.Value);
            }

            var numberOfProxiesToGeolocate = data.Element(NumberOfProxiesToGeolocateKey);
            if (numberOfProxiesToGeolocate != null)
            {
                numberOfProxiesToGeolocateInCrawlerPass = int.Parse(numberOfProxiesToGeolocate.Value);
            }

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

            var usage = data.Element(UsageKey);
            if (usage != null)
            {
                // Enum.Parse is case-sensitive and takes the member name that Save writes, such as
                // Always; an unknown name throws.
                this.usage = (ChannelUsage)Enum.Parse(typeof(ChannelUsage), usage.Value);
            }
        }

        void IConfigurationSection.Save(XElement data)
        {
            data.Add(new XElement(CrawlerExecutionDelayKey, crawlerExecutionDelayInMinutes));
            data.Add(new XElement(ProxyRecheckingDelayKey, proxyRecheckingDelayInHours));
            data.Add(new XElement(NumberOfProxiesToRecheckKey, numberOfProxiesToRecheckInCrawlerPass));
            data.Add(new XElement(NumberOfProxiesToGeolocateKey, numberOfProxiesToGeolocateInCrawlerPass));
            data.Add(new XElement(WarmUpTimeoutKey, warmupTimeoutInSeconds));
            data.Add(new XElement(DownloadTimeoutKey, downloadTimeoutInSeconds));
            // XElement writes the enum through its ToString, so the member name is stored, which
            // is what Load's Enum.Parse reads back.
            data.Add(new XElement(UsageKey, this.usage));
        }

        /// <summary>
        /// Always makes the channel primary in IsPrimary; IfAnotherUnavailable is the constructor
        /// default.
        /// </summary>
        public enum ChannelUsage
        { 
            Always,
            IfAnotherUnavailable
        }
    }
}
