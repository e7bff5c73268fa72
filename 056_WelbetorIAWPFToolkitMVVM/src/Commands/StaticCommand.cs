/*
 * Freezable ICommand that delegates to the command held in its Command property. CanExecute and
 * Execute forward to that command, and CanExecute returns false while it is null. The change
 * callback moves the CanExecuteChanged subscription from the old inner command to the new one and
 * re-raises the event with this wrapper as sender.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Welbetor.IA.WPF.Toolkit.MVVM.Commands
{
    public class StaticCommand : Freezable, ICommand
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(StaticCommand),
                new PropertyMetadata(OnCommandChanged));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Source Command is changed.
            var staticCmd = d as StaticCommand;
            var oldCommand = e.OldValue as ICommand;
            var newCommand = e.NewValue as ICommand;

            // Unsubscribing from the old command stops a replaced command from still firing this
            // wrapper's CanExecuteChanged.
            if (oldCommand != null)
                oldCommand.CanExecuteChanged -= staticCmd.OnInnerCanExecuteChanged;
            if (newCommand != null)
                newCommand.CanExecuteChanged += staticCmd.OnInnerCanExecuteChanged;
        }

        private void OnInnerCanExecuteChanged(object sender, EventArgs e)
        {
            var handler = CanExecuteChanged;
            if (handler != null)
                handler(this, e);
        }

        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// With no inner command, nothing is enabled and Execute below does nothing.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (Command != null)
                return Command.CanExecute(parameter);
            else
                return false;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            if (Command != null)
                Command.Execute(parameter);
        }

        /// <summary>
        /// Freezable calls this factory when it creates copies, so it must return a fresh
        /// StaticCommand.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new StaticCommand();
        }
    }
}
