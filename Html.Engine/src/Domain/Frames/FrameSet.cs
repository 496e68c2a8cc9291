namespace Html.Engine.Domain.Frames
{
    /// <summary>
    /// Holds the frames of a page as its children.
    /// </summary>
    public sealed class FrameSet : Element
    {
        public override ElementType Type { get { return ElementType.FrameSet; } }
    }
}
