// Stand-in for PostSharp.Laos (PostSharp Laos 1.x): the members Draridex.Commons.Aspects uses.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("PostSharp.Weaver")]

namespace PostSharp.Laos
{
    public enum FlowBehavior
    {
        Default,
        Return
    }

    public sealed class MethodExecutionEventArgs : EventArgs
    {
        private object[] arguments;

        internal MethodExecutionEventArgs(MethodBase method, object instance, object[] arguments)
        {
            Method = method;
            Instance = instance;
            this.arguments = arguments;
        }

        public MethodBase Method { get; private set; }
        public object Instance { get; private set; }
        public object ReturnValue { get; set; }
        public Exception Exception { get; internal set; }
        public FlowBehavior FlowBehavior { get; set; }

        public object[] GetReadOnlyArgumentArray()
        { return arguments; }

        internal OnMethodBoundaryAspect[] Aspects { get; set; }
    }

    /// <summary>
    /// Here the class is not an attribute and has no OnExit, so it can be applied only through a
    /// CompoundAspect. The PostSharp Laos class is a multicast attribute and also has OnExit, which
    /// runs whenever the method ends.
    /// </summary>
    [Serializable]
    public abstract class OnMethodBoundaryAspect
    {
        public virtual void OnEntry(MethodExecutionEventArgs eventArgs) { }
        public virtual void OnSuccess(MethodExecutionEventArgs eventArgs) { }
        public virtual void OnException(MethodExecutionEventArgs eventArgs) { }
    }

    [Serializable]
    public abstract class OnExceptionAspect : OnMethodBoundaryAspect
    {
    }

    /// <summary>
    /// Collects, for one element, the aspects that go on each of its methods and constructors.
    /// </summary>
    public sealed class LaosReflectionAspectCollection
    {
        private List<KeyValuePair<MethodBase, OnMethodBoundaryAspect>> aspects =
            new List<KeyValuePair<MethodBase, OnMethodBoundaryAspect>>();

        public void AddAspect(MethodBase target, OnMethodBoundaryAspect aspect)
        { aspects.Add(new KeyValuePair<MethodBase, OnMethodBoundaryAspect>(target, aspect)); }

        internal IEnumerable<KeyValuePair<MethodBase, OnMethodBoundaryAspect>> Aspects
        { get { return aspects; } }
    }

    /// <summary>
    /// An assembly-level attribute that decides, for each element its MulticastTargets names, which
    /// aspects go where.
    /// </summary>
    [Serializable]
    public abstract class CompoundAspect : Attribute
    {
        public abstract void ProvideAspects(object element, LaosReflectionAspectCollection collection);
    }
}
