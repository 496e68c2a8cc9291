/*
 * Base class for maps that turn one kind of parsed tag into a domain element. Create lets the
 * subclass build the element, then applies the id, class and inline style attributes that every
 * element shares. Process and GetCurrentElement let the caller finish or redirect an element
 * afterwards; unless overridden, GetCurrentElement returns the element itself. The helpers join a
 * path with dots and turn space- or comma-separated keywords into a flags enum value.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Html.Engine.Domain;
using Html.Engine.Domain.Styling;

namespace Html.Engine.Serialization.Maps
{
    internal abstract class ElementMap
    {
        private const string ClassKey = "class";

        private const string IdKey = "id";

        private const string StyleKey = "style";


        public abstract string[] GetNames();

        public Element Create(IDeserializationContext context)
        {
            var element = OnCreate(context);

            // This runs after OnCreate, so the id and class attributes replace any values a
            // subclass set.
            ProcessCoreAttributes(element, context);

            return element;
        }

        public virtual Element GetCurrentElement(Element element, IDeserializationContext context)
        {
            return element;
        }

        protected abstract Element OnCreate(IDeserializationContext context);

        public abstract void Process(Element element, IDeserializationContext context);


        protected static string JoinPath(string[] path) { return string.Join(".", path); }

        protected static T ParseFlags<T>(IDictionary<string, T> map, string value)
        {
            // An empty-string key supplies the value for missing or unmatched input. Keys must be
            // lowercase because tokens are lowercased.
            if (string.IsNullOrEmpty(value) && map.ContainsKey(string.Empty))
            {
                return map[string.Empty];
            }

            if (string.IsNullOrEmpty(value))
            {
                return default(T);
            }

            var flags = new List<string>();
            var tokens = value.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var key in tokens.Select(x => x.ToLower()))
            {
                if (map.ContainsKey(key))
                {
                    flags.Add(map[key].ToString());
                }
            }

            if (flags.Count == 0 && map.ContainsKey(string.Empty))
            {
                return map[string.Empty];
            }

            if (flags.Count == 0)
            {
                return default(T);
            }

            // For example, "Above,below" with keys "above" and "below" joins the names as "Above,
            // Below", which Enum.Parse reads as both flags combined.
            return (T)Enum.Parse(typeof(T), string.Join(", ", flags.ToArray()));
        }

        protected void ProcessCoreAttributes(Element element, IDeserializationContext context)
        {
            var id = context.GetAttribute(ElementMap.IdKey);
            var className = context.GetAttribute(ElementMap.ClassKey);
            var styleString = context.GetAttribute(ElementMap.StyleKey);

            // The style attribute is passed even when absent, so ParseInlineStyle can receive
            // null.
            var style = context.GetBuilder().ParseInlineStyle(styleString);

            element.Id = id;
            element.ClassName = className;

            foreach (var inline in style)
            {
                element.SetStyle(inline);
            }
        }
    }
}
