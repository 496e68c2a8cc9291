/*
 * Serializable exception with no message or data; only its type carries meaning.
 */
using System;

namespace Draridex.GBDownloader.Engine.Channels.Exceptions
{
    [Serializable]
    public sealed class ExhaustedException : ApplicationException
    {
        public ExhaustedException() : base() { }
    }
}
