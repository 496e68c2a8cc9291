namespace Html.Engine.Domain.Core
{
    /// <summary>
    /// Hyperlink element; Target is where following it leads.
    /// </summary>
    public sealed class LinkElement : Element
    {
        public override ElementType Type { get { return ElementType.Link; } }

        public Link Target { get; set; }
    }
}
