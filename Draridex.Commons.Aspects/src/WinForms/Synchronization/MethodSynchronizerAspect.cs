/*
 * Runs a method on the thread that owns its ISynchronizeInvoke instance. On that thread the body
 * runs as usual. From any other thread, OnEntry sends a reflected call of the same method through
 * Invoke, which waits and hands back the result, or BeginInvoke, which does not wait. The caller's
 * own body is then skipped. The reflected call re-enters the aspect on the owning thread, where no
 * marshalling is required, so the body runs there.
 */
using System;
using System.ComponentModel;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.WinForms.Synchronization
{
    [Serializable]
    internal sealed class MethodSynchronizerAspect :
        OnMethodBoundaryAspect
    {
        private MethodSynchronizerAttribute behaviour;

        public MethodSynchronizerAspect(MethodSynchronizerAttribute behaviour)
        { this.behaviour = behaviour; }

        public override void OnEntry(MethodExecutionEventArgs eventArgs)
        {
            var target = (ISynchronizeInvoke)eventArgs.Instance;
            if (!target.InvokeRequired)
            { base.OnEntry(eventArgs); return; }
            Func<Object> invoker = () => eventArgs.Method.Invoke(
                eventArgs.Instance, eventArgs.GetReadOnlyArgumentArray());
            // The caller never runs the body itself once the call is marshalled.
            eventArgs.FlowBehavior = FlowBehavior.Return;
            switch (behaviour.Mode)
            {
                case MethodSynchronizerMode.BeginInvoke:
                    // Nothing waits here, so ReturnValue stays unset.
                    target.BeginInvoke(invoker, null);
                    break;

                case MethodSynchronizerMode.Invoke:
                    eventArgs.ReturnValue = target.Invoke(invoker, null);
                    break;

                default:
                    throw new NotSupportedException();
            }
            base.OnEntry(eventArgs);
        }
    }
}
