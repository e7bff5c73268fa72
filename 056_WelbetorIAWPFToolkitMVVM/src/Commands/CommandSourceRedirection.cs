using System.Windows;
using System.Windows.Input;

namespace Welbetor.IA.WPF.Toolkit.MVVM.Commands
{
    // Fixes the CanExecute detection for buttons.
    // Strangely, a button can still be enabled if it is bound to the redirected CommandsSourceRedirection.Command.
    // Therefore, I had to create a surrogate to clone the Command.
    // CanExecute seems to be lazy anyway: it is only called when the control is loaded, not when the
    // control is rendered, which is lazy anyway.
    public class CommandSourceRedirection : DependencyObject
    {
        /// <summary>
        /// Internal carrier. It is set by OnCommandChanged, and its change callback wires the
        /// binding.
        /// </summary>
        public static readonly DependencyProperty RedirectionProperty =
        DependencyProperty.RegisterAttached("Redirection", typeof(CommandSourceRedirection), typeof(CommandSourceRedirection),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnCommandRedirectionChanged)));

        public static object GetRedirection(DependencyObject obj)
        {
            return obj.GetValue(RedirectionProperty);
        }

        public static void SetRedirection(DependencyObject obj, object value)
        {
            obj.SetValue(RedirectionProperty, value);
        }

        /// <summary>
        /// On load, the routed command in the redirection is bound to the element's own
        /// ICommandSource.Command.
        /// </summary>
        public static void OnCommandRedirectionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var target = sender as FrameworkElement;
            var redirection = sender.GetValue(RedirectionProperty) as CommandSourceRedirection;
            if (target == null || redirection == null)
                return;

            // Each Loaded replaces the CommandBinding added by the previous one; Unloaded removes it.
            CommandBindingCollection owner = null;
            CommandBinding added = null;
            target.Unloaded += (s0, e0) => { if (owner != null) owner.Remove(added); };
            target.Loaded += (s0, e0) =>
            {
                if (owner != null) owner.Remove(added);
                var commandSource = target as ICommandSource;
                if (commandSource != null)
                {
                    // The element's command is read from the element on every call. CommandParameter is read
                    // from the element again on every call.
                    var cb = new CommandBinding(redirection.Command,
                        (s1, e1) =>
                        {
                            var command = commandSource.Command;
                            if (command != null)
                                command.Execute(commandSource.CommandParameter);
                        },
                        (s1, e1) =>
                        {
                            var command = commandSource.Command;
                            e1.CanExecute = command != null && command.CanExecute(commandSource.CommandParameter);
                        });

                    // We must add it to the window, otherwise commands like New New Window (Ctrl+N) will not work.
                    var window = Window.GetWindow(target);
                    owner = window != null ? window.CommandBindings : target.CommandBindings;
                    added = cb;
                    owner.Add(cb);
                }
            };
        }

        public static readonly DependencyProperty CommandProperty =
        DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(CommandSourceRedirection),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnCommandChanged)));

        public static object GetCommand(DependencyObject obj)
        {
            return obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, object value)
        {
            obj.SetValue(CommandProperty, value);
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Setting the attached Command on a control that is not an ICommandSource has no effect.
        /// </summary>
        public static void OnCommandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // We just create the redirection commands here and throw it at the parent loaded event.
            if (sender is ICommandSource)
                sender.SetValue(RedirectionProperty, new CommandSourceRedirection { Command = e.NewValue as ICommand });
        }
    }
}
