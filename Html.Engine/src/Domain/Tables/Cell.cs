/*
 * A table cell element that records its row and its zero-based column within that row.
 */
namespace Html.Engine.Domain.Tables
{
    public sealed class Cell : Element
    {
        public override ElementType Type { get { return ElementType.Cell; } }

        public Row Row { get; internal set; }

        public int Column { get; internal set; }
    }
}
