using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.Trend
{
    /// <summary>
    /// Chart UserControl for select measurement.
    /// </summary>
    public partial class TrendMenuContorl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TrendMenuContorl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A V button click event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void Button_Click_V(object sender, RoutedEventArgs e)
        {            
            // Only opens the popup. Clicking again while it is open leaves it open.
            MyPopupV.IsOpen = true;
        }

        /// <summary>
        /// A H button click event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void Button_Click_H(object sender, RoutedEventArgs e)
        {         
            // Only opens the popup. Clicking again while it is open leaves it open.
            MyPopupH.IsOpen = true;
        }    
    }    
}
