/*
 * A table row that is identified only by its index, which is assigned in this assembly.
 */
namespace Html.Engine.Domain.Tables
{
    public sealed class Row
    {
        public int Index { get; internal set; }
    }
}
