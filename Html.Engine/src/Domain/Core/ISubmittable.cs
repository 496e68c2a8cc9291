namespace Html.Engine.Domain.Core
{
    /// <summary>
    /// A resource that the browser sends and whose answer is a page.
    /// </summary>
    public interface ISubmittable : IResourceable
    {
    }
}
