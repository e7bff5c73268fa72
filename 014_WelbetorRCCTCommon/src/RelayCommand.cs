using System;
using System.Windows.Input;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// RelayCommand class - executes delegates etc
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        /// <summary>
        /// RelayCommand - constructor
        /// </summary>
        /// <param name="execute"></param>
        public RelayCommand(Action<object> execute)
            : this(execute,null)
        {
            
        }

        /// <summary>
        /// RelayCommand - constructor
        /// </summary>
        /// <param name="execute"></param>
        /// <param name="canExecute"></param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A missing execute delegate fails at construction instead of at the first Execute.
            if (execute == null) 
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// CanExecute
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // With no canExecute predicate the command is always enabled.
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// CanExecuteChanged
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // The handlers go to CommandManager.RequerySuggested, so WPF re-queries CanExecute on
            // its own input events; that event keeps only weak references to its handlers.
            add{CommandManager.RequerySuggested += value;}
            remove{CommandManager.RequerySuggested -= value;}
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
