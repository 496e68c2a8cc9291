using Draridex.Commons.Aspects.WinForms.ExceptionHandling;
using Draridex.Commons.Aspects.WinForms.Synchronization;

// The commands and LogsControl carry [ExceptionHandled] and [MethodSynchronizer] marks.
[assembly: ExceptionHandledInjector]
[assembly: MethodSynchronizerInjector]
