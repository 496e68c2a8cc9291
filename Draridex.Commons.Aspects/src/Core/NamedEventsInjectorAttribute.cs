/*
 * Weaves NamedEventsAspect into classes across the assembly. For each class it pairs every public
 * instance property with a public instance event named after it plus "Changed" or "Changing", and
 * keeps the pair only if a non-public instance field shares the event's name. That field is the
 * backing field C# generates for a field-like event, which the aspect reads to reach the handlers.
 * Each property that has a setter and at least one such pair gets one aspect on that setter,
 * holding whichever event fields were found.
 */
using System;
using System.Linq;
using System.Reflection;
using PostSharp.Extensibility;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.Core
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    [MulticastAttributeUsage(MulticastTargets.Class)]
    public sealed class NamedEventsInjectorAttribute :
        CompoundAspect
    {
        /// <summary>
        /// GetSetMethod(true) also finds non-public setters, so a property with a private setter is
        /// woven too; properties with neither pair are dropped, and FirstOrDefault keeps the first
        /// pair if a name matched more than once.
        /// </summary>
        public override void ProvideAspects(Object element, LaosReflectionAspectCollection collection)
        {
            // The multicast target is the class itself, so the element is a Type.
            var type = (Type)element;
            // Example: property Title, public event TitleChanged and private field TitleChanged
            // give one entry; an event declared with explicit add and remove has no field of that
            // name and drops out.
            var changed = type
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Join(type.GetEvents(BindingFlags.Instance | BindingFlags.Public),
                    prpt => prpt.Name + "Changed",
                    evnt => evnt.Name,
                    (prpt, evnt) => new { prpt, evnt })
                .Join(type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic),
                    x => x.evnt.Name,
                    fld => fld.Name,
                    (x, fld) => new { x.prpt, x.evnt, fld })
                .ToArray();
            // Same join for the "Changing" suffix; a property may end up with only a changing
            // pair, only a changed pair, or both.
            var changing = type
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Join(type.GetEvents(BindingFlags.Instance | BindingFlags.Public),
                    prpt => prpt.Name + "Changing",
                    evnt => evnt.Name,
                    (prpt, evnt) => new { prpt, evnt })
                .Join(type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic),
                    x => x.evnt.Name,
                    fld => fld.Name,
                    (x, fld) => new { x.prpt, x.evnt, fld })
                .ToArray();
            // Get matching propertyes, their invariant events and their methods
            var properties = type
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Select(prpt => new { prpt, setter = prpt.GetSetMethod(true) })
                .Where(x => x.setter != null)
                .Select(x => new
                {
                    prpt = x.prpt,
                    setter = x.setter,
                    changing = changing.FirstOrDefault(y => y.prpt.Name == x.prpt.Name),
                    changed = changed.FirstOrDefault(y => y.prpt.Name == x.prpt.Name)
                })
                .Where(x => x.changing != null || x.changed != null);
            // Add to the collection
            properties.ToList().ForEach(x => collection.AddAspect(x.setter, new NamedEventsAspect(x.prpt, (x.changing == null ? null : x.changing.fld), (x.changed == null ? null : x.changed.fld))));
        }
    }
}
