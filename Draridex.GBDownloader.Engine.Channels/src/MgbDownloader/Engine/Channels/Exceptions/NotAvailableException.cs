/*
 * Serializable, parameterless exception; its type alone signals the condition to callers.
 */
using System;

namespace Draridex.MgbDownloader.Engine.Channels.Exceptions
{
    [Serializable]
    public sealed class NotAvailableException : ApplicationException
    {
        public NotAvailableException() : base() { }
    }
}
