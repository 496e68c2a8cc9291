/*
 * Weaves AsynchronousAspect into methods across the assembly. A method gets the aspect only if
 * AsynchronousAttribute is declared on it directly and its reflected type implements
 * IAsynchronous; every other method is left untouched.
 */
using System;
using System.Linq;
using System.Reflection;
using PostSharp.Extensibility;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.WinForms.Asynchronousity
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    [MulticastAttributeUsage(MulticastTargets.Method)]
    public sealed class AsynchronousInjectorAttribute :
        CompoundAspect
    {
        public override void ProvideAspects(Object element, LaosReflectionAspectCollection collection)
        {
            var method = (MethodInfo)element;
            // ReflectedType is the class the method was reached through, which may be a subclass
            // of the declaring one.
            var type = method.ReflectedType;
            // *** All pather-oids teenie-weenie conditions go here ***
            if (!method.IsDefined(typeof(AsynchronousAttribute), false))
            { return; } // -------(AsynchronousAttribute not defined)
            // This check is what lets AsynchronousAspect cast the instance to IAsynchronous
            // without failing.
            if (!typeof(IAsynchronous).IsAssignableFrom(type))
            { return; }
            // AttributeUsage leaves AllowMultiple at its default of false, so there is at most one
            // attribute and First takes it.
            var behaviour = (AsynchronousAttribute)method
                .GetCustomAttributes(typeof(AsynchronousAttribute), false)
                .First();
            collection.AddAspect(method, new AsynchronousAspect(behaviour));
        }
    }
}
