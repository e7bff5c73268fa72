/*
 * Code-behind for a user control whose constructor only loads its XAML; CalloutContent is a plain
 * property with no change notification.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View
{
    /// <summary>
    /// RoundRectCallout2.xaml 的交互逻辑
    /// </summary>
    public partial class RoundRectCallout2 : UserControl
    {
        public object CalloutContent { get; set; }
        public RoundRectCallout2()
        {
            InitializeComponent();
        }
    }
}
