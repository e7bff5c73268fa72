using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Interaction logic for AdvancedInputView.xaml
    /// </summary>
    public partial class InputView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputView"/> class.
        /// </summary>
        public InputView()
        {
            // The view only loads its markup; tBtnAddNew has no handler in this class.
            InitializeComponent();
        }
        
    }
}
