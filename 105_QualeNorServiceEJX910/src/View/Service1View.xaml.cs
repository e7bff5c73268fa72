/*
 * Code-behind for Service1View: a UserControl whose constructor only loads its XAML content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace QualeNor.Service.EJX910.View
{
    /// <summary>
    /// Interaction logic for Service1View.xaml
    /// </summary>
    public partial class Service1View : UserControl
    {
        #region Service1View Constructor

        public Service1View()
        {
            this.InitializeComponent();
        }

        #endregion Service1View Constructor
    }
}
