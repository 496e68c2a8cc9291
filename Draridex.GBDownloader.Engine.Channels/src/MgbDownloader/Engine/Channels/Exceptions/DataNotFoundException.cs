/*
 * Serializable exception with no message or data; callers tell it apart by type.
 */
using System;

namespace Draridex.MgbDownloader.Engine.Channels.Exceptions
{
    [Serializable]
    public sealed class DataNotFoundException : ApplicationException
    {
        public DataNotFoundException() : base() { }
    }
}
