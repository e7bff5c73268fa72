using System;
using System.Windows.Input;

namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// Provides the Command.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        /// <summary>
        /// Exec method.
        /// </summary>
        private readonly Action<object> execute;

        /// <summary>
        /// CanExec method.
        /// </summary>
        private readonly Predicate<object> canExecute;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RelayCommand class.
        /// </summary>
        /// <param name="execute">The execute action.</param>
        public RelayCommand(Action<object> execute) : this(execute, null) { }

        /// <summary>
        /// Initializes a new instance of the RelayCommand class.
        /// </summary>
        /// <param name="execute">The execute action.</param>
        /// <param name="canExecute">The canExecute predicate.</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Fails at construction rather than at the first Execute call, so execute is never
            // null afterwards.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            this.execute = execute;
            this.canExecute = canExecute;
        }

        #endregion

        #region ICommand members

        /// <summary>
        /// Determines whether execute command is valid.
        /// </summary>
        /// <param name="parameter">Command parameter.</param>
        /// <returns>True if it's valid.</returns>
        public bool CanExecute(object parameter)
        {
            // When no predicate is given, the command is always enabled.
            return this.canExecute == null || this.canExecute(parameter);
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // WPF raises RequerySuggested on input and focus changes, so bound controls re-query
            // CanExecute without this class raising the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }


        /// <summary>
        /// Executefs the command method.
        /// </summary>
        /// <param name="parameter">Command parameter.</param>
        public void Execute(object parameter)
        {
            // Runs whether or not CanExecute would return true; callers other than WPF bindings
            // must check it first.
            this.execute(parameter);
        }

        #endregion
    }
}
