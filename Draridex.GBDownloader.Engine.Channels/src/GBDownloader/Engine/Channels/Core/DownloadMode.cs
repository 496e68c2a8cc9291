/*
 * Declares the download mode choice and two contracts: a channel fetches bytes for a link, and a
 * factory creates channels that match a ChannelSpecification, reports availability and postpones a
 * channel for a period.
 */
using System;

namespace Draridex.GBDownloader.Engine.Channels.Core
{
	public enum DownloadMode
	{
		WithWarmUp,
		OnlyDownload
	}

    public interface IDownloadChannel
    {
        byte[] Get(DownloadMode mode, string link);
        string GetDescription();
        bool IsSpecificationFulfilled(ChannelSpecification specification);
        bool IsRecoverable();
    }

    /// <summary>
    /// Factories also carry an Id and Name and accept a Configuring.Configuration.
    /// </summary>
    public interface IDownloadChannelFactory : IChannelDescriptor, Commons.Configuration.IConfigurable<Configuring.Configuration>
    {
        IDownloadChannel Create(ChannelSpecification specification);
        bool IsAvailable(ChannelSpecification specification);
        void Postpone(IDownloadChannel channel, TimeSpan period);
    }
}
