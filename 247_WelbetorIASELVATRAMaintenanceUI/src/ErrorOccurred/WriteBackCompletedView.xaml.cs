using System.Windows;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred
{
    /// <summary>
    /// Tells the user that the original values were written back (WriteBackCompletedViewModel).
    /// </summary>
    public partial class WriteBackCompletedView : Window
    {
        public WriteBackCompletedView()
        {
            InitializeComponent();
        }
    }
}
