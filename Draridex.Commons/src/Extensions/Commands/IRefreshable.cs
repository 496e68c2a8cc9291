/*
 * Something that updates itself when Refresh is called, taking no arguments.
 */
namespace Draridex.Commons.Extensions.Commands
{
    public interface IRefreshable
    {
        void Refresh();
    }
}
