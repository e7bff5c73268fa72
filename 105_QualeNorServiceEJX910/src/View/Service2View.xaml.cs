/*
 * Code-behind for Service2View: a UserControl whose constructor only loads its XAML content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace QualeNor.Service.EJX910.View
{
    /// <summary>
    /// Interaction logic for Service2View.xaml
    /// </summary>
    public partial class Service2View : UserControl
    {
        #region Service2View Constructor

        public Service2View()
        {
            this.InitializeComponent();
        }

        #endregion Service2View Constructor
    }
}
