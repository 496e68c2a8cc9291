/*
 * Builds form controls from input elements. OnCreate accepts only the name "input". OnCreateInput
 * picks a control class from the lowercased type attribute, then ProcessCoreControlAttributes
 * copies the name attribute onto whatever was built. Each creation helper reads only the
 * attributes its own control uses, and Process does nothing after creation.
 */
using System;
using Html.Engine.Domain.Forms;
using Html.Engine.Domain.Core;

namespace Html.Engine.Serialization.Maps
{
    internal sealed class ControlElementMap : ElementMap
    {
        private const String AlternativeKey = "alt";
        private const String NameKey = "name";
        private const String SourceKey = "src";
        private const String TypeKey = "type";
        private const String ValueKey = "value";

        public override String[] GetNames()
        {
            return new[] { "input" };
        }

        protected override Domain.Element OnCreate(IDeserializationContext context)
        {
            switch (context.GetElementName())
            {
                case "input":
                    return this.OnCreateInput(context);
            }

            // Any element name other than "input" throws NotSupportedException, matching the
            // single name GetNames returns.
            throw new NotSupportedException();
        }

        public override void Process(Domain.Element element, IDeserializationContext context)
        {
        }

        private Domain.Element OnCreateInput(IDeserializationContext context)
        {
            ////http://www.w3schools.com/tags/tag_input.asp

            var controlType = (context.GetAttribute(ControlElementMap.TypeKey) ?? String.Empty).ToLower();
            // A missing type attribute becomes "" and the value is lowercased, so type="TEXT" and
            // no type at all both reach the text box case.
            switch (controlType)
            {
                case "":
                case "text":
                    return this.ProcessCoreControlAttributes(this.OnCreatePlainTextBox(context), context);
                case "password":
                    return this.ProcessCoreControlAttributes(this.OnCreatePasswordBox(context), context);
                case "hidden":
                    return this.ProcessCoreControlAttributes(this.OnCreateHidden(context), context);
                case "button":
                    return this.ProcessCoreControlAttributes(this.OnCreateSimpleButton(context), context);
                case "image":
                    return this.ProcessCoreControlAttributes(this.OnCreateImageButton(context), context);
                case "submit":
                    return this.ProcessCoreControlAttributes(this.OnCreateSubmitButton(context), context);
                case "reset":
                    return this.ProcessCoreControlAttributes(this.OnCreateResetButton(context), context);
                case "file":
                    return this.ProcessCoreControlAttributes(this.OnCreateFileBrowser(context), context);
                case "checkbox":
                    return this.ProcessCoreControlAttributes(this.OnCreateCheckBox(context), context);
                case "radio":
                    return this.ProcessCoreControlAttributes(this.OnCreateRadioButton(context), context);
            }

            // Unknown input types, such as "email" or "date", are read as plain text boxes.
            return this.ProcessCoreControlAttributes(this.OnCreatePlainTextBox(context), context);
        }

        /// <summary>
        /// Sets Name from the name attribute on every control OnCreateInput returns, whatever its
        /// type.
        /// </summary>
        private Control ProcessCoreControlAttributes(Control control, IDeserializationContext context)
        {
            control.Name = context.GetAttribute(ControlElementMap.NameKey);
            return control;
        }

        private Control OnCreatePlainTextBox(IDeserializationContext context)
        {
            // The value attribute becomes the initial Text of text boxes, password boxes and
            // simple buttons.
            var value = context.GetAttribute(ControlElementMap.ValueKey);
            return new PlainTextBox { Text = value };
        }

        private Control OnCreatePasswordBox(IDeserializationContext context)
        {
            var value = context.GetAttribute(ControlElementMap.ValueKey);
            return new PasswordBox { Text = value };
        }

        private Control OnCreateHidden(IDeserializationContext context)
        {
            var value = context.GetAttribute(ControlElementMap.ValueKey);
            // Hidden fields keep the same attribute as Value rather than Text.
            return new Hidden { Value = value };
        }

        private Control OnCreateSimpleButton(IDeserializationContext context)
        {
            var value = context.GetAttribute(ControlElementMap.ValueKey);
            return new SimpleButton { Text = value };
        }

        private Control OnCreateImageButton(IDeserializationContext context)
        {
            var alternative = context.GetAttribute(ControlElementMap.AlternativeKey);
            var source = context.GetAttribute(ControlElementMap.SourceKey);
            // Image buttons read alt and src instead of value, and src goes through Link.Parse.
            return new ImageButton { Alternative = alternative, Source = Link.Parse(source) };
        }

        private Control OnCreateSubmitButton(IDeserializationContext context)
        {
            // Submit, reset, file, checkbox and radio controls read no attributes beyond the name
            // set afterwards by ProcessCoreControlAttributes.
            return new SubmitButton();
        }

        private Control OnCreateResetButton(IDeserializationContext context)
        {
            return new ResetButton();
        }

        private Control OnCreateFileBrowser(IDeserializationContext context)
        {
            return new FileBrowser();
        }

        private Control OnCreateCheckBox(IDeserializationContext context)
        {
            return new CheckBox();
        }

        private Control OnCreateRadioButton(IDeserializationContext context)
        {
            return new RadioButton();
        }
    }
}
