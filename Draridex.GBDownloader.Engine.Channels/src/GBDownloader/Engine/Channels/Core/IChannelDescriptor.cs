/*
 * Identifies a channel kind by a Guid and a name.
 */
using System;

namespace Draridex.GBDownloader.Engine.Channels.Core
{
    public interface IChannelDescriptor
    {
        Guid Id { get; }
        String Name { get; }
    }
}
