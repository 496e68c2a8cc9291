/*
 * Parameterless exception, distinct from System.TimeoutException because of its namespace.
 */
using System;

namespace Draridex.MgbDownloader.Engine.Channels.Exceptions
{
    public sealed class TimeoutException : ApplicationException
    {
        public TimeoutException() : base() { }
    }
}
