using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Welbetor.IA.Rcct4.UI.Concentration.Resources
{
    /// <summary>
    ///This control is inherited from TextBox with some mouse events was handled.
    /// </summary>
    public class CustomTextbox : TextBox
    {
         /// <summary>
         /// Creates a new instance of the <see cref="CustomTextbox"/> class.
         ///<remarks>The Constructor registers some event handlers for the textbox control.</remarks>
         /// </summary>
        public CustomTextbox()
        {
            // These handlers are registered with handledEventsToo set to true, so they still run
            // after the base TextBox has marked the mouse and focus events as handled.
            this.AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
            this.AddHandler(GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText), true);
            this.AddHandler(MouseDoubleClickEvent, new RoutedEventHandler(SelectAllText), true);
        }

        /// <summary>
        /// Defines the dependency property <see cref="SelectAllTextOnFocusProperty"/>.
        /// </summary>
        public static readonly DependencyProperty SelectAllTextOnFocusProperty =
            DependencyProperty.RegisterAttached("SelectAllTextOnFocus", typeof(bool), typeof(CustomTextbox),
            new UIPropertyMetadata(false, new PropertyChangedCallback(OnSelectAllTextOnFocusChanged)));

        /// <summary>
        /// gets the <see cref="SelectAllTextOnFocusProperty"/> dependency property.
        /// </summary>
        /// <param name="d">The dependency object.</param>        
        /// <returns>A value of the dependency property.</returns>
        public static bool GetSelectAllTextOnFocus(DependencyObject d)
        {
            if (d == null)
            {
                return false;
            }

            return (bool)d.GetValue(SelectAllTextOnFocusProperty);
        }

        /// <summary>
        /// Sets the <see cref="SelectAllTextOnFocusProperty"/> dependency property.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="value">The value of the property to be set.</param>
        public static void SetSelectAllTextOnFocus(DependencyObject d, object value)
        {
            if (d == null)
            {
                return;
            }

            d.SetValue(SelectAllTextOnFocusProperty, value);
        }

        /// <summary>
        /// Handles the Dependency Property changed event.
        /// </summary>
        /// <param name="d">The dependency object which raises the event.</param>
        /// <param name="e">Contains some parameters for this event.</param>
        private static void OnSelectAllTextOnFocusChanged(DependencyObject d,
                                                                   DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;

            if (textBox == null)
            {
                return;
            }

            // Setting the property to true selects the text. Setting it to false clears keyboard
            // focus from whatever element holds it, not only from this textbox.
            if ((bool)e.NewValue)
            {
                SelectAllText(textBox, new RoutedEventArgs());
                return;
            }

            Keyboard.ClearFocus();
        }

        /// <summary>
        /// Handles the <c>MouseLeftButtonDown</c> event and focuses the textbox if it does not have focus, and ignores the event if it does have focus.
        /// </summary>
        /// <param name="sender">The object which raises the event.</param>
        /// <param name="e">Contains some parameters for this event.</param>
        private static void SelectivelyIgnoreMouseButton(object sender,
                                                         MouseButtonEventArgs e)
        {
            // The click source can be an inner part of the template, so the walk climbs the visual
            // tree to the nearest TextBox.
            DependencyObject dependencyObject = e.OriginalSource as UIElement;

            while (dependencyObject != null)
            {
                if (dependencyObject is TextBox)
                {
                    break;
                }

                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }

            if (dependencyObject != null)
            {
                var textBox =(TextBox)dependencyObject;
                if (!textBox.IsKeyboardFocusWithin)
                {
                    // Swallowing the first click keeps it from placing the caret and wiping out
                    // the select-all that follows focus. Later clicks on a focused box behave
                    // normally.
                    e.Handled = true;
                    textBox.Focus();
                }
            }
        }

        /// <summary>
        /// Focuses the textbox and selects all of its text.
        /// </summary>
        /// <param name="sender">The object which raises the event.</param>
        /// <param name="e">Contains some parameters for this event.</param>
        private static void SelectAllText(object sender,
                                         RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                // Focus and selection are queued on the dispatcher at Input priority, so they run
                // together after pending input handling.
                textBox.Dispatcher.Invoke(new Action(() =>
                {
                    Keyboard.Focus(textBox);
                    textBox.SelectAll();
                }), DispatcherPriority.Input);
            }
        }
    }
}
