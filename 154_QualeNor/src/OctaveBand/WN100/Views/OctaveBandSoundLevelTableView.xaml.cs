/*
 * Code-behind for a WPF user control; its constructor only loads the XAML layout through
 * InitializeComponent and adds no logic.
 */
using QualeNor.OctaveBand.WN100.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.OctaveBand.WN100.Views
{
    /// <summary>
    /// OctaveBandSoundLevelTableView.xaml の相互作用ロジック
    /// </summary>
    public partial class OctaveBandSoundLevelTableView : UserControl
    {
        public OctaveBandSoundLevelTableView()
        {
            InitializeComponent();
        }
    }
}
