// Part of the PostSharp Laos stand-in: what the methods rewritten by the weaver (Weaver/) call.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using PostSharp.Extensibility;

namespace PostSharp.Laos
{
    /// <summary>
    /// Runs the aspects that the assembly-level CompoundAspect attributes give a woven method.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class AspectRuntime
    {
        private static readonly ConcurrentDictionary<MethodBase, OnMethodBoundaryAspect[]> aspects =
            new ConcurrentDictionary<MethodBase, OnMethodBoundaryAspect[]>();

        /// <summary>
        /// The aspects that one compound aspect gives the element (a type, method or constructor),
        /// with the method or constructor each goes on.
        /// </summary>
        internal static IEnumerable<KeyValuePair<MethodBase, OnMethodBoundaryAspect>> Provide(CompoundAspect compound, object element)
        {
            var collection = new LaosReflectionAspectCollection();
            compound.ProvideAspects(element, collection);
            return collection.Aspects;
        }

        internal static MulticastTargets GetTargets(CompoundAspect compound)
        {
            var usage = (MulticastAttributeUsageAttribute)Attribute.GetCustomAttribute(
                compound.GetType(), typeof(MulticastAttributeUsageAttribute));
            return usage == null ? 0 : usage.ValidOn;
        }

        /// <summary>
        /// Aspects are found again at run time, on the first call of each woven method, by calling
        /// ProvideAspects once more and keeping the entries whose method matches this one.
        /// PostSharp Laos runs ProvideAspects only at build time and stores the aspect instances it
        /// gives in the assembly.
        /// </summary>
        private static OnMethodBoundaryAspect[] Collect(MethodBase method)
        {
            var found = new List<OnMethodBoundaryAspect>();
            foreach (CompoundAspect compound in method.Module.Assembly.GetCustomAttributes(typeof(CompoundAspect), false))
            {
                var targets = GetTargets(compound);
                var elements = new List<object>();
                if ((targets & MulticastTargets.Class) != 0)
                    elements.Add(method.DeclaringType);
                if ((targets & MulticastTargets.Method) != 0 && method is MethodInfo)
                    elements.Add(method);
                if ((targets & MulticastTargets.Constructor) != 0 && method is ConstructorInfo)
                    elements.Add(method);
                found.AddRange(elements.SelectMany(element => Provide(compound, element))
                    .Where(x => x.Key.Module == method.Module && x.Key.MetadataToken == method.MetadataToken)
                    .Select(x => x.Value));
            }
            return found.ToArray();
        }

        public static MethodExecutionEventArgs Enter(RuntimeMethodHandle method, RuntimeTypeHandle type, object instance, object[] arguments)
        {
            var target = MethodBase.GetMethodFromHandle(method, type);
            var eventArgs = new MethodExecutionEventArgs(target, instance, arguments);
            eventArgs.Aspects = aspects.GetOrAdd(target, Collect);
            foreach (var aspect in eventArgs.Aspects)
            {
                aspect.OnEntry(eventArgs);
                if (eventArgs.FlowBehavior == FlowBehavior.Return)
                    break;
            }
            return eventArgs;
        }

        public static bool IsReturning(MethodExecutionEventArgs eventArgs)
        {
            return eventArgs.FlowBehavior == FlowBehavior.Return;
        }

        public static void Success(MethodExecutionEventArgs eventArgs)
        {
            foreach (var aspect in eventArgs.Aspects.Reverse())
                aspect.OnSuccess(eventArgs);
        }

        /// <summary>
        /// True when an aspect asked the call to end normally instead of rethrowing.
        /// </summary>
        public static bool Fail(MethodExecutionEventArgs eventArgs, Exception exception)
        {
            eventArgs.Exception = exception;
            eventArgs.FlowBehavior = FlowBehavior.Default;
            foreach (var aspect in eventArgs.Aspects.Reverse())
                aspect.OnException(eventArgs);
            return eventArgs.FlowBehavior == FlowBehavior.Return;
        }

        public static T Result<T>(MethodExecutionEventArgs eventArgs)
        {
            return eventArgs.ReturnValue == null ? default(T) : (T)eventArgs.ReturnValue;
        }
    }
}
