/*
 * Event data asking a handler to supply the stylesheet for a link. The handler stores it with
 * SetResult, and the raiser reads it back with GetResult.
 */
using System;

using Html.Engine.Domain.Core;

namespace Html.Engine.Domain.Styling
{
    public sealed class ExternalStylesheetRequestEventArgs : EventArgs
    {
        private Link link;

        private Stylesheet result;

        public ExternalStylesheetRequestEventArgs(Link link)
        {
            this.link = link;
        }

        private Link Location { get { return link; } }

        /// <summary>
        /// Null until SetResult has been called.
        /// </summary>
        public Stylesheet GetResult()
        {
            return result;
        }


        public void SetResult(Stylesheet stylesheet)
        {
            result = stylesheet;
        }
    }
}
