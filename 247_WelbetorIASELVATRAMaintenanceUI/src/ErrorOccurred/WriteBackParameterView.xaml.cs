using System.Windows;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred
{
    /// <summary>
    /// Lists the parameters changed before the device error, with their original values, before writing them back (WriteBackParameterViewModel).
    /// </summary>
    public partial class WriteBackParameterView : Window
    {
        public WriteBackParameterView()
        {
            InitializeComponent();
        }
    }
}
