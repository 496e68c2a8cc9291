/*
 * Frame element that reports ElementType.Frame and keeps its source location as a Link.
 */
using Html.Engine.Domain.Core;

namespace Html.Engine.Domain.Frames
{
    public sealed class Frame : Element
    {
        public override ElementType Type { get { return ElementType.Frame; } }

        public Link Source { get; set; }
    }
}
