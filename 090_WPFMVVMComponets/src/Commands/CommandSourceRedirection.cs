/*
 * Lets a command source such as a button answer a second, routed command. Setting the attached
 * Command on an ICommandSource stores a CommandSourceRedirection in the attached Redirection
 * property, and that property's change callback installs a CommandBinding for the command. The
 * binding goes into the hosting window's CommandBindings, or into the element's own when no window
 * is found, each time the element loads, and it is taken out on unload. Executing the attached
 * command runs the source's own Command with its CommandParameter, and its CanExecute mirrors that
 * command's.
 */
using System.Windows;
using System.Windows.Input;

namespace WPF.MVVM.Componets.Commands
{
    /// <summary>
    /// Class CommandSourceRedirection
    /// </summary>
    public class CommandSourceRedirection : DependencyObject
    {
        /// <summary>
        /// Carries the redirection object. Its change callback does all the binding work, and
        /// OnCommandChanged is what normally sets it.
        /// </summary>
        public static readonly DependencyProperty RedirectionProperty =
           DependencyProperty.RegisterAttached("Redirection",
           typeof(CommandSourceRedirection),
           typeof(CommandSourceRedirection),
           new FrameworkPropertyMetadata(null, OnCommandRedirectionChanged));

        public static object GetRedirection(DependencyObject obj)
        {
            return obj.GetValue(RedirectionProperty);
        }

        public static void SetRedirection(DependencyObject obj, object value)
        {
            obj.SetValue(RedirectionProperty, value);
        }

        public static void OnCommandRedirectionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement target = sender as FrameworkElement;
            CommandSourceRedirection redirection = (CommandSourceRedirection)sender.GetValue(RedirectionProperty);

            // A non-FrameworkElement sender has no Loaded event, and a cleared Redirection has no
            // command to bind, so both cases stop here.
            if (target == null || redirection == null)
                return;

            // Bindings are added on Loaded because Window.GetWindow finds no window before that;
            // each Loaded replaces the binding of the previous one, and Unloaded removes it.
            CommandBindingCollection owner = null;
            CommandBinding added = null;
            // owner and added are shared by both handlers, so Unloaded removes exactly the binding
            // the last Loaded added, from the collection it was added to.
            target.Unloaded += (s0, e0) => { if (owner != null) owner.Remove(added); };
            target.Loaded += ( s0, e0 ) =>
            {
                if (owner != null) owner.Remove(added);
                // Elements that are not an ICommandSource get no binding; their handlers still run
                // but do nothing.
                var commandSource = target as ICommandSource;
                if( commandSource != null)
                {
                    // The source's command is read each time the binding is queried, so it may
                    // still be unset when Loaded fires.
                    CommandBinding binding = new CommandBinding(redirection.Command,
                        (s1, e1) => { ICommand command = commandSource.Command; if (command != null) command.Execute(commandSource.CommandParameter); },
                        (s1, e1) => { ICommand command = commandSource.Command; e1.CanExecute = command != null && command.CanExecute(commandSource.CommandParameter); });

                    var window = Window.GetWindow(target);
                    // When Window.GetWindow returns null, the binding is scoped to the element
                    // itself, so the attached command reaches it only when routed through that
                    // element.
                    owner = window != null ? window.CommandBindings : target.CommandBindings;
                    added = binding;
                    owner.Add(binding);
                }
            };
        }


        //-----------------------------------------------
        //
        // Command
        //
        //-----------------------------------------------
        /// <summary>
        /// The actual command
        /// </summary>
        static public object GetCommand(DependencyObject obj)
        {
            return obj.GetValue(CommandProperty);
        }

        /// <summary>
        /// Typed as object, but the property is registered as ICommand, so SetValue rejects any
        /// other value with an exception.
        /// </summary>
        static public void SetCommand(DependencyObject obj, object value)
        {
            obj.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Instance accessor on the redirection object itself. Setting it fires OnCommandChanged
        /// with this object as sender, which is not an ICommandSource, so it does not recurse.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command",
            typeof(ICommand),
            typeof(CommandSourceRedirection),
            new FrameworkPropertyMetadata(null, OnCommandChanged));

        /// <summary>
        /// Each change wraps the new command in a fresh CommandSourceRedirection. Assigning it to
        /// Redirection triggers OnCommandRedirectionChanged, which installs the handlers.
        /// </summary>
        public static void OnCommandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ICommandSource)
                sender.SetValue(RedirectionProperty, new CommandSourceRedirection { Command = e.NewValue as ICommand });
        }
    }
}
