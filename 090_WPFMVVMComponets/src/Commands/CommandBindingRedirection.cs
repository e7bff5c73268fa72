/*
 * Redirects routed commands on an element to other ICommand objects. Each item in the Redirections
 * attached collection pairs a Command, the command to handle, with a TargetCommand and a
 * CommandParameter. When the collection is set on a FrameworkElement, Loaded and Unloaded handlers
 * are hooked. Loaded builds one CommandBinding per item that has a TargetCommand, and Unloaded
 * takes them away again. Both handlers share one list of added (collection, binding) pairs, which
 * is how removal finds what it must undo.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace WPF.MVVM.Componets.Commands
{
    /// <summary>
    /// Non-generic list of redirection items, and the type the Redirections property is registered
    /// with.
    /// </summary>
    public class CommandBindingRedirectionCollection : List<CommandBindingRedirection>
    {
    }

    /// <summary>
    /// Derives from DependencyObject so that Command, TargetCommand and CommandParameter can be set
    /// on each item as dependency properties.
    /// </summary>
    public class CommandBindingRedirection : DependencyObject
    {
        #region dependency properties

        /// <summary>
        /// Only this property has a change callback; the callback wires up the Loaded and Unloaded
        /// handlers.
        /// </summary>
        public static readonly DependencyProperty RedirectionsProperty =
            DependencyProperty.RegisterAttached(
                "Redirections",
                typeof(CommandBindingRedirectionCollection),
                typeof(CommandBindingRedirection),
                new FrameworkPropertyMetadata(null, OnCommandRedirectionsChanged));

        /// <summary>
        /// The command whose execution is intercepted; it becomes the Command of the generated
        /// CommandBinding.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(ICommand),
                typeof(CommandBindingRedirection),
                new FrameworkPropertyMetadata(null as PropertyChangedCallback));

        public static readonly DependencyProperty TargetCommandProperty =
            DependencyProperty.RegisterAttached(
                "TargetCommand",
                typeof(ICommand),
                typeof(CommandBindingRedirection),
                new FrameworkPropertyMetadata(null as PropertyChangedCallback));

        /// <summary>
        /// Passed to TargetCommand for both Execute and CanExecute.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached(
                "CommandParameter",
                typeof(object),
                typeof(CommandBindingRedirection),
                new FrameworkPropertyMetadata(null as PropertyChangedCallback));

        #endregion

        #region attached properties accessors

        public static object GetRedirections(DependencyObject obj)
        {
            return obj.GetValue(RedirectionsProperty);
        }

        /// <summary>
        /// Accepts object, but only a CommandBindingRedirectionCollection, or null, passes the
        /// property's type check.
        /// </summary>
        public static void SetRedirections(DependencyObject obj, object value)
        {
            obj.SetValue(RedirectionsProperty, value);
        }

        public static object GetCommand(DependencyObject obj)
        {
            return obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, object value)
        {
            obj.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Instance wrapper over the same registered property that the static accessors use, for
        /// use on collection items.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static object GetTargetCommand(DependencyObject obj)
        {
            return obj.GetValue(TargetCommandProperty);
        }

        public static void SetTargetCommand(DependencyObject obj, object value)
        {
            obj.SetValue(TargetCommandProperty, value);
        }

        public ICommand TargetCommand
        {
            get { return (ICommand)GetValue(TargetCommandProperty); }
            set { SetValue(TargetCommandProperty, value); }
        }

        public static object GetCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CommandParameterProperty, value);
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        #endregion

        #region property changed event handlers

        public static void OnCommandRedirectionsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement target = sender as FrameworkElement;
            // Reads the element's current value, which after the change equals e.NewValue.
            CommandBindingRedirectionCollection redirections = sender.GetValue(RedirectionsProperty) as CommandBindingRedirectionCollection;

            // Elements that are not FrameworkElements and null or other-typed values get no
            // handlers at all.
            if (target == null || redirections == null)
                return;

            // Bindings are registered only on Loaded, because Window.GetWindow needs the element
            // in a window tree. Each Loaded replaces the bindings of the previous one; Unloaded
            // removes them.
            List<KeyValuePair<CommandBindingCollection, CommandBinding>> added = new List<KeyValuePair<CommandBindingCollection, CommandBinding>>();
            target.Unloaded += (s0, e0) => RemoveBindings(added);
            target.Loaded += (s0, e0) =>
            {
                RemoveBindings(added);
                // The captured collection is enumerated at each Loaded, so items added to it later
                // are picked up on the next Loaded.
                foreach (CommandBindingRedirection redir in redirections)
                {
                    ExecutedRoutedEventHandler executed = null;
                    CanExecuteRoutedEventHandler canExecute = null;

                    // Read at Loaded time; items without a target command are skipped, and a
                    // target set later takes effect only on the next Loaded.
                    ICommand targetCommand = redir.TargetCommand;
                    if (targetCommand != null)
                    {
                        // CommandParameter is read from the item on every call, so changes to it
                        // apply to later executions.
                        executed = (s1, e1) => targetCommand.Execute(redir.CommandParameter);
                        // Reports the target's answer back to the routing system through
                        // e1.CanExecute.
                        canExecute = (s1, e1) => e1.CanExecute = targetCommand.CanExecute(redir.CommandParameter);

                        CommandBinding binding = new CommandBinding(redir.Command, executed, canExecute);

                        Window window = Window.GetWindow(target);
                        // Example: an element hosted in a Window gets the binding on that Window,
                        // so the command is handled window-wide; an element with no Window gets it
                        // on itself.
                        CommandBindingCollection bindings = window != null ? window.CommandBindings : target.CommandBindings;
                        bindings.Add(binding);
                        // Records the collection together with the binding so removal takes it
                        // from the same collection it was added to.
                        added.Add(new KeyValuePair<CommandBindingCollection, CommandBinding>(bindings, binding));
                    }
                }
            };
        }

        /// <summary>
        /// Empties the list after removing, so a second call before the next Loaded does nothing.
        /// </summary>
        private static void RemoveBindings(List<KeyValuePair<CommandBindingCollection, CommandBinding>> added)
        {
            foreach (KeyValuePair<CommandBindingCollection, CommandBinding> pair in added)
            {
                pair.Key.Remove(pair.Value);
            }

            added.Clear();
        }

        #endregion
    }
}
