/*
 * Code-behind for the analog input measured-value view. It only loads the XAML layout, so
 * everything shown is defined in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Datatypes;


namespace Welbetor.IA.VerificationTool.UI.Views.AnalogInput
{
    /// <summary>
    /// Interaction logic for InputMeasuredValueView.xaml
    /// </summary>
    public partial class InputMeasuredValueView : UserControl
    {
        public InputMeasuredValueView()
        {
            InitializeComponent();
        }
    }
}
