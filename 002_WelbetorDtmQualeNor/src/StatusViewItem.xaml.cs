using System.Windows.Controls;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// One status bit of the device status screen; its DataContext is a StatusViewModelItem.
    /// </summary>
    public partial class StatusViewItem : UserControl
    {
        public StatusViewItem()
        {
            InitializeComponent();
        }
    }
}
