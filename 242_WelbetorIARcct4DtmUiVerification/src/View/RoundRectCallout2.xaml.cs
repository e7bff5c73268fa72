/*
 * Second callout control whose CalloutContent is a plain property, with no change notification for
 * bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View
{
    public partial class RoundRectCallout2 : UserControl
    {
        public RoundRectCallout2()
        {
            InitializeComponent();
        }

        public object CalloutContent { get; set; }
    }
}
