/*
 * Sends any exception from the woven method to the instance's IExceptionHandler and then returns,
 * so the exception does not reach the caller.
 */
using System;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.WinForms.ExceptionHandling
{
    [Serializable]
    internal sealed class ExceptionHandledAspect :
        OnExceptionAspect
    {
        public override void OnException(MethodExecutionEventArgs eventArgs)
        {
            var target = (IExceptionHandler)eventArgs.Instance;
            target.Handle(eventArgs.Exception);
            eventArgs.FlowBehavior = FlowBehavior.Return;
        }
    }
}
