/*
 * Names two modes, BeginInvoke and Invoke; Default shares Invoke's underlying value, so the two
 * compare equal.
 */
namespace Draridex.Commons.Aspects.WinForms.Synchronization
{
    public enum MethodSynchronizerMode
    {
        BeginInvoke,
        Invoke,
        Default = Invoke
    }
}
