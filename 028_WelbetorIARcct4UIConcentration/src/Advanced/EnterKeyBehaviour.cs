/*
 * Lets XAML attach a command to a control so that pressing Enter first pushes the bound Text value
 * to its source and then runs that command. The EnterKeyCommand attached property holds the
 * command, and its change callback hooks or unhooks one shared KeyDown handler. The
 * CommandParameter attached property is read only by that handler when Enter is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    public static class EnterKeyBehaviour
    {
        /// <summary>
        /// The default is null, so nothing is hooked until a command is assigned; each assignment
        /// goes through OnEnterKeyCommandChanged.
        /// </summary>
        public static readonly DependencyProperty EnterKeyCommandProperty = DependencyProperty.RegisterAttached("EnterKeyCommand", typeof(ICommand), typeof(EnterKeyBehaviour), new PropertyMetadata(null, OnEnterKeyCommandChanged));

        /// <summary>
        /// Has no change callback, so setting only this property never hooks the key handler.
        /// </summary>
        public static DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(EnterKeyBehaviour), new UIPropertyMetadata(null));

        /// <summary>
        /// These getter and setter pairs follow the attached-property naming pattern that XAML
        /// uses; a null target gives null or is ignored.
        /// </summary>
        public static ICommand GetEnterKeyCommand(DependencyObject target)
        {
            if (target == null)
            {
                return null;
            }
            return (ICommand)target.GetValue(EnterKeyCommandProperty);
        }

        public static void SetEnterKeyCommand(DependencyObject target, ICommand value)
        {
            if (target == null)
            {
                return;
            }
            target.SetValue(EnterKeyCommandProperty, value);
        }

        public static void SetCommandParameter(DependencyObject target, object value)
        {
            if (target == null)
            {
                return;
            }
            target.SetValue(CommandParameterProperty, value);
        }

        public static object GetCommandParameter(DependencyObject target)
        {
            if (target == null)
            {
                return null;
            }
            return target.GetValue(CommandParameterProperty);
        }

        /// <summary>
        /// Every change detaches the shared KeyDown handler and attaches it again while a command
        /// is set; the handler runs the command currently attached to the control.
        /// </summary>
        private static void OnEnterKeyCommandChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            ICommand command = (ICommand)e.NewValue;
            FrameworkElement frameworkElement = (FrameworkElement)target;
            (target as Control).KeyDown -= EnterKeyDownHandler;
            // Detaching before attaching means a control never gets the handler twice when its
            // command is replaced.
            if (command != null)
            {
                (target as Control).KeyDown += EnterKeyDownHandler;
            }
        }

        /// <summary>
        /// All controls share one static delegate instance, which is what lets the -= in the change
        /// callback find and remove it.
        /// </summary>
        private static readonly KeyEventHandler EnterKeyDownHandler = delegate(object s, KeyEventArgs args)
            {
                if (args.Key == Key.Return)
                {
                    Control control = s as Control;
                    System.Windows.Data.BindingExpression bindingExpression = control.GetBindingExpression(TextBox.TextProperty);
                    object commandParameterValue = null;
                    // The parameter is read only when Text is bound; otherwise the command runs
                    // with null. UpdateSource pushes the typed text to the source first, so the
                    // command sees it even though a TextBox normally updates its source only when
                    // it loses focus.
                    if (bindingExpression != null)
                    {
                        bindingExpression.UpdateSource();
                        commandParameterValue = control.GetValue(CommandParameterProperty);
                    }
                    // The command is read from the sender when the key is pressed, so whatever
                    // command that control holds at that moment is the one that runs.
                    ICommand command = GetEnterKeyCommand(control);
                    if (command != null)
                    {
                        command.Execute(commandParameterValue);
                    }
                }
                
            };
    }
}
