/*
 * Weaves ExceptionHandledAspect into methods across the assembly. A method gets it only if
 * ExceptionHandledAttribute is declared on it directly and its reflected type implements
 * IExceptionHandler. The aspect holds no settings, so each qualifying method gets a new one.
 */
using System;
using System.Reflection;
using PostSharp.Extensibility;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.WinForms.ExceptionHandling
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    [MulticastAttributeUsage(MulticastTargets.Method)]
    public sealed class ExceptionHandledInjectorAttribute :
        CompoundAspect
    {
        public override void ProvideAspects(Object element, LaosReflectionAspectCollection collection)
        {
            var method = (MethodInfo)element;
            var type = method.ReflectedType;
            // *** All teenie-weenie conditions go here ***
            if (!method.IsDefined(typeof(ExceptionHandledAttribute), false))
            { return; } // -------(ExceptionHandledAttribute not defined)
            // This check is what lets ExceptionHandledAspect cast the instance to
            // IExceptionHandler.
            if (!typeof(IExceptionHandler).IsAssignableFrom(type))
            { return; }
            collection.AddAspect(method, new ExceptionHandledAspect());
        }
    }
}
