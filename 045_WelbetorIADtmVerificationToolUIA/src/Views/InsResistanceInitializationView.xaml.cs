namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// InsResistanceInitializationView
    /// </summary>
    public partial class InsResistanceInitializationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsResistanceInitializationView" /> class.
        /// </summary>
        public InsResistanceInitializationView()
        {
            // Must stay first in the constructor; controls declared in XAML are null until it
            // runs.
            this.InitializeComponent();
        }
    }
}
