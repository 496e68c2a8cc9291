/*
 * Describes what a download channel must satisfy: an optional set of allowed locations, a group
 * name and a reuse flag, all fixed at construction.
 */
using System;
using System.Linq;

namespace Draridex.GBDownloader.Engine.Channels.Core
{
    public sealed class ChannelSpecification
    {
        private string[] locations;
        private string group;
        private bool reuse;

        public ChannelSpecification(string[] locations, string group, bool reuse)
        {
            this.group = group;
            this.locations = locations;
            this.reuse = reuse;
        }

        public string Group { get { return group; } }
        
        public bool IsLocationMet(string location)
        {
            // An empty location array acts as a wildcard, so any location matches and IsSimple
            // agrees; otherwise Contains matches exactly, with case.
            return locations.Length == 0 || locations.Contains(location);
        }

        public bool IsSimple() 
        {
            return locations.Length == 0;
        }

        public bool CanReuseChannel()
        {
            return reuse;
        }
    }
}
