/*
 * Attached properties for WPF controls. When LimitInputFloat is set on a TextBox, a number that
 * parses is reformatted to that many decimal places on Enter or on loss of focus, and Enter also
 * pushes the text to the binding. When IsWindowLoad is set, keyboard focus moves to the first
 * focusable element once the control has loaded. Both properties subscribe to control events only
 * from their change callbacks, so nothing happens while a property keeps its default.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Welbetor.IA.Device.AdvFunc.UI;

namespace Welbetor.IA.Device.AdvFunc.UI.Utilities
{
    public class TextBoxLimitInputBehavior
    {
        #region LimitInputFloat

        /// <summary>
        /// The default is -1, and the change callback runs only when a value different from the
        /// current one is set. The key and focus handlers are therefore attached only after some
        /// other value is set.
        /// </summary>
        public static readonly DependencyProperty LimitInputFloatProperty =

            DependencyProperty.RegisterAttached(

                "LimitInputFloat",

                typeof(int),

                typeof(TextBoxLimitInputBehavior),

                new PropertyMetadata(-1, OnLimitInputFloat));



        public static int GetLimitInputFloat(TextBox obj)
        {
            return (int)obj.GetValue(LimitInputFloatProperty);
        }


        public static void SetLimitInputFloat(TextBox obj, int value)
        {
            obj.SetValue(LimitInputFloatProperty, value);
        }

        private static void OnLimitInputFloat(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox != null)
            {
                textbox.LostFocus += textbox_LostFocus;
                textbox.KeyDown += textbox_KeyDown;
            }
        }

        private static void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                TextBox tb = sender as TextBox;
                int floatBit = TextBoxLimitInputBehavior.GetLimitInputFloat(tb);
                double dValue = 0;

                if (!string.IsNullOrEmpty(tb.Text))
                {
                    if (double.TryParse(tb.Text, out dValue))
                    {
                        int index = tb.CaretIndex;
                        // Example: Text "3" with caret 1 and LimitInputFloat 2 gives "3.00", and
                        // the caret then moves to 1 + 2 + 1 = 4, the end of the text.
                        tb.Text = dValue.ToString(string.Format("F{0}", floatBit));
                        BindingExpression be = tb.GetBindingExpression(TextBox.TextProperty);
                        if (be != null)
                        {
                            // Pushes the text to the bound source at once, so Enter commits the
                            // value without the box losing focus.
                            be.UpdateSource();
                        }
                        tb.CaretIndex = index + floatBit + 1;
                    }
                    else
                    {
                        // Text that does not parse is left as typed but is still committed, so the
                        // source sees exactly what was entered.
                        int index = tb.CaretIndex;
                        BindingExpression be = tb.GetBindingExpression(TextBox.TextProperty);
                        if (be != null)
                        {
                            be.UpdateSource();
                        }
                        tb.CaretIndex = index + floatBit + 1;
                    }
                }
                else
                {
                    // An empty box is committed too, with no reformatting.
                    BindingExpression be = tb.GetBindingExpression(TextBox.TextProperty);
                    if (be != null)
                    {
                        be.UpdateSource();
                    }
                }
            }
        }
        private static void textbox_LostFocus(object sender, RoutedEventArgs e)
        {

            TextBox tb = sender as TextBox;
            int floatBit = TextBoxLimitInputBehavior.GetLimitInputFloat(tb);

            double dValue = 0;
            // Only reformats; unlike the Enter path, no explicit binding update is made here.
            if (double.TryParse(tb.Text, out dValue))
            {
                tb.Text = dValue.ToString(string.Format("F{0}", floatBit));
                return;
            }
            else
            {
                tb.Text = tb.Text;
            }
        }
        #endregion LimitInputFloat
        // Using a DependencyProperty as the backing store for IsWindowLoad.  This enables animation, styling, binding, etc...





        #region IsWindowLoadProperty

        public static readonly DependencyProperty IsWindowLoadProperty =

            DependencyProperty.RegisterAttached(

                "IsWindowLoad",

                typeof(bool),

                typeof(TextBoxLimitInputBehavior),

                new PropertyMetadata(false, OnWindowLoad));



        /// <summary>
        /// GetIsWindow and GetIsWindowLoad read the same IsWindowLoad property, and both setters
        /// write it.
        /// </summary>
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

        #endregion IsWindowLoadProperty

        /// <summary>
        /// Runs when IsWindowLoad changes. The Loaded handler checks the current value again, so
        /// setting the property back to false before loading skips the focus move.
        /// </summary>
        private static void OnWindowLoad(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var window = sender as Control;
            if (window != null)
            {
                window.Loaded += window_Loaded;
            }
        }

        public static void window_Loaded(object sender, RoutedEventArgs e)
        {
            var window = sender as Control;
            if (window != null && GetIsWindow(window))
            {
                // Loaded fires on the UI thread, so the sleep blocks that thread for 100 ms, and
                // Invoke from that same thread runs the focus move straight away.
                System.Threading.Thread.Sleep(100);
                window.Dispatcher.Invoke(new Action(() =>
                {
                    // FocusNavigationDirection.First moves focus to the first focusable element
                    // inside the control, in tab order.
                    window.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                }));
            }
        }

    }
}
