/*
 * Declares one method through which an implementer is handed an Icon.
 */
using System.Drawing;

namespace Draridex.Commons.Aspects.WinForms.TaskbarIcon
{
    public interface IIconAware
    {
        void EnableIcon(Icon icon);
    }
}
