/*
 * Code-behind for a user control that only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace QualeNor.OctaveBand.WN100.Views
{
    /// <summary>
    /// OctaveBandTableView.xaml の相互作用ロジック
    /// </summary>
    public partial class OctaveBandTableView : UserControl
    {
        public OctaveBandTableView()
        {
            InitializeComponent();
        }
    }
}
