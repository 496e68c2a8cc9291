/*
 * Carries no data; ExceptionHandledInjectorAttribute weaves the methods that have it.
 */
using System;

namespace Draridex.Commons.Aspects.WinForms.ExceptionHandling
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class ExceptionHandledAttribute :
        Attribute
    { }
}
