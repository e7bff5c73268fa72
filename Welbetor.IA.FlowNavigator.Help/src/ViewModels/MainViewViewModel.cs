using System;
using System.Windows.Input;

namespace Welbetor.IA.FlowNavigator.Help.ViewModels
{
    /// <summary>
    /// View model of the help and license window. The window that shows it sets CloseAction, so the
    /// close button shuts the window without the view model holding a reference to the view.
    /// </summary>
    public class MainViewViewModel : ViewModelBase
    {
        private ICommand closeCommand;

        /// <summary>
        /// Closes the owning window; set by whoever opens the window.
        /// </summary>
        public Action CloseAction { get; set; }

        /// <summary>
        /// Bound to the close button; runs CloseAction when one is set.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new CloseWindowCommand(this);
                }
                return closeCommand;
            }
        }

        private class CloseWindowCommand : ICommand
        {
            private readonly MainViewViewModel owner;

            public CloseWindowCommand(MainViewViewModel owner)
            {
                this.owner = owner;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                if (owner.CloseAction != null)
                {
                    owner.CloseAction();
                }
            }
        }
    }
}
