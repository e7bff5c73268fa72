using System.Windows;

namespace Welbetor.IA.FlowNavigator.Help.Views
{
    /// <summary>
    /// Help and license window of the flow navigator wizards; its DataContext is a MainViewViewModel.
    /// </summary>
    public partial class MainView : Window
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
