/*
 * Window that offers device revisions in a combo box, preselects the given default and closes with
 * a true result when OK is clicked.
 */
using System.Collections.Generic;
using System.Windows;

namespace DeviceDtm.Gui.OptionDialog
{
    /// <summary>
    /// Interaction logic for DeviceRevisionSelectionWindow.xaml
    /// </summary>
    public partial class DeviceRevisionSelectionWindow : Window
    {

        public DeviceRevisionSelectionWindow(string defaultDevRev, List<string> devRevList)
        {
            InitializeComponent();

            combobox1.ItemsSource = devRevList;
            // FindIndex gives -1 when the default is not in the list, which leaves nothing
            // selected.
            combobox1.SelectedIndex = devRevList.FindIndex(s => s == defaultDevRev);
        }

        private void ok_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
