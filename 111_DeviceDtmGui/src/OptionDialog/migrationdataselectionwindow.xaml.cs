/*
 * Dialog that shows the migration files compatible with one device type. When the window loads,
 * the view model is filled for the stored device type ID and then bound as DataContext. Grid
 * selection changes and the OK choice are passed to the view model, and the caller reads the
 * chosen path afterwards through GetSelectedMigrationFile.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using DeviceDtm.Dtm.Messages;
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using System.Windows.Threading;

namespace DeviceDtm.Gui.OptionDialog
{
    /// <summary>
    /// MigrationDataSelectionWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MigrationDataSelectionWindow : Window
    {
        protected MigrationDataSelectionWindowViewModel viewModel = new MigrationDataSelectionWindowViewModel();

        string _deviceTypeId;

        public MigrationDataSelectionWindow(string deviceTypeId)
        {
            InitializeComponent();
            _deviceTypeId = deviceTypeId;
        }
        /// <summary>
        /// Each call appends to the same view model list, so calling it again would duplicate the
        /// rows.
        /// </summary>
        public void Create()
        {
            viewModel.Create(_deviceTypeId);

            this.DataContext = viewModel;
        }

        public string GetSelectedMigrationFile()
        {
            return viewModel.MigrationFilePath;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Create();
        }

        private void ok_Click(object sender, RoutedEventArgs e)
        {
            object selecteditem = dataGrid1.SelectedItem;

            if (selecteditem != null)
            {
                viewModel.SetSelection(selecteditem);

            }

            // OK closes with true even when no row is selected; the path then stays empty.
            this.DialogResult = true;
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void dataGrid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            viewModel.SelectionChanged(dataGrid1.SelectedItem);
        }

        private void dataGrid1_Loaded(object sender, RoutedEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            DependencyObject target = dataGrid;

            // Descends through the first child at each level until a Button is reached, then
            // clears that button's Command; GetChild throws if a level has no children before a
            // Button is found.
            while (!(target is Button))
            {
                target = VisualTreeHelper.GetChild(target, 0);
            }

            var button = target as Button;
            button.Command = null;

        }
    }
}
