/*
 * Raises a property's "Changing" and "Changed" events around its woven setter. OnEntry reads the
 * property's current value into the value field. When a changing event exists and the incoming
 * argument differs from that value, it calls each changing handler with a CancelEventArgs, and a
 * cancel makes the setter return without running its body. OnSuccess compares the argument with
 * the value captured at entry and calls each changed handler with EventArgs.Empty. The captured
 * value lives on the aspect instance, so OnEntry must run before OnSuccess for the comparison to
 * mean anything.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.Core
{
    [Serializable]
    internal sealed class NamedEventsAspect :
        OnMethodBoundaryAspect
    {
        /// <summary>
        /// The property whose setter is woven; the getter is used to read the old value.
        /// </summary>
        private PropertyInfo property;
        /// <summary>
        /// Backing field of the "Changing" event, or null when the property has none; reading it
        /// gives the subscribed delegate.
        /// </summary>
        private FieldInfo changingEvent;
        private FieldInfo changedEvent;
        /// <summary>
        /// Old value read in OnEntry and compared in OnSuccess; it is runtime state only, so it is
        /// kept out of the serialized aspect.
        /// </summary>
        [NonSerialized]
        private Object value;

        public NamedEventsAspect(
            PropertyInfo property,
            FieldInfo changingEvent,
            FieldInfo changedEvent)
        {
            this.property = property;
            this.changingEvent = changingEvent;
            this.changedEvent = changedEvent;
        }

        public override void OnEntry(
            MethodExecutionEventArgs eventArgs)
        {
            // Without a changing event nothing is raised here, but the old value is still captured
            // for OnSuccess, and only when there is a getter.
            if (changingEvent == null)
            {
                if (property.CanRead)
                { value = property.GetValue(eventArgs.Instance, null); }
                return;
            }
            // A setter has exactly one argument, the new value, so First takes it.
            var argument = eventArgs.GetReadOnlyArgumentArray()
                .Cast<Object>().First();
            var current = property.GetValue(eventArgs.Instance, null);
            value = current;
            // A field-like event's backing field is null while no handler is subscribed, which the
            // check below treats as nothing to raise.
            var multicast = (MulticastDelegate)changingEvent.GetValue(eventArgs.Instance);
            var changingArgs = new CancelEventArgs();
            // Item has not changed => Don't raise events
            if (multicast == null || (argument == null && current == null) || (argument != null && argument.Equals(current)))
            { return; }
            // Let registered clients decide if the property is about to be changed
            var handlers = multicast
                .GetInvocationList();

            // Handlers run in subscription order with the instance as sender; once one sets Cancel
            // the rest are skipped, e.g. with three handlers where the second cancels, the third
            // is never called.
            foreach (var handler in handlers)
            {
                if (changingArgs.Cancel)
                { break; }
                handler.DynamicInvoke(eventArgs.Instance, changingArgs);
            }
            // Returning from OnEntry skips the setter body, so the property keeps its old value.
            if (changingArgs.Cancel)
            { eventArgs.FlowBehavior = FlowBehavior.Return; }
        }

        /// <summary>
        /// The changed event is raised only when the setter completed without throwing and the
        /// argument differs from the value captured in OnEntry.
        /// </summary>
        public override void OnSuccess(MethodExecutionEventArgs eventArgs)
        {
            if (changedEvent == null)
            { return; }
            var argument = eventArgs.GetReadOnlyArgumentArray()
                .Cast<Object>().First();
            // Taken from OnEntry rather than read again, because the setter has already stored the
            // new value by now.
            var current = value;
            var multicast = (MulticastDelegate)changedEvent.GetValue(eventArgs.Instance);
            // Item has not changed => Don't raise events
            if (multicast == null || (argument == null && current == null) || (argument != null && argument.Equals(current)))
            { return; }
            // Notify registered clients that the property has changed
            var handlers = multicast
                .GetInvocationList();

            foreach (var handler in handlers)
            {
                // Changed handlers get no cancel option; each one receives EventArgs.Empty.
                handler.DynamicInvoke(eventArgs.Instance, EventArgs.Empty);
            }
        }
    }
}
