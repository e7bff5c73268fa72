using System.Windows;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred
{
    /// <summary>
    /// Tells the user that a device error occurred; OK saves the changed parameters for the write back (ErrorOccurredViewModel).
    /// </summary>
    public partial class ErrorOccurredWindow : Window
    {
        public ErrorOccurredWindow()
        {
            InitializeComponent();
        }
    }
}
