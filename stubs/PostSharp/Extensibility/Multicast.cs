// Stand-in for PostSharp.Extensibility (PostSharp Laos 1.x): the members Draridex.Commons.Aspects uses.
using System;

namespace PostSharp.Extensibility
{
    /// <summary>
    /// The kinds of element that an assembly-level aspect is offered, one at a time.
    /// </summary>
    [Flags]
    public enum MulticastTargets
    {
        Class = 1,
        Method = 2,
        Constructor = 4
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class MulticastAttributeUsageAttribute : Attribute
    {
        private MulticastTargets validOn;

        public MulticastAttributeUsageAttribute(MulticastTargets validOn)
        { this.validOn = validOn; }

        public MulticastTargets ValidOn
        { get { return validOn; } }
    }
}
