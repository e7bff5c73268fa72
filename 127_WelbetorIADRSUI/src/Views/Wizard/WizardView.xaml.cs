namespace Welbetor.IA.DRS.UI.Views.Wizard
{
    using System.Windows.Controls;
    using Welbetor.IA.DRS.UI.ViewModel.Pages;
    using Welbetor.IA.DRS.UI.ViewModel.Wizard;

    /// <summary>
    /// Interaction logic for WizardView.xaml
    /// </summary>
    public partial class WizardView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardView"/> class.
        /// </summary>
        public WizardView()
        {
            // Builds the layout declared in the XAML; this view has no code-behind logic.
            this.InitializeComponent();
        }
    }
}
