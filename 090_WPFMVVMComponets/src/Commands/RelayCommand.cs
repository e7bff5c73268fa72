using System;
using System.Windows;
using System.Windows.Input;

namespace WPF.MVVM.Componets.Commands
{
    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Func<object, bool> canExecute = null;
        private readonly Action<object> execute = null;

        private EventHandler requerySuggested = null;

        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            if (execute == null)
            {
                // Execute must always be present; only canExecute is optional.
                throw new ArgumentNullException("RelayCommand.execute");
            }
            this.execute = execute;
            this.canExecute = canExecute;
        }

        #endregion // Constructors

        /// <summary>
        /// With no predicate, CanExecute is always true and there are no subscribers, so nothing is
        /// raised.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            if (canExecute != null)
            {
                this.OnCanExecuteChanged();
            }
        }

        protected virtual void OnCanExecuteChanged()
        {
            if (requerySuggested != null)
            {
                // Posted to the UI dispatcher so it can be called from any thread; this fails when
                // Application.Current is null.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    EventHandler handler = requerySuggested;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }));
            }
        }

        #region ICommand Members

        /// <summary>
        /// The event is important and necessary and so that caller can notice
        /// scope of the command when it changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers go both to the private list for manual raising and to
            // CommandManager.RequerySuggested for automatic requery.
            add
            {
                // Subscriptions are dropped when there is no predicate, since the result can never
                // change.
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


        /// <summary>
        /// This method is necessary because we need to know whether we can 
        /// execute the command or not. 
        /// The method will be binded somewhere in GUI, probably button,
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            if (canExecute != null)
                return this.canExecute(parameter);

            return true;
        }

        /// <summary>
        /// It will execute what we inported into execute
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            if (this.execute != null)
            {
                this.execute(parameter);
            }
        }

        #endregion // ICommand Members
    }
}
