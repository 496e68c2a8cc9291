namespace Draridex.Commons.Extensions.Binders
{
    /// <summary>
    /// Attaches behaviour to a control; Disable detaches what Enable attached.
    /// </summary>
    public interface IBinder
    {
        void Enable();
        void Disable();
    }
}
