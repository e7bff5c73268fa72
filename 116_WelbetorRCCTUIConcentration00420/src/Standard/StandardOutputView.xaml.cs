namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    /// <summary>
    /// Interaction logic for StandardOutputView.xaml
    /// </summary>
    public partial class StandardOutputView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StandardOutputView()
        {
            // Creates sldParameter and txtMid from the XAML markup of this view.
            this.InitializeComponent();
        }
    }
}
