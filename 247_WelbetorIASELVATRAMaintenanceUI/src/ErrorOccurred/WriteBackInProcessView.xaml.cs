using System.Windows;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred
{
    /// <summary>
    /// Shown while the original values are written back to the device; its view model starts the write back when the window is loaded and closes it with the result (WriteBackInProcessViewModel).
    /// </summary>
    public partial class WriteBackInProcessView : Window
    {
        public WriteBackInProcessView()
        {
            InitializeComponent();
        }
    }
}
