/*
 * Exposes an ICommand as a Freezable whose Command dependency property can be set or bound, and
 * forwards CanExecute and Execute to that inner command. When Command changes, the change callback
 * moves this wrapper's forwarding handler from the old command to the new one. Inner
 * CanExecuteChanged notifications are then re-raised with the wrapper as sender.
 * CreateInstanceCore returns a fresh StaticCommand, so WPF can create copies of the object.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace WPF.MVVM.Componets.Commands
{
    /// <summary>
    /// 这是一个静态的命令（Command）实现, 用于解决某些地方需要实现绑定的Command依赖属性的问题
    /// </summary>
    public class StaticCommand : Freezable, ICommand
    {
        /// <summary>
        /// A normal dependency property of StaticCommand, also reachable through the static
        /// GetCommand and SetCommand accessors.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(StaticCommand),
            new PropertyMetadata(OnCommandChanged));

        #region Private Methods

        /// <summary>
        /// Re-subscribes this wrapper's forwarding handler to the inner command, so it
        /// must be swapped when Command changes.
        /// </summary>
        private static void OnCommandChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            StaticCommand sc = d as StaticCommand;
            ICommand oldCommand = e.OldValue as ICommand;
            ICommand newCommand = e.NewValue as ICommand;
            // The forwarding handler reads this instance's handlers when raised, so handlers added
            // later are notified as well.
            if (oldCommand != null)
                oldCommand.CanExecuteChanged -= sc.OnInnerCanExecuteChanged;
            if (newCommand != null)
                newCommand.CanExecuteChanged += sc.OnInnerCanExecuteChanged;
        }

        private void OnInnerCanExecuteChanged(object sender, EventArgs e)
        {
            // Re-raises with this wrapper as sender rather than the inner command, passing the
            // original event arguments on.
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                handler(this, e);
        }

        #region Attached Property Get/Set
        /// <summary>
        /// Static accessor pair over the same property, usable as an attached-property form.
        /// </summary>
        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        #endregion

        #endregion

        #region ICommand members

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Reports false when no inner command is set, so controls bound to the wrapper show as
        /// disabled.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (this.Command != null)
                return this.Command.CanExecute(parameter);
            return false;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Does nothing when no inner command is set.
        /// </summary>
        public void Execute(object parameter)
        {
            if (this.Command != null)
                this.Command.Execute(parameter);
        }

        #endregion

        #region Freezable

        protected override Freezable CreateInstanceCore()
        {
            return new StaticCommand();
        }

        #endregion
    }
}
