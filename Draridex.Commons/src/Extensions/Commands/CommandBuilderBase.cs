using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draridex.Commons.Aspects.WinForms.ExceptionHandling;

namespace Draridex.Commons.Extensions.Commands
{
    /// <summary>
    /// Represents a command builder.
    /// </summary>
    public abstract class CommandBuilderBase<TOwner, TElement> : ICommandBuilder<TOwner, TElement>, IExceptionHandler
    {
        /// <summary>
        /// Used as the dialog parent and caption when a handled exception is shown, so it must not
        /// be null.
        /// </summary>
        protected Form owner;

        /// <summary>
        /// When overriden, indicates whether the command is available.
        /// </summary>
        protected abstract bool OnIsAvailable();
        /// <summary>
        /// When overriden, builds an array of enabled commands.
        /// </summary>
        protected abstract IEnumerable<TElement> OnBuild(TOwner owner);

        /// <summary>
        /// Initializes member fields.
        /// </summary>
        /// <param name="owner">A form containing all the commands.</param>
        protected CommandBuilderBase(Form owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Returns true if the command is available and if pre-conditions are fulfilled.
        /// </summary>
        [ExceptionHandled]
        public bool IsAvailable()
        {
            return OnIsAvailable();
        }

        /// <summary>
        /// Returns false, indicating that the command can be used dynamically.
        /// </summary>
        public virtual bool IsStatic()
        {
            return false;
        }

        /// <summary>
        /// Builds the commands after passing the pre-conditions.
        /// </summary>
        [ExceptionHandled]
        public TElement[] Build(TOwner owner)
        {
            // ToArray forces the lazy sequence here, so exceptions thrown while building are
            // raised inside this handled method.
            return OnBuild(owner).ToArray();
        }

        /// <summary>
        /// Explicit implementation keeps Handle off the public surface; the message box uses the
        /// owner's title as its caption.
        /// </summary>
        void IExceptionHandler.Handle(Exception ex)
        {
            MessageBox.Show(owner, ex.Message, owner.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
