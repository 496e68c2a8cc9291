/*
 * Form element that plays the part of a sendable resource: its Action, Method and a fixed
 * URL-encoded encoding describe the request. OpenRequestStream walks all descendants, keeps the
 * named controls that GetValue gives a value for, and joins them into one UTF-8 request body.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Html.Engine.Domain.Core;

namespace Html.Engine.Domain.Forms
{
    /// <summary>
    /// Form element; submitting it sends the name=value pairs of its named controls that carry a
    /// value to its action.
    /// </summary>
    public sealed class Form : Element, ISubmittable
    {
        private const string UrlEncoded = "application/x-www-form-urlencoded";

        public override ElementType Type { get { return ElementType.Form; } }

        public string Name { get; set; }

        public SubmitMethod Method { get; set; }

        public Link Action { get; set; }

        /// <summary>
        /// A form without an action is sent to the current page.
        /// </summary>
        string IResourceable.Location { get { return Action == null ? null : Action.Location; } }

        /// <summary>
        /// Any Method other than Get, including an unset default value, is sent as POST.
        /// </summary>
        string IResourceable.Method { get { return Method == SubmitMethod.Get ? "GET" : "POST"; } }

        string IResourceable.Encoding { get { return UrlEncoded; } }

        Stream IResourceable.OpenRequestStream()
        {
            // Fields follow descendant order and both sides are escaped; controls named "user"
            // holding "a b" and "id" holding "7" give "user=a%20b&id=7".
            var fields = GetDescendants()
                .OfType<Control>()
                .Where(control => !string.IsNullOrEmpty(control.Name))
                .Select(control => new { control.Name, Value = GetValue(control) })
                .Where(field => field.Value != null)
                .Select(field => Uri.EscapeDataString(field.Name) + "=" + Uri.EscapeDataString(field.Value));

            // With no fields, the stream is empty.
            return new MemoryStream(Encoding.UTF8.GetBytes(string.Join("&", fields.ToArray())));
        }

        /// <summary>
        /// Only text boxes, password boxes and hidden fields carry a value; null excludes any other
        /// control.
        /// </summary>
        private static string GetValue(Control control)
        {
            if (control is PlainTextBox) return ((PlainTextBox)control).Text;
            if (control is PasswordBox) return ((PasswordBox)control).Text;
            if (control is Hidden) return ((Hidden)control).Value;
            return null;
        }
    }
}
