/*
 * Carries what a map needs to build one element during deserialization: the tag name, the page
 * builder, the tag's attributes, its literal text and a path of strings. Most of these are
 * returned just as they were given. Attribute lookups do more work: they match names without
 * regard to case and can convert a value to a requested type.
 */
using System;
using System.Collections.Generic;

namespace Html.Engine.Serialization
{
    internal sealed class DeserializationContext : IDeserializationContext
    {
        private IPageBuilder builder;

        private IDictionary<string, string> attributes;

        private string[] literals;

        private string[] path;

        private string name;


        public DeserializationContext(
            string name, IPageBuilder builder, 
            IDictionary<string, string> attributes, string[] literals)
        {
            this.name = name;
            this.builder = builder;
            this.attributes = attributes;
            this.literals = literals;
            // Without a path argument the path is an empty array rather than null, so callers can
            // join or iterate it directly.
            this.path = new string[] { };
        }

        public DeserializationContext(
            string name, IPageBuilder builder, 
            IDictionary<string, string> attributes, string[] literals, string[] path)
        {
            this.name = name;
            this.builder = builder;
            this.attributes = attributes;
            this.literals = literals;
            this.path = path;
        }


        public string[] GetLiterals()
        {
            return literals;
        }

        public string[] GetPath()
        {
            return path;
        }

        public IPageBuilder GetBuilder()
        {
            return builder;
        }

        public string GetElementName()
        {
            return name;
        }

        public string GetAttribute(string name)
        {
            // The linear scan matches keys ignoring case, whatever comparer the dictionary uses.
            // The first match wins, and a name that is not found gives null.
            foreach (var attribute in attributes)
            {
                if (string.Equals(name, attribute.Key, StringComparison.InvariantCultureIgnoreCase))
                {
                    return attribute.Value;
                }
            }

            return null;
        }

        public T GetAttributeAs<T>(string name, T @default)
        {
            var value = GetAttribute(name);
            
            // An attribute that is missing or empty gives the default, so "" never reaches the
            // conversion.
            if (string.IsNullOrEmpty(value))
            {
                return @default;
            }

            // Convert.ChangeType uses the current culture and throws for text it cannot convert;
            // for example, "abc" as int throws FormatException.
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
