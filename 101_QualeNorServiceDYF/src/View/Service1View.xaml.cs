/*
 * Code-behind that only loads the view's XAML markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using QualeNor.Service.ViewModel;
using QualeNor.Service.DYF.Resource;

namespace QualeNor.Service.DYF.View
{
    /// <summary>
    /// Interaction logic for Service1View.xaml
    /// </summary>
    public partial class Service1View : UserControl
    {
        
        public Service1View()
        {
            InitializeComponent();
        }
        
    }
}
