/*
 * Provides two attached properties for WPF controls. LimitInputFloat on a TextBox sets a number of
 * decimal places and hooks KeyDown and LostFocus, so that parseable text is rewritten in
 * fixed-point form; Enter also pushes the text to its binding source. IsWindowLoad on a control
 * hooks Loaded and, once the control has loaded, moves keyboard focus to its first focusable
 * element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;


namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class TextBoxLimitInputBehavior
    {
        /// <summary>
        /// Defaults to 0. WPF runs the change callback only when the value actually changes, so
        /// setting it to 0 attaches no handlers, and each later change subscribes the handlers
        /// again.
        /// </summary>
        public static readonly DependencyProperty LimitInputFloatProperty
            = DependencyProperty.RegisterAttached("LimitInputFloat", typeof(int), typeof(TextBoxLimitInputBehavior), new PropertyMetadata(0, OnLimitInputFloat));


        public static int GetLimitInputFloat(TextBox obj)
        {
            return (int)obj.GetValue(LimitInputFloatProperty);
        }

        public static void SetLimitInputFloat(TextBox obj, int value)
        {
            obj.SetValue(LimitInputFloatProperty, value);
        }
        /// <summary>
        /// Registered as IsWindowLoad; markup uses the IsWindowLoad accessors, code may also use
        /// the IsWindow ones.
        /// </summary>
        public static readonly DependencyProperty IsWindowLoadProperty
            = DependencyProperty.RegisterAttached("IsWindowLoad", typeof(bool), typeof(TextBoxLimitInputBehavior), new PropertyMetadata(false, OnWindowLoad));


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
        private static void OnLimitInputFloat(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.LostFocus += new RoutedEventHandler(textbox_LostFocus);
                textBox.KeyDown += new KeyEventHandler(textbox_KeyDown);
            }
        }

        /// <summary>
        /// Only Enter is handled. Parsed text is rewritten with the given decimals and then pushed
        /// to the source: "5" with the caret at 1 and 2 places becomes "5.00", and the caret moves
        /// to 1 + 2 + 1 = 4. Unparseable text is pushed as typed with the same caret shift, and
        /// empty text is only pushed.
        /// </summary>
        static void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox textbox = sender as TextBox;
                int decimalPlace = TextBoxLimitInputBehavior.GetLimitInputFloat(textbox);

                double result = 0;
                if (!string.IsNullOrEmpty(textbox.Text))
                {
                    // Parsing and formatting both use the current culture.
                    if (double.TryParse(textbox.Text, out result))
                    {
                        int caretIndex = textbox.CaretIndex;
                        textbox.Text = result.ToString(String.Format("F{0}", decimalPlace));

                        BindingExpression binding = textbox.GetBindingExpression(TextBox.TextProperty);
                        if (binding != null) binding.UpdateSource();
                        textbox.CaretIndex = caretIndex + decimalPlace + 1;
                    }
                    else
                    {
                        int caretIndex = textbox.CaretIndex;
                        BindingExpression binding = textbox.GetBindingExpression(TextBox.TextProperty);
                        if (binding != null) binding.UpdateSource();
                        textbox.CaretIndex = caretIndex + decimalPlace + 1;
                    }
                }
                else
                {
                    BindingExpression binding = textbox.GetBindingExpression(TextBox.TextProperty);
                    if (binding != null) binding.UpdateSource();
                }
            }

        }

        /// <summary>
        /// Reformats when the box loses focus. Unlike Enter, it leaves unparseable or empty text
        /// untouched and does not update the binding itself.
        /// </summary>
        static void textbox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            int decimalPlace = TextBoxLimitInputBehavior.GetLimitInputFloat(textbox);

            double result = 0;
            if (double.TryParse(textbox.Text, out result))
            {
                textbox.Text = result.ToString(String.Format("F{0}", decimalPlace));
            }
        }

        /// <summary>
        /// Also runs when the value goes back to false, but window_Loaded checks the flag again, so
        /// no focus moves then.
        /// </summary>
        private static void OnWindowLoad(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Control window = sender as Control;
            if (window != null)
            {
                window.Loaded += new RoutedEventHandler(window_Loaded);
            }

        }

        /// <summary>
        /// Loaded is raised on the control's dispatcher thread, so the 100 ms sleep pauses that
        /// thread before the focus move is invoked on it.
        /// </summary>
        public static void window_Loaded(object sender, RoutedEventArgs e)
        {
            Control window = sender as Control;
            if (window != null)
            {
                bool isWindow = TextBoxLimitInputBehavior.GetIsWindow(window);
                if (isWindow)
                {
                    System.Threading.Thread.Sleep(100);
                    window.Dispatcher.Invoke(
                        (Action)(() =>
                        {
                            window.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                        }), new object[0]);
                }
            }
        }
    }
}
