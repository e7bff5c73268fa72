/*
 * Code-behind that loads the control's XAML and adds CalloutContent as a plain auto-property, not
 * a dependency property, so it raises no change notification.
 */
using System.Windows.Controls;


namespace Welbetor.IA.DRS.UI.UserControls
{
    /// <summary>
    /// Interaction logic for RoundRectCallout.xaml
    /// </summary>
    public partial class RoundRectCallout : UserControl
    {
        public RoundRectCallout()
        {
            InitializeComponent();
        }

        public object CalloutContent
        {
            get;
            set;
        }
    }


}
