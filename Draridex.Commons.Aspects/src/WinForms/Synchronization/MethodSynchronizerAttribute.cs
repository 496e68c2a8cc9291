/*
 * Marks a method for MethodSynchronizerInjectorAttribute and picks how calls are marshalled; the
 * parameterless form uses Invoke, which waits for the result.
 */
using System;

namespace Draridex.Commons.Aspects.WinForms.Synchronization
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class MethodSynchronizerAttribute :
        Attribute
    {
        private MethodSynchronizerMode mode;

        public MethodSynchronizerAttribute()
        { mode = MethodSynchronizerMode.Invoke; }

        public MethodSynchronizerAttribute(MethodSynchronizerMode mode)
        { this.mode = mode; }

        public MethodSynchronizerMode Mode
        { get { return mode; } }
    }
}
