/*
 * WPF ICommand that forwards Execute and CanExecute to delegates given at construction.
 */
namespace Welbetor.IA.Rcct.Common
{
    using System;
    using System.Windows.Input;

    public class RelayCommand : System.Windows.Input.ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand (Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                // A null execute delegate is rejected at construction, so Execute never needs to
                // check it.
                throw new ArgumentNullException("execute");
            }
            this._execute = execute;
            this._canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always enabled; otherwise the predicate decides for
            // each parameter.
            return this._canExecute == null || this._canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // CanExecuteChanged hooks CommandManager.RequerySuggested, so WPF re-queries
            // CanExecute on its own input events instead of the command raising the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            this._execute(parameter);
        }
    }
}
