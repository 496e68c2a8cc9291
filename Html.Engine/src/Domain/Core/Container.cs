namespace Html.Engine.Domain.Core
{
    /// <summary>
    /// Element that groups other elements and text, such as a div or a paragraph.
    /// </summary>
    public sealed class Container : Element
    {
        private ContainerType containerType;

        public Container(ContainerType containerType)
        {
            this.containerType = containerType;
        }

        public override ElementType Type { get { return ElementType.Container; } }

        public ContainerType ContainerType { get { return containerType; } }

        public string Title { get; set; }
    }
}
