/*
 * Declares the form controls. Each one reports ElementType.Control and takes its field Name from
 * the Control base, and each subclass adds only the data it holds, such as the text of a box, a
 * hidden value, or an image button's alternative text and source link.
 */
using Html.Engine.Domain.Core;

namespace Html.Engine.Domain.Forms
{
    /// <summary>
    /// Base of the form controls; Name is the field name sent when its form is submitted.
    /// </summary>
    public abstract class Control : Element
    {
        public override ElementType Type { get { return ElementType.Control; } }

        public string Name { get; set; }
    }

    public sealed class PlainTextBox : Control
    {
        public string Text { get; set; }
    }

    public sealed class PasswordBox : Control
    {
        public string Text { get; set; }
    }

    public sealed class Hidden : Control
    {
        public string Value { get; set; }
    }

    public sealed class SimpleButton : Control
    {
        public string Text { get; set; }
    }

    public sealed class ImageButton : Control
    {
        public string Alternative { get; set; }

        public Link Source { get; set; }
    }

    /// <summary>
    /// The controls from here to the end of the file add no members of their own.
    /// </summary>
    public sealed class SubmitButton : Control
    {
    }

    public sealed class ResetButton : Control
    {
    }

    public sealed class FileBrowser : Control
    {
    }

    public sealed class CheckBox : Control
    {
    }

    public sealed class RadioButton : Control
    {
    }
}
