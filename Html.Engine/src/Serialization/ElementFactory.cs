/*
 * Finds element maps by reflection and routes element creation and later processing to them. At
 * construction, each concrete ElementMap subclass in the maps' namespace is created once and
 * registered under every tag name it reports. Create builds an element with the map for its name
 * and remembers which map made it, so GetCurrentElement and Process reach that same map. For
 * elements this factory did not create, GetCurrentElement returns null and Process does nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Html.Engine.Domain;
using Html.Engine.Serialization.Maps;

namespace Html.Engine.Serialization
{
    public sealed class ElementFactory : IElementFactory
    {
        private IDictionary<string, ElementMap> maps = new Dictionary<string, ElementMap>();

        private IDictionary<Element, ElementMap> created = new Dictionary<Element, ElementMap>();

        
        public ElementFactory()
        {
            BuildMap();
        }


        private void BuildMap()
        {
            var assembly = typeof(ElementMap).Assembly;
            var nspace = typeof(ElementMap).Namespace;

            var types = assembly
                .GetTypes()
                .Where(type => type.Namespace == nspace)
                .Where(type => !type.IsAbstract)
                .Where(type => typeof(ElementMap).IsAssignableFrom(type));

            foreach (var type in types)
            {
                var map = (ElementMap)Activator.CreateInstance(type);

                foreach (var name in map.GetNames())
                {
                    // Dictionary.Add throws if two maps claim the same name, and names match
                    // case-sensitively.
                    maps.Add(name, map);
                }
            }
        }


        public bool CanCreate(string name)
        {
            return maps.ContainsKey(name);
        }

        public Element Create(string name, IDeserializationContext context)
        {
            if(!maps.ContainsKey(name))
                return null;

            var map = maps[name];

            var element = map.Create(context);

            // Records the element so later calls can find its map; an instance that is already
            // recorded makes Add throw.
            created.Add(element, map);

            return element;
        }

        public Element GetCurrentElement(Element element, IDeserializationContext context)
        {
            if (!created.ContainsKey(element)) 
                return null;

            return  created[element].GetCurrentElement(element, context);
        }

        public void Process(Element element, IDeserializationContext context)
        {
            if (!created.ContainsKey(element)) 
                return;

            created[element].Process(element, context);
        }

    }
}
