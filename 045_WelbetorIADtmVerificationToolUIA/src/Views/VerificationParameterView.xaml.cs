namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// VerificationParameterView
    /// </summary>
    public partial class VerificationParameterView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationParameterView" /> class.
        /// </summary>
        public VerificationParameterView()
        {
            // Loads the markup from the XAML file into this user control.
            this.InitializeComponent();
        }
    }
}
