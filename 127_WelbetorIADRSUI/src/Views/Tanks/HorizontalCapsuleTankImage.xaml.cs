/*
 * Code-behind for a user control whose content is defined in XAML; the constructor only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views.Tanks
{
    /// <summary>
    /// HorizontalCapsuleTankImage.xaml 的交互逻辑
    /// </summary>
    public partial class HorizontalCapsuleTankImage : UserControl
    {
        public HorizontalCapsuleTankImage()
        {
            InitializeComponent();
        }
    }
}
