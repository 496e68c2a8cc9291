/*
 * Once a constructor finishes without throwing, this creates the provider type and sets the new
 * Form's icon from it. ShowIcon is turned on as well. Each construction creates a new provider.
 */
using System;
using System.Windows.Forms;
using PostSharp.Laos;

namespace Draridex.Commons.Aspects.WinForms.TaskbarIcon
{
    [Serializable]
    internal sealed class IconFormAspect :
        OnMethodBoundaryAspect
    {
        private Type provider;

        public IconFormAspect(Type provider)
        { this.provider = provider; }

        public override void OnSuccess(MethodExecutionEventArgs eventArgs)
        {
            var instance = (IIconProvider)Activator.CreateInstance(provider, true);
            var target = (Form)eventArgs.Instance;
            target.ShowIcon = true;
            target.Icon = instance.Provide();
            base.OnSuccess(eventArgs);
        }
    }
}
