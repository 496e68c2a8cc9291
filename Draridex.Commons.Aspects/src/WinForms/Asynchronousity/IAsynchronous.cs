/*
 * Declares three callbacks: a start with a message, a tick given a thread, and completion.
 */
using System.Threading;

namespace Draridex.Commons.Aspects.WinForms.Asynchronousity
{
    public interface IAsynchronous
    {
        void OnStart(string message);
        void OnTick(Thread thread);
        void OnComplete();
    }
}
