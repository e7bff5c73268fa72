/*
 * ICommand that forwards Execute to a supplied delegate and CanExecute to an optional predicate,
 * with change notifications taken from WPF's CommandManager.
 */
using System;
using System.Windows.Input;

namespace Welbetor.IA.Fcw.Datatypes
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null)
        {
            
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Throwing here means Execute never calls a null delegate.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always executable.
            return canExecute == null || canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers go to CommandManager.RequerySuggested, so WPF re-evaluates CanExecute on
            // its own input and focus changes rather than on any call from this class.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
