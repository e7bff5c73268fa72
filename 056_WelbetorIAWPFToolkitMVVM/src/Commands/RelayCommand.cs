using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Welbetor.IA.WPF.Toolkit.MVVM.Commands
{
    /// <summary>
    /// ICommand that wraps a delegate, with an optional predicate that decides whether the command
    /// can run.
    /// </summary>
    public class RelayCommand : ICommand
    {
        //
        // 摘要:
        //     Initializes a new instance of the RelayCommand class.
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        private Func<object, bool> canExecute = null;
        private Action<object> execute = null;
        private EventHandler requerySuggested = null;

        //
        // 摘要:
        //     Initializes a new instance of the RelayCommand class.
        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            // Because of this check, execute is never null after construction.
            if (execute == null)
                throw new ArgumentNullException("RelayCommand.execute");

            this.execute = execute;
            this.canExecute = canExecute;
        }

        //
        // 摘要:
        //     Raises the CanExecuteChanged event.
        public void RaiseCanExecuteChanged()
        {
            // Without a predicate, CanExecute is always true, so there is no change to announce.
            if (canExecute != null)
                OnCanExecuteChanged();
        }

        //
        // 摘要:
        //     Raises the CanExecuteChanged event.
        protected virtual void OnCanExecuteChanged()
        {
            // The event is queued on the application dispatcher, so handlers run later on the UI
            // thread even when this is called from another thread.
            if (requerySuggested != null)
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    EventHandler handler = requerySuggested;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }));
        }

        //
        // 摘要:
        //     Occurs when changes occur that affect whether the command should execute.
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Subscriptions are ignored when there is no predicate. Otherwise each handler is
                // also hooked to CommandManager.RequerySuggested, so WPF's own requery passes
                // refresh it too.
                if (canExecute != null)
                {
                    requerySuggested += value;
                    CommandManager.RequerySuggested += value;
                }
            }
            remove
            {
                if (canExecute != null)
                {
                    requerySuggested -= value;
                    CommandManager.RequerySuggested -= value;
                }
            }
        }

        //
        // 摘要:
        //     Determines whether this instance can execute the command.
        //
        // 參數:
        //   parameter:
        //     A MVVM framework-specific parameter value.
        //
        // 傳回:
        //     true if this instance can execute the specified parameter; otherwise false.
        public bool CanExecute(object parameter)
        {
            if (canExecute != null)
                return this.canExecute(parameter);
            else
                return true;
        }

        //
        // 摘要:
        //     Execute the command.
        //
        // 參數:
        //   parameter:
        //     A MVVM framework-specific parameter value.
        public void Execute(object parameter)
        {
            if (execute != null)
                execute(parameter);
        }
    }
}
