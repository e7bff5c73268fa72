/*
 * Code-behind for the flow configuration mode user control; the constructor only loads its XAML
 * content and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Welbetor.IA.Fcw.Datatypes;

namespace Welbetor.IA.Fcw.UI.ViewClassic
{
    public partial class FlowConfigurationModeView : UserControl
    {

        
        public FlowConfigurationModeView()
        {
            this.InitializeComponent();
        }

      

        
    }

}
