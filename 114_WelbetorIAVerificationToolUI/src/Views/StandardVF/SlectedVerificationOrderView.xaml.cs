using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.VerificationTool.UI.Views.StandardVF
{
    /// <summary>
    /// Interaction logic for SlectedVerificationOrderView.xaml
    /// </summary>
    public partial class SlectedVerificationOrderView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SlectedVerificationOrderView()
        {
            // Loads the markup for this view; named elements stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
