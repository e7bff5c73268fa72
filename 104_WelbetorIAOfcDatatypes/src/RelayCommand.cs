using System;
using System.Windows.Input;

namespace Welbetor.IA.Ofc.Datatypes
{
    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other objects by invoking delegates.
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary>
        /// The execute delegate.
        /// </summary>
        private readonly Action<object> execute;

        /// <summary>
        /// The can execute delegate.
        /// </summary>
        private readonly Predicate<object> canExecute;

        /// <summary>
        /// Initializes a new instance of the RelayCommand class.
        /// </summary>
        /// <param name="execute">
        /// The execute delegate.
        /// </param>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RelayCommand class.
        /// </summary>
        /// <param name="execute">
        /// The execute delegate.
        /// </param>
        /// <param name="canExecute">
        /// The can execute delegate.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Execute delegate is null.
        /// </exception>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Fails at construction so a missing handler is caught early rather than on first
            // Execute.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this.execute = execute;
            this.canExecute = canExecute;
        }
        
        /// <summary>
        /// The can execute method.
        /// </summary>
        /// <param name="parameter">
        /// The object parameter.
        /// </param>
        /// <returns>
        /// True or false.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // With no predicate the command can always run.
            return canExecute == null || canExecute(parameter);
        }

        /// <summary>
        /// The is can execute changed event.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// The execute method.
        /// </summary>
        /// <param name="parameter">
        /// The object parameter.
        /// </param>
        public void Execute(object parameter)
        {
            // The parameter is passed straight through, and CanExecute is not checked first.
            execute(parameter);
        }
    }
}
