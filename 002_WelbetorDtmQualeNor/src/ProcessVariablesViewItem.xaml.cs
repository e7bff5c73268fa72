using System.Windows.Controls;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// One process variable row of the device status screen (label, value, unit); its
    /// DataContext is an EddlVariableViewModelBase.
    /// </summary>
    public partial class ProcessVariablesViewItem : UserControl
    {
        public ProcessVariablesViewItem()
        {
            InitializeComponent();
        }
    }
}
