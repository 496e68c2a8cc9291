namespace Draridex.Commons.Extensions.Commands
{
    /// <summary>
    /// Builds the elements of a submenu each time its owner is opened.
    /// </summary>
    public interface ICommandBuilder<TOwner, TElement>
    {
        bool IsAvailable();
        bool IsStatic();
        TElement[] Build(TOwner owner);
    }
}
