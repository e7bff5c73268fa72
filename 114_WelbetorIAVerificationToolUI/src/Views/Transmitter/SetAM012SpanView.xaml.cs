/*
 * Code-behind for the AM012 span-setting transmitter view; the constructor only loads the XAML
 * layout, and the imported toolkit namespaces go unused here.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.Views.Transmitter
{
    /// <summary>
    /// Interaction logic for SetAM012SpanView.xaml
    /// </summary>
    public partial class SetAM012SpanView : UserControl
    {
        public SetAM012SpanView()
        {
            InitializeComponent();
        }
    }
}
