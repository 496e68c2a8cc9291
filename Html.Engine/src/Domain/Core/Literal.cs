/*
 * A literal element that holds a run of text in Content.
 */
using Html.Engine.Domain.Core;
using Html.Engine.Domain.Styling;

namespace Html.Engine.Domain.Core
{
    public sealed class Literal : Element
    {
        public override ElementType Type { get { return ElementType.Literal; } }

        public string Content { get; set; }
    }
}
