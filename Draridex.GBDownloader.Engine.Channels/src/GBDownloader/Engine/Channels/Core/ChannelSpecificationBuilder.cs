/*
 * Fluent builder for ChannelSpecification: each setter changes the builder and returns it for
 * chaining, and Build snapshots the collected state.
 */
using System.Collections.Generic;

namespace Draridex.GBDownloader.Engine.Channels.Core
{
    public sealed class ChannelSpecificationBuilder
    {
        private List<string> locations = new List<string>();
        private string group;
        private bool reuse;

        public ChannelSpecificationBuilder AddLocation(string location)
        {
            // Duplicates are kept in order; they do not change matching.
            locations.Add(location);
            return this;
        }

        public ChannelSpecificationBuilder SetGroup(string group)
        {
            this.group = group;
            return this;
        }

        public ChannelSpecificationBuilder EnableChannelReusing()
        {
            reuse = true;
            return this;
        }

        public ChannelSpecificationBuilder DisableChannelReusing()
        {
            reuse = false;
            return this;
        }

        public ChannelSpecification Build()
        {
            // ToArray copies the list, so later AddLocation calls leave built specifications
            // unchanged; a null group becomes empty, reuse is false unless enabled, and no
            // locations gives a simple, match-anything specification.
            return new ChannelSpecification(locations.ToArray(), group ?? string.Empty, reuse);
        }
    }
}
