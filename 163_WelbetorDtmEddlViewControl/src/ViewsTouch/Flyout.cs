using System;
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// A panel that slides in over the touch view (edit panel, search panel). It is shown only
    /// while IsOpen is true; every change of IsOpen raises IsOpenChanged.
    /// </summary>
    public class Flyout : ContentControl
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(Flyout),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenPropertyChanged));

        /// <summary>
        /// Raised after IsOpen has changed.
        /// </summary>
        public event EventHandler IsOpenChanged;

        public Flyout()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Gets or sets whether the flyout is open (visible).
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        private static void OnIsOpenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var flyout = (Flyout)d;
            flyout.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;

            var handler = flyout.IsOpenChanged;
            if (handler != null)
            {
                handler(flyout, EventArgs.Empty);
            }
        }
    }
}
