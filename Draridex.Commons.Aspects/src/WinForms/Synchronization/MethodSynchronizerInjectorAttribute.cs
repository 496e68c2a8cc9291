/*
 * Weaves MethodSynchronizerAspect into methods across the assembly. A method gets it only if
 * MethodSynchronizerAttribute is declared on it directly and its reflected type implements
 * ISynchronizeInvoke. The attribute found on the method is passed to the aspect to choose the
 * mode.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using PostSharp.Extensibility;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.WinForms.Synchronization
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    [MulticastAttributeUsage(MulticastTargets.Method)]
    public sealed class MethodSynchronizerInjectorAttribute :
        CompoundAspect
    {
        public override void ProvideAspects(Object element, LaosReflectionAspectCollection collection)
        {
            var method = (MethodInfo)element;
            var type = method.ReflectedType;
            // *** All pather-oids conditions go here ***
            if (!method.IsDefined(typeof(MethodSynchronizerAttribute), false))
            { return; } // -------(MethodSynchronizerAttribute not defined)
            // This check is what lets MethodSynchronizerAspect cast the instance to
            // ISynchronizeInvoke.
            if (!typeof(ISynchronizeInvoke).IsAssignableFrom(type))
            { return; }
            // AllowMultiple is false, so First returns the one attribute.
            var behaviour = (MethodSynchronizerAttribute)method
                .GetCustomAttributes(typeof(MethodSynchronizerAttribute), false)
                .First();
            collection.AddAspect(method, new MethodSynchronizerAspect(behaviour));
        }
    }
}
