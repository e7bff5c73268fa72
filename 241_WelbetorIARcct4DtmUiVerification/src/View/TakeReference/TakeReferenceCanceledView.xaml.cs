/*
 * Code-behind for the canceled view of the take-reference flow; its constructor only loads the
 * XAML, and no other logic is defined here.
 */
using System.Windows;
using System.Windows.Controls;

using Fdt.Dtm.CommonComponent.Contract.UserInterface;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.TakeReference
{
    /// <summary>
    /// TakeReferenceCanceledView.xaml 的交互逻辑
    /// </summary>
    public partial class TakeReferenceCanceledView : UserControl
    {
        public TakeReferenceCanceledView()
        {
            InitializeComponent();
        }
    }
}
