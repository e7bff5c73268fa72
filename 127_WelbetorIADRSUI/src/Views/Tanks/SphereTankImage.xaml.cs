/*
 * Code-behind for the sphere tank image; the constructor just loads its XAML via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views.Tanks
{
    /// <summary>
    /// SphereTankImage.xaml 的交互逻辑
    /// </summary>
    public partial class SphereTankImage : UserControl
    {
        public SphereTankImage()
        {
            InitializeComponent();
        }
    }
}
