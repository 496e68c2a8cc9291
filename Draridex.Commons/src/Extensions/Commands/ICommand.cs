/*
 * A command that reports whether it can run, and runs.
 */
namespace Draridex.Commons.Extensions.Commands
{
    public interface ICommand
    {
        bool CanExecute();
        void Execute();
    }
}
