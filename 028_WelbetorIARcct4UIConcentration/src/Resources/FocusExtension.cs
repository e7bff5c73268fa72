using System.Windows;

namespace Welbetor.IA.Rcct4.UI.Concentration.Resources
{
    /// <summary>
    /// Extension, that helps to focus textbox, which on the screen appears, by default.
    /// For instance, textbox "Name" must be focused on the screen appearance.
    /// </summary>
    public class FocusExtension
    {
        /// <summary>
        /// Defines the dependency property <see cref="IsFocusedProperty"/>.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused",
            typeof(bool), typeof(FocusExtension), new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

        /// <summary>
        /// gets the <see cref="IsFocusedProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">The dependency object.</param>        
        /// <returns>A value of the dependency property.</returns>
        public static bool GetIsFocused(DependencyObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            return (bool)obj.GetValue(IsFocusedProperty);
        }

        /// <summary>
        /// Sets the <see cref="IsFocusedProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The value of the property to be set.</param>
        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            if (obj == null)
            {
                return;
            }

            obj.SetValue(IsFocusedProperty, value);
        }

        /// <summary>
        /// Handles a change of the <see cref="IsFocusedProperty"/> and focuses the element when it is set.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The dependency property changed args.</param>
        private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws if the property is attached to something that is not a UIElement.
            var uiElement = (UIElement)d;

            // Only a change to true focuses the element. Setting true again while it is already
            // true raises no change, so the value must go back to false before it can refocus. The
            // result of Focus is ignored, so an element that cannot take focus yet is silently
            // skipped.
            if ((bool)e.NewValue)
            {
                uiElement.Focus();
            }
        }
    }
}
