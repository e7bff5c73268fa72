namespace Welbetor.IA.DRS.UI.Views.Pages
{
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// custom result view
    /// </summary>
    public partial class CustomResultView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomResultView"/> class.
        /// </summary>
        public CustomResultView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the KeyUp event of the numTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void numTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Return moves focus off the number box onto the grid, so the typed value is committed
            // by leaving the box.
            if (e.Key == Key.Return)
            {
                this.dataGrid.Focus();
            }
        }
    }
}
