/*
 * Lets a PasswordBox's Password, which is not a dependency property, take part in data binding
 * through an attached Password property. A change to the attached value is written into the box,
 * and the box's PasswordChanged event copies its text back into the attached value. Two boolean
 * attached flags stop the two directions from feeding each other: UpdatingSource attaches or
 * detaches the PasswordChanged handler, and UpdatingTarget tells the change callback whether to
 * write into the box.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.DRS.Service.UI.Password
{
    public static class PasswordBoxAttachedProperty
    {
            // Password
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached("Password", typeof(string), typeof(PasswordBoxAttachedProperty),
                                    new PropertyMetadata(string.Empty, OnUpdateTarget));

        // Updating source flag
        public static readonly DependencyProperty UpdatingSourceProperty =
            DependencyProperty.RegisterAttached("UpdatingSource", typeof(bool), typeof(PasswordBoxAttachedProperty),
                                new PropertyMetadata(false, OnUpdatingSourceChanged));

        // Updating target flag
        private static readonly DependencyProperty UpdatingTargetProperty =
            DependencyProperty.RegisterAttached("UpdatingTarget", typeof(bool), typeof(PasswordBoxAttachedProperty),
                                    new PropertyMetadata(true));
        // When the Bindable password has changed, update the Password Box.
        private static void OnUpdateTarget(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox target = d as PasswordBox;
            if (target != null)
            {
                // Setting the flag to false detaches the PasswordChanged handler, so writing
                // Password below does not echo back into the attached value.
                SetUpdatingSource(target, false);

                // This is false only while OnUpdateSource is copying the box's own text, when
                // writing it back would be redundant.
                if (GetUpdatingTarget(target))
                {
                    target.Password = e.NewValue != null ? e.NewValue.ToString() : "";
                }

                // Re-attaching the handler here is also how the box starts listening once the
                // bound value first changes, unless UpdatingSource was set to true directly.
                SetUpdatingSource(target, true);
            }
        }

        // When the source has changed. We have to register or unregister the password changed event.
        private static void OnUpdatingSourceChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox passwordBox = dp as PasswordBox;
            if (passwordBox == null)
            {
                return;
            }

            bool oldValue = (bool)e.OldValue, newValue = (bool)e.NewValue;
            // Only a real false-to-true or true-to-false transition touches the event, so the
            // handler is not added twice.
            if (oldValue == false && newValue == true)
            {
                passwordBox.PasswordChanged += OnUpdateSource;
            }
            else if (oldValue == true && newValue == false)
            {
                passwordBox.PasswordChanged -= OnUpdateSource;
            }
        }

        // When the password changed, update bindable password
        private static void OnUpdateSource(object sender, RoutedEventArgs e)
        {
            PasswordBox passwordBox = sender as PasswordBox;
            // Clearing the flag makes the OnUpdateTarget call that SetPassword triggers skip
            // writing Password into the box it was just read from.
            SetUpdatingTarget(passwordBox, false);
            SetPassword(passwordBox, passwordBox.Password);
            // Restoring the flag lets later changes to the bound value reach the box again.
            SetUpdatingTarget(passwordBox, true);
        }
        #region Getters / Setters for Attached Properties.
        public static string GetPassword(DependencyObject dp)
        {
            return (string)dp.GetValue(PasswordProperty);
        }

        public static void SetPassword(DependencyObject dp, string value)
        {
            dp.SetValue(PasswordProperty, value);
        }

        public static void SetUpdatingSource(DependencyObject dp, bool value)
        {
            dp.SetValue(UpdatingSourceProperty, value);
        }

        public static bool GetUpdatingSource(DependencyObject dp)
        {
            return (bool)dp.GetValue(UpdatingSourceProperty);
        }

        private static bool GetUpdatingTarget(DependencyObject dp)
        {
            return (bool)dp.GetValue(UpdatingTargetProperty);
        }

        private static void SetUpdatingTarget(DependencyObject dp, bool value)
        {
            dp.SetValue(UpdatingTargetProperty, value);
        }
        #endregion
    }
}
