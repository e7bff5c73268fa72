using System;
using System.Windows.Input;

namespace Welbetor.Dtm.EddlViewControl.Common
{
    /// <summary>
    /// Relay Command
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region fields

        /// <summary>
        /// A null canExecute means the command can always execute.
        /// </summary>
        private Func<object, bool> canExecute;
        private Action<object> execute;
        private EventHandler requerySuggested;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the RelayCommand class
        /// to always execute.
        /// </summary>
        /// <param name="execute">The execute delegate.</param>
        public RelayCommand(Action<object>  execute)
            : this(execute, null)
        {
        }

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the RelayCommand class.
        /// </summary>
        /// <param name="execute">The execute delegate.</param>
        /// <param name="canExecute">The can execute delegate.</param>
        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            if (execute == null)
            {
                // An execute delegate is required; only canExecute may be omitted.
                throw new ArgumentNullException("RelayCommand.execute");
            }

            this.execute = execute;
            this.canExecute = canExecute;
        }

        #endregion

        /// <summary>
        /// Raises the CanExecuteChanged event of the command.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // Without canExecute the answer never changes, so no event is raised.
            if (this.canExecute != null)
            {
                this.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Function invoke when recieve a canCanExecuteChanged notify.
        /// </summary>
        protected virtual void OnCanExecuteChanged()
        {
            // The application is is shutting down.
            if (this.requerySuggested != null
                    && System.Windows.Application.Current != null
                    && System.Windows.Application.Current.Dispatcher != null)
            {
                // Raised asynchronously on the application dispatcher, so callers on any thread
                // reach handlers on the dispatcher thread.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { EventHandler handler = this.requerySuggested; if (handler != null) { handler(this, EventArgs.Empty); } }));
            }
        }

        /// <summary>
        /// Occurs after canExecute changed.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Subscriptions are ignored when canExecute is null. Otherwise each handler is
                // registered both here and with CommandManager.RequerySuggested, so it fires on
                // RaiseCanExecuteChanged and on WPF's own requery.
                if (this.canExecute != null)
                {
                    this.requerySuggested += value;
                    CommandManager.RequerySuggested += value;
                }
            }

            remove
            {
                if (this.canExecute != null)
                {
                    this.requerySuggested -= value;
                    CommandManager.RequerySuggested -= value;
                }
            }
        }

        #region ICommand Members

        /// <summary>
        /// Returns a value indicating whether the current state allows command execution.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        /// <returns>A value indicating whether the current state allows command execution.</returns>
        public bool CanExecute(object parameter)
        {
            // A command without canExecute is always enabled.
            return this.canExecute == null || this.canExecute(parameter);
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        public void Execute(object parameter)
        {
            if (this.execute != null)
            {
                this.execute(parameter);
            }
        }
        #endregion
    }
}
