/*
 * Marks a method for AsynchronousInjectorAttribute and carries the mode and start message that
 * AsynchronousAspect reads.
 */
using System;

namespace Draridex.Commons.Aspects.WinForms.Asynchronousity
{
    public enum AsynchronousMode
    {
        Real, Virtual
    }

    [Serializable]
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AsynchronousAttribute :
        Attribute
    {
        /// <summary>
        /// Public fields; AsynchronousAspect reads the message field directly as well as through
        /// Message.
        /// </summary>
        public AsynchronousMode mode;
        public String message;

        public AsynchronousAttribute(AsynchronousMode mode)
        {
            this.mode = mode;
            this.message = String.Empty;
        }

        /// <summary>
        /// A null message is stored as an empty string.
        /// </summary>
        public AsynchronousAttribute(AsynchronousMode mode, String message)
        {
            this.mode = mode;
            this.message = message ?? String.Empty;
        }

        public AsynchronousMode Mode
        {
            get { return mode; }
        }

        public String Message
        {
            get { return message; }
        }
    }
}
