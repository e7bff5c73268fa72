/*
 * Attached property that forwards routed commands to other commands. Each entry in the collection
 * maps its Command to its TargetCommand, with its CommandParameter. Setting the collection on a
 * FrameworkElement hooks the element's Loaded and Unloaded events. On Loaded, one CommandBinding
 * is built per entry that has a TargetCommand and added to the element's window, or to the element
 * when there is no window. On Unloaded, those bindings are removed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Welbetor.IA.WPF.Toolkit.MVVM.Commands
{
    public class CommandBindingRedirection : DependencyObject
    {
        // Collection
        public static readonly DependencyProperty RedirectionsProperty =
        DependencyProperty.RegisterAttached("Redirections", typeof(CommandBindingRedirectionCollection), typeof(CommandBindingRedirection),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnCommandRedirectionsChanged)));

        public static object GetRedirections(DependencyObject obj)
        {
            return obj.GetValue(RedirectionsProperty);
        }

        public static void SetRedirections(DependencyObject obj, object value)
        {
            obj.SetValue(RedirectionsProperty, value);
        }

        public static void OnCommandRedirectionsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var target = sender as FrameworkElement;
            // Read back from the element rather than taken from e.NewValue. A cleared collection,
            // or a sender that is not a FrameworkElement, hooks nothing.
            var redirections = sender.GetValue(RedirectionsProperty) as CommandBindingRedirectionCollection;

            if (target == null || redirections == null)
                return;

            // Each Loaded event replaces the CommandBindings added by the previous one; Unloaded removes them.
            var added = new List<KeyValuePair<CommandBindingCollection, CommandBinding>>();
            // The added list is shared by both handlers. It records each binding together with the
            // collection it went into, so removal hits the right owner.
            target.Unloaded += (s0, e0) => RemoveBindings(added);
            target.Loaded += (s0, e0) =>
            {
                RemoveBindings(added);
                // The collection is the instance captured when the property was set. Its entries
                // are read again on every Loaded, so a changed TargetCommand takes effect at the
                // next load.
                foreach (var redir in redirections)
                {
                    var targetCommand = redir.TargetCommand;

                    // redir.Command is the routed command the binding answers. CommandParameter is
                    // read from the entry at each Execute and CanExecute call, so a bound
                    // parameter stays current.
                    if (targetCommand != null)
                    {
                        // Keep a reference to the target command because the redir instance will change.
                        var cb = new CommandBinding(redir.Command,
                            (s1, e1) => targetCommand.Execute(redir.CommandParameter),
                            (s1, e1) => e1.CanExecute = targetCommand.CanExecute(redir.CommandParameter));

                        // We must add it to the window, otherwise commands like New New Window (Ctrl+N) will not work.
                        var window = Window.GetWindow(target);
                        // Window.GetWindow returns null when the element is not inside a window.
                        // The binding then lives on the element itself.
                        if (window != null)
                        {
                            window.CommandBindings.Add(cb);
                            added.Add(new KeyValuePair<CommandBindingCollection, CommandBinding>(window.CommandBindings, cb));
                        }
                        else
                        {
                            target.CommandBindings.Add(cb);
                            added.Add(new KeyValuePair<CommandBindingCollection, CommandBinding>(target.CommandBindings, cb));
                        }
                    }
                }
            };
        }

        private static void RemoveBindings(List<KeyValuePair<CommandBindingCollection, CommandBinding>> added)
        {
            // Removes each recorded binding from its own collection, then empties the list so a
            // later Loaded or Unloaded does not remove it again.
            foreach (var pair in added)
                pair.Key.Remove(pair.Value);
            added.Clear();
        }

        // Command
        public static readonly DependencyProperty CommandProperty =
        DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(CommandBindingRedirection),
                new FrameworkPropertyMetadata(null));

        public static object GetCommand(DependencyObject obj)
        {
            return obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, object value)
        {
            obj.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Instance wrapper used when an entry is declared as a collection item. The static Get/Set
        /// pair serves the same property when it is attached to another element.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        // TargetCommand
        public static readonly DependencyProperty TargetCommandProperty =
        DependencyProperty.RegisterAttached("TargetCommand", typeof(ICommand), typeof(CommandBindingRedirection),
                new FrameworkPropertyMetadata(null));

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

        // CommandParameter
        public static readonly DependencyProperty CommandParameterProperty =
        DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(CommandBindingRedirection),
                new FrameworkPropertyMetadata(null));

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
    }
}
