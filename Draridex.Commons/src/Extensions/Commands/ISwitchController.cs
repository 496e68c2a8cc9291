/*
 * Switches the controlled state to a given item of type T.
 */
namespace Draridex.Commons.Extensions.Commands
{
    public interface ISwitchController<T>
    {
        void Switch(T item);
    }
}
