/*
 * TextBox that selects all of its text when it gains keyboard focus or is double-clicked, and that
 * turns a first click into a focus request instead of placing the caret. The handlers are added
 * with handledEventsToo set, so they run even after another handler has marked the event handled.
 * A click on an unfocused box is swallowed and focuses the box, which raises GotKeyboardFocus and
 * so SelectAllText.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;

namespace Welbetor.RCCT.UI.Concentration_004204.Resources
{
    public class CustomTextbox : TextBox
    {
        public CustomTextbox()
        {
            this.AddHandler(PreviewMouseLeftButtonDownEvent,
                            new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
            this.AddHandler(GotKeyboardFocusEvent,
                            new RoutedEventHandler(SelectAllText), true);
            this.AddHandler(MouseDoubleClickEvent,
                            new RoutedEventHandler(SelectAllText), true);
        }

        /// <summary>
        /// Attached property registered on this class but settable on any element; only TextBox
        /// targets react to changes. The default is false.
        /// </summary>
        public static readonly DependencyProperty SelectAllTextOnFocusProperty =
                DependencyProperty.RegisterAttached("SelectAllTextOnFocus",
                typeof(bool), typeof(CustomTextbox), new UIPropertyMetadata(false, OnSelectAllTextOnFocusChanged));

        public static bool GetSelectAllTextOnFocus(DependencyObject d)
        {
            return (bool)d.GetValue(SelectAllTextOnFocusProperty);
        }

        public static void SetSelectAllTextOnFocus(DependencyObject d, object value)
        {
            d.SetValue(SelectAllTextOnFocusProperty, value);
        }

        private static void OnSelectAllTextOnFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;
            if (textBox == null) return;

            if ((bool)e.NewValue)
            {
                SelectAllText(textBox, new RoutedEventArgs());
            }
            else
            {
                // Setting the property to false clears keyboard focus from whatever element holds
                // it, not only from this box.
                Keyboard.ClearFocus();
            }
        }

        private static void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            // Find the TextBox
            DependencyObject parent = e.OriginalSource as UIElement;
            // OriginalSource is usually an element inside the template, so the loop climbs the
            // visual tree to the owning TextBox. A source that is not a UIElement gives no match.
            while (parent != null && !(parent is TextBox))
                parent = VisualTreeHelper.GetParent(parent);

            if (parent != null)
            {
                var textBox = (TextBox)parent;
                if (!textBox.IsKeyboardFocusWithin)
                {
                    // If the text box is not yet focussed, stop further processing
                    // of this click event and give it the focus.
                    e.Handled = true;
                    textBox.Focus();
                }
            }
        }

        private static void SelectAllText(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
                textBox.Dispatcher.Invoke((System.Action)(() =>
                    {
                        Keyboard.Focus(textBox);
                        textBox.SelectAll();
                    }), DispatcherPriority.Input);
        }
    }
}
