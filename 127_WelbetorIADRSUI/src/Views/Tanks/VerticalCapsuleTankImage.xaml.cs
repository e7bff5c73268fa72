/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views.Tanks
{
    /// <summary>
    /// Interaction logic for VerticalCapsuleTankImage.xaml
    /// </summary>
    public partial class VerticalCapsuleTankImage : UserControl
    {
        public VerticalCapsuleTankImage()
        {
            InitializeComponent();
        }
    }
}
