using System.Diagnostics;
using System.Windows.Forms;

namespace Draridex.Commons.Extensions
{
    /// <summary>
    /// Extensions for forms.
    /// </summary>
    public static class FormExtensions
    {
        /// <summary>
        /// Cached for the process lifetime; the check runs once, then every form gets the same
        /// answer.
        /// </summary>
        private static bool? isDesignMode;

        /// <summary>
        /// Returns true if the form is rendered in the designer.
        /// </summary>
        /// <param name="form">A form.</param>
        public static bool IsDesignMode(this Form form)
        {
            if (!isDesignMode.HasValue)
                isDesignMode = Process.GetCurrentProcess().ProcessName == "devenv";
            return isDesignMode.Value;
        }
    }
}
