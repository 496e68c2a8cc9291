/*
 * Weaves icon aspects into constructors across the assembly. Each instance constructor of a Form
 * subclass gets IconFormAspect, and each one on an IIconAware type gets IconAwareAspect. A type
 * that is both gets both aspects. The provider type given to the attribute is passed to each
 * aspect, which casts its instances to IIconProvider.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using PostSharp.Extensibility;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.WinForms.TaskbarIcon
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    [MulticastAttributeUsage(MulticastTargets.Constructor)]
    public sealed class IconInjectorAttribute :
        CompoundAspect
    {
        /// <summary>
        /// Must produce IIconProvider instances, since both aspects cast to that interface.
        /// </summary>
        private Type provider;

        public IconInjectorAttribute(Type provider)
        { this.provider = provider; }

        public override void ProvideAspects(Object element, LaosReflectionAspectCollection collection)
        {
            var constructor = (ConstructorInfo)element;
            var type = constructor.ReflectedType;
            // *** All pather-oids teenie-weenie conditions go here ***
            // A static constructor has no instance to give an icon to.
            if (constructor.IsStatic)
            { return; }
            if (typeof(Form).IsAssignableFrom(type))
            { collection.AddAspect(constructor, new IconFormAspect(provider)); }
            // Separate from the Form check, not an else branch, so a form that is also IIconAware
            // gets both aspects.
            if (typeof(IIconAware).IsAssignableFrom(type))
            { collection.AddAspect(constructor, new IconAwareAspect(provider)); }
        }
    }
}
