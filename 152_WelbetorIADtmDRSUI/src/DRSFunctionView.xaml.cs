namespace Welbetor.IA.Dtm.DRS.UI
{
    using System.Windows.Controls;

    /// <summary>
    /// Advance model view
    /// </summary>
    public partial class DRSFunctionView : UserControl
    {
        /// <summary>
        /// Default contructor
        /// </summary>
        public DRSFunctionView()
        {
            // Loads the XAML content; the data context is assigned afterwards by the creator of
            // the view.
            this.InitializeComponent();
        }
    }
}
