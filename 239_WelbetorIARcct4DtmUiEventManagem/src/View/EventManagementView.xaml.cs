/*
 * Code-behind for a WPF user control; its constructor builds the layout declared in the matching
 * XAML through InitializeComponent and then reads one caption string from the shared resource
 * library.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.View
{
    /// <summary>
    /// Interaction logic for EventManagementView.xaml
    /// </summary>
    public partial class EventManagementView : UserControl
    {
        public EventManagementView()
        {
            InitializeComponent();

            string name = Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_CAPTION_ROTAMASS;
        }
    }
}
