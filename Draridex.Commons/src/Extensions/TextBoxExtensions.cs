using System;
using System.Windows.Forms;

namespace Draridex.Commons.Extensions
{
    /// <summary>
    /// Extends a text box control.
    /// </summary>
    public static class TextBoxExtensions
    {
        /// <summary>
        /// Returns true if a string can be converted to an integer and it is between [<paramref name="min"/>;<paramref name="max"/>].
        /// </summary>
        /// <param name="control">A text box control.</param>
        /// <param name="min">A minimal value.</param>
        /// <param name="max">A maximum value.</param>
        public static bool IsNumberBetween(this TextBox control, int min, int max)
        {
            // Blank or whitespace-only text is rejected before parsing.
            if (control.Text.Trim().Length == 0)
                return false;
            // Trimming lets text with surrounding spaces, such as " 5 ", be parsed.
            return control.Text.Trim().IsNumberBetween(min, max);
        }

        /// <summary>
        /// Converts the current text to an integer.
        /// </summary>
        /// <param name="control">A text box control.</param>
        public static int GetNumber(this TextBox control)
        {
            // Throws on invalid text, so callers should first check IsNumberBetween.
            return Int32.Parse(control.Text.Trim());
        }

        /// <summary>
        /// Returns true if the current text is null or empty.
        /// </summary>
        /// <param name="control">A text box control.</param>
        public static bool IsEmpty(this TextBox control)
        {
            // Text that contains only whitespace counts as empty.
            return String.IsNullOrEmpty(control.Text.Trim());
        }

        /// <summary>
        /// Returns true if the specified string is a well-formed valid URI.
        /// </summary>
        /// <param name="control">A text box control.</param>
        public static bool IsValidUri(this TextBox control)
        {
            // Whitespace-only text is rejected before the URI check.
            if (control.Text.Trim().Length == 0)
                return false;
            return control.Text.Trim().IsValidUri();
        }
    }
}
