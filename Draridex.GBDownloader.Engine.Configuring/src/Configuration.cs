/*
 * Builds the program's configuration from three top-level sections, general, quality and channels,
 * registering each with the ConfigurationBase base and keeping typed references for the
 * properties. The channel subsections are reached through the channels section's GetSubsections.
 */
using Draridex.Commons.Configuration;

namespace Draridex.GBDownloader.Engine.Configuring
{
    public sealed class Configuration : ConfigurationBase
    {
        private GeneralSection general;
        private QualitySection quality;
        private ChannelsSection channels;

        public Configuration()
        {
            general = new GeneralSection();
            quality = new QualitySection();
            channels = new ChannelsSection();

            RegisterSection(general);
            RegisterSection(quality);
            RegisterSection(channels);
        }

        public GeneralSection General
        {
            get { return general; }
        }

        public QualitySection Quality
        {
            get { return quality; }
        }

        public ChannelsSection Channels
        {
            get { return channels; }
        }
    }
}
