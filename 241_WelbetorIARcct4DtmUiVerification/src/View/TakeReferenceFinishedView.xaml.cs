/*
 * Code-behind for the TakeReferenceWizardView control; the constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View
{
    /// <summary>
    /// TakeReferenceWizardView.xaml 的交互逻辑
    /// </summary>
    public partial class TakeReferenceWizardView : UserControl
    {
        public TakeReferenceWizardView()
        {
            InitializeComponent();
        }
    }
}
