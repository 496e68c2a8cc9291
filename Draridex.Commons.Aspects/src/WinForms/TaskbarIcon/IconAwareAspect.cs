/*
 * Once a constructor finishes without throwing, this creates the provider type and passes its icon
 * to the new IIconAware instance. Activator.CreateInstance with true also accepts a non-public
 * parameterless constructor. Each construction creates a new provider.
 */
using System;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.WinForms.TaskbarIcon
{
    [Serializable]
    internal sealed class IconAwareAspect :
        OnMethodBoundaryAspect
    {
        private Type provider;

        public IconAwareAspect(Type provider)
        { this.provider = provider; }

        public override void OnSuccess(MethodExecutionEventArgs eventArgs)
        {
            var instance = (IIconProvider)Activator.CreateInstance(provider, true);
            var target = (IIconAware)eventArgs.Instance;
            target.EnableIcon(instance.Provide());
            base.OnSuccess(eventArgs);
        }
    }
}
