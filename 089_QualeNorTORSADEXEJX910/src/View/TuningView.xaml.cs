/*
 * Code-behind for a tuning dialog whose OK and Cancel buttons report the result through
 * CloseAction, passing true for OK and false for Cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.TORSADEX.EJX910.View
{
    /// <summary>
    /// TuningView.xaml
    /// </summary>
    public partial class TuningView : UserControl
    {
        public TuningView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets close action.
        /// </summary>
        /// <value>
        /// Close action.
        /// </value>
        public Action<bool> CloseAction { get; set; }

        private void Button_Click_OK(object sender, RoutedEventArgs e)
        {
            // With no CloseAction set, clicking OK does nothing.
            if (CloseAction != null)
            {
                CloseAction.Invoke(true);
            }
        }

        private void Button_Click_Cancel(object sender, RoutedEventArgs e)
        {
            // With no CloseAction set, clicking Cancel does nothing.
            if (CloseAction != null)
            {
                CloseAction.Invoke(false);
            }
        }
    }
}
