/*
 * Tree item for a hotkey: a click hands the item's MainWindow to its HotkeyItemViewModel and asks
 * it to Load.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Interaction logic for HotkeyItemView.xaml
    /// </summary>
    public partial class HotkeyItemView : TreeViewItem
    {
        public IWpfEddlCommunicateFunction MainWindow { set; get; }

        public HotkeyItemView():base()
        {
            InitializeComponent();
        }

        private void hotkeyItem_Click(object sender, MouseButtonEventArgs e)
        {
            HotkeyItemViewModel viewModel = this.DataContext as HotkeyItemViewModel;

            if (viewModel != null)
            {
                // The window is passed on every click, so the view model uses the value currently
                // set on this item.
                viewModel.MainWindow = MainWindow;
                viewModel.Load();
            }
        }
    }
}
