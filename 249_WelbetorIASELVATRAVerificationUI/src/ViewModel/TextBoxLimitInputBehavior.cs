/*
 * Defines two WPF attached properties used from XAML. Setting LimitInputFloat on a TextBox hooks
 * its KeyDown and LostFocus events, which rewrite numeric text in fixed-point form with that many
 * decimals. Pressing Enter also pushes the Text binding to its source. Setting IsWindowLoad on a
 * Control hooks its Loaded event, which moves keyboard focus to the first focusable element inside
 * it when the property is true. The state each handler needs is read back from the attached
 * property on the sender.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class TextBoxLimitInputBehavior
    {
        /// <summary>
        /// The default is -1; the change callback that hooks the events runs only when a value
        /// different from the current one is set, for example 2.
        /// </summary>
        public static readonly DependencyProperty LimitInputFloatProperty =
            DependencyProperty.RegisterAttached(
                "LimitInputFloat", typeof(int), typeof(TextBoxLimitInputBehavior),
                new PropertyMetadata(-1, OnLimitInputFloat));

        public static int GetLimitInputFloat(TextBox obj)
        {
            return (int)obj.GetValue(LimitInputFloatProperty);
        }

        public static void SetLimitInputFloat(TextBox obj, int value)
        {
            obj.SetValue(LimitInputFloatProperty, value);
        }

        /// <summary>
        /// Senders that are not TextBoxes are ignored.
        /// </summary>
        private static void OnLimitInputFloat(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            if (textbox != null)
            {
                textbox.LostFocus += new RoutedEventHandler(textbox_LostFocus);
                textbox.KeyDown += new KeyEventHandler(textbox_KeyDown);
            }
        }

        static void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key is handled, and the event is not marked handled, so other
            // handlers still see it.
            if (e.Key == Key.Return)
            {
                //update text box binding
                var textBox = sender as TextBox;
                var digitLimit = GetLimitInputFloat(textBox);
                double value = 0;
                if (!string.IsNullOrEmpty(textBox.Text)) // check if text is empty
                {
                    // TryParse uses the current culture, so the decimal separator depends on the
                    // user's settings.
                    if (Double.TryParse(textBox.Text, out value)) // check if number
                    {
                        //format number
                        int position = textBox.CaretIndex;
                        // With a limit of 2, the text "3.14159" becomes "3.14" and "5" becomes
                        // "5.00"; the text is set before UpdateSource, so the source receives the
                        // formatted value.
                        textBox.Text = value.ToString(string.Format("F{0}", digitLimit));
                        var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
                        if (bindingExpression != null)
                        {
                            bindingExpression.UpdateSource();
                        }
                        // Moves the caret right by the number of decimals plus one for the
                        // separator; with the caret at 1 in "5" and a limit of 2, it lands at 4,
                        // the end of "5.00".
                        textBox.CaretIndex = position + digitLimit + 1;
                    }
                    else
                    {
                        //user input text
                        int position = textBox.CaretIndex;
                        // Non-numeric text is still pushed to the source unchanged, so any
                        // validation on the binding sees it.
                        var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
                        if (bindingExpression != null)
                        {
                            bindingExpression.UpdateSource();
                        }
                        textBox.CaretIndex = position + digitLimit + 1;
                    }
                }
                else
                {
                    //user wants to remove value
                    var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
                    if (bindingExpression != null)
                    {
                        bindingExpression.UpdateSource();
                    }
                }
            }
        }

        private static void textbox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Unlike the Enter handler, this only formats the text and does not call UpdateSource
            // itself.
            var digitLimit = GetLimitInputFloat(textBox);
            double value = 0;

            if (Double.TryParse(textBox.Text, out value))
            {
                textBox.Text = value.ToString(string.Format("F{0}", digitLimit));
            }
            else
            {
                textBox.Text = textBox.Text;
            }
        }

        /// <summary>
        /// Both the IsWindow and IsWindowLoad accessor pairs read and write this same property;
        /// XAML resolves the attached name through the IsWindowLoad pair.
        /// </summary>
        public static readonly DependencyProperty IsWindowLoadProperty =
            DependencyProperty.RegisterAttached(
                "IsWindowLoad", typeof(bool), typeof(TextBoxLimitInputBehavior),
                new PropertyMetadata(false, OnWindowLoad));

        public static bool GetIsWindow(Control obj)
        {
            return (bool)obj.GetValue(IsWindowLoadProperty);
        }

        public static void SetIsWindow(Control obj, bool value)
        {
            obj.SetValue(IsWindowLoadProperty, value);
        }

        public static bool GetIsWindowLoad(Control obj)
        {
            return (bool)obj.GetValue(IsWindowLoadProperty);
        }

        public static void SetIsWindowLoad(Control obj, bool value)
        {
            obj.SetValue(IsWindowLoadProperty, value);
        }

        /// <summary>
        /// Hooks Loaded only when the value changes from its false default.
        /// </summary>
        private static void OnWindowLoad(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var window = sender as Control;
            if (window != null)
            {
                window.Loaded += new RoutedEventHandler(window_Loaded);
            }
        }

        public static void window_Loaded(object sender, RoutedEventArgs e)
        {
            var window = sender as Control;
            if (window != null)
            {
                if (GetIsWindow(window))
                {
                    // Loaded runs on the UI thread, so this sleep blocks it for 100 ms, and the
                    // Dispatcher.Invoke that follows runs the focus move immediately on the same
                    // thread.
                    Thread.Sleep(100);
                    window.Dispatcher.Invoke((Action)(() =>
                    {
                        //Focus first control
                        window.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    }), new object[] { });
                }
            }
        }
    }
}
