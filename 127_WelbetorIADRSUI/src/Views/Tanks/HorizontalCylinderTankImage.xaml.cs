/*
 * Code-behind whose constructor only loads the control's XAML layout; it adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views.Tanks
{
    public partial class HorizontalCylinderTankImage : UserControl
    {
        public HorizontalCylinderTankImage()
        {
            InitializeComponent();
        }
    }
}
