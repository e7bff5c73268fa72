using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System;

namespace Welbetor.IA.Rcct.Common.Utilities
{
    /// <summary>
    /// Attached behaviours for windows: close on Escape, and a child window that acts as a modal
    /// dialog for a panel.
    /// </summary>
    public static class WindowServices
    {
        /// <summary>
        /// On Close Changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private static void OnCloseOnEscChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Window win = sender as Window;
            if (win == null)
            {
                return;
            }

            // The handler is attached only on a false-to-true change and removed only on
            // true-to-false, so it is never added twice.
            if (e.OldValue == null || (e.OldValue != null && (bool)e.OldValue == false))
            {
                if ((bool)e.NewValue)
                {
                    win.KeyDown += new KeyEventHandler(win_KeyDown);
                }
            }
            else if (e.OldValue != null && (bool)e.OldValue && (bool)e.NewValue == false)
            {
                // A new delegate to the same static method compares equal, so this removes the
                // handler that was added earlier.
                win.KeyDown -= new KeyEventHandler(win_KeyDown);
            }
        }

        /// <summary>
        /// Window Key down
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private static void win_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Window win = sender as Window;
                win.Close();
            }
        }

        /// <summary>
        /// Get Close on ESC
        /// </summary>
        /// <param name="obj">DependencyObject</param>
        /// <returns>Returns True or false </returns>
        public static bool GetCloseOnEsc(DependencyObject obj)
        {
            return (bool)obj.GetValue(CloseOnEscProperty);
        }

        /// <summary>
        /// Set Close on ESC 
        /// </summary>
        /// <param name="obj">DependencyObject</param>
        /// <param name="value">Window</param>
        public static void SetCloseOnEsc(DependencyObject obj, bool value)
        {
            obj.SetValue(CloseOnEscProperty, value);
        }

        /// <summary>
        /// The default is false, so a window ignores Escape until CloseOnEsc is set to true.
        /// </summary>
        public static DependencyProperty CloseOnEscProperty =
                DependencyProperty.RegisterAttached("CloseOnEsc", typeof(bool), typeof(WindowServices), new PropertyMetadata(false, new PropertyChangedCallback(OnCloseOnEscChanged)));

        /// <summary>
        /// Attaches event handlers that control the display of the specified window (which would function as a WindowModal 
        /// dialog in relation to the parent panel).
        /// </summary>
        /// <param name="window">The window.</param>
        /// <param name="parentPanel">The parent panel.</param>
        /// <param name="parentWindow">The parent window.</param>
        public static void AttachWindowModalToPanelHandlers(Window window, Panel parentPanel, Window parentWindow)
        {
            //Indicates whether the window is focused if the parent is not focused at the given time.
            bool? isFocused = true;

            //When the parent panel is removed from its parent window, then the associated window should get hidden as well.
            RoutedEventHandler unloadedHandler = delegate
            {
                window.Hide();
                window.Topmost = false;
                // The flag is cleared here so that a later activation does not bring back a window
                // whose panel is no longer shown.
                isFocused = false;
            };

            //If the application is deactivated, then the associated window should get hidden as well.
            EventHandler applicationDeactivatedHandler = delegate
            {
                // Deactivation hides the window but leaves the flag true, so the next activation
                // restores it.
                if (isFocused.Value)
                {
                    window.Hide();
                    window.Topmost = false;
                    isFocused = true;
                }
            };

            parentPanel.Unloaded += unloadedHandler;
            Application.Current.Deactivated += applicationDeactivatedHandler;

            //If the parent panel gets reintroduced/loaded into the window, then the associated window should become visible as well.
            RoutedEventHandler loadedHandler = delegate
            {
                window.Show();
                window.Topmost = true;
                isFocused = true;
            };

            //If the application gets activated, then the associated window should get reappeared, if it really belongs to the active window.
            EventHandler applicationActivatedHandler = delegate
            {
                // The parent is checked so that the window is not shown over a minimised parent
                // when the application becomes active.
                if (parentWindow.WindowState != WindowState.Minimized && isFocused.Value)
                {
                    window.Show();
                    window.Topmost = true;
                    isFocused = true;
                }
            };

            parentPanel.Loaded += loadedHandler;
            Application.Current.Activated += applicationActivatedHandler;

            //Event handler for property change of window state property
            DependencyPropertyDescriptor winStatePdc = DependencyPropertyDescriptor.FromProperty(Window.WindowStateProperty, typeof(Window));
            EventHandler windowStateChanged = delegate
            {
                // Minimise and restore are followed only while the window is meant to be visible.
                // After an unload the flag is false and this handler does nothing.
                if (isFocused.Value)
                {
                    if (parentWindow.WindowState == WindowState.Minimized)
                    {
                        //If the window is minimized, do not display the associated window.
                        window.Hide();
                        window.Topmost = false;
                    }
                    else
                    {
                        //If the window is changed from minimized to maximized or normal, then associated window should be visible.
                        window.Show();
                        window.Topmost = true;
                    }
                }
            };
            // AddValueChanged keeps a reference to the handler. The removal in Closed is what
            // releases it, together with the closures over window and panel.
            winStatePdc.AddValueChanged(parentWindow, windowStateChanged);

            //These event handlers should get unloaded if the window with which the event handlers are associated, gets closed.
            window.Closed += delegate
            {
                winStatePdc.RemoveValueChanged(parentWindow, windowStateChanged);
                parentPanel.Loaded -= loadedHandler;
                parentPanel.Unloaded -= unloadedHandler;
                Application.Current.Activated -= applicationActivatedHandler;
                Application.Current.Deactivated -= applicationDeactivatedHandler;

                // The parent panel is re-enabled in case the caller disabled it while the dialog
                // was open.
                if (parentPanel != null && !parentPanel.IsEnabled)
                {
                    parentPanel.IsEnabled = true;
                }
            };
        }
    }
}
