/*
 * Declares one method through which an implementer receives an exception to handle.
 */
using System;

namespace Draridex.Commons.Aspects.WinForms.ExceptionHandling
{
    public interface IExceptionHandler
    {
        void Handle(Exception ex);
    }
}
