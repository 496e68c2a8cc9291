/*
 * Declares one parameterless method that returns an Icon to its caller.
 */
using System.Drawing;

namespace Draridex.Commons.Aspects.WinForms.TaskbarIcon
{
    public interface IIconProvider
    {
        Icon Provide();
    }
}
