using System;
using System.Windows.Input;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// Parameterless WPF command. CanExecuteChanged is routed to CommandManager.RequerySuggested,
    /// so WPF re-queries CanExecute on its own input events.
    /// </summary>
    public sealed class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        /// <param name="execute">Delegated Function that the command will execute</param>
        public DelegateCommand(Action execute)
            : this(execute, () => true)
        { }

        /// <param name="execute">Delegated Function that the command will execute</param>
        /// <param name="canExecute">Predicate</param>
        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute()
        { return _canExecute(); }

        public void Execute()
        { _execute(); }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// The command parameter from the binding is ignored by this command.
        /// </summary>
        bool ICommand.CanExecute(object parameter)
        { return CanExecute(); }

        void ICommand.Execute(object parameter)
        { Execute(); }
    }
}
