/*
 * Parameterless exception with no message; only its type distinguishes it.
 */
using System;

namespace Draridex.MgbDownloader.Engine.Channels.Exceptions
{
    public sealed class HandledException : ApplicationException
    {
        public HandledException() : base() { }
    }
}
