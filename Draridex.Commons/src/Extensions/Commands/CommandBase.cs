/*
 * Lets derived commands supply only OnCanExecute and OnExecute. The public CanExecute and Execute
 * wrap them under the ExceptionHandled attribute. As the IExceptionHandler, the class shows the
 * exception message in an error box owned by the form.
 */
using System;
using System.Windows.Forms;

using Draridex.Commons.Aspects.WinForms.ExceptionHandling;

namespace Draridex.Commons.Extensions.Commands
{
    public abstract class CommandBase: ICommand, IExceptionHandler
    {
        protected Form owner;

        #region Abstract methods
        protected abstract bool OnCanExecute();
        protected abstract void OnExecute();
        #endregion

        #region Constructors
        protected CommandBase(Form owner)
        {
            this.owner = owner;
        }
        #endregion

        #region Exception handling
        [ExceptionHandled]
        public bool CanExecute()
        {
            return OnCanExecute();
        }

        [ExceptionHandled]
        public void Execute()
        {
            OnExecute();
        }

        void IExceptionHandler.Handle(Exception ex)
        {
            // The owner form supplies both the parent window and the caption.
            MessageBox.Show(owner, ex.Message, owner.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
    }
}
