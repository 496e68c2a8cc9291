/*
 * Exception carrying a byte array given at construction, which GetData returns as the same
 * reference; it sets no message.
 */
using System;

namespace Draridex.MgbDownloader.Engine.Channels.Exceptions
{
    public sealed class CaptchaException : Exception
    {
        private byte[] data;

        public CaptchaException(byte[] data)
        {
            this.data = data;
        }

        public byte[] GetData()
        {
            return data;
        }
    }
}
