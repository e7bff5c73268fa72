/*
 * Lets the user pick an import source in one of two ways: a CSV file through a Windows Forms
 * open-file dialog, or a migration file chosen in MigrationDataSelectionWindow for the device type
 * ID given to the constructor. Either way the chosen path is stored in FileName, IsCsvFile tells
 * the caller which kind it is, and setting DialogResult closes this window; a cancelled inner
 * dialog closes this one with false.
 */
using System.Windows;
using System.Windows.Controls;
using DeviceDtm.Gui.OptionDialog;
using System.Windows.Forms;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace DeviceDtm.Gui.OptionDialog
{
    /// <summary>
    /// ImportFileSelectionWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ImportFileSelectionWindow : Window
    {
        public string FileName { get; set; }
        public bool IsCsvFile { get; set; }

        /// <summary>
        /// Kept only to pass on to the migration selection window.
        /// </summary>
        string _deviceTypeId;

        public ImportFileSelectionWindow(string deviceTypeId)
        {
            InitializeComponent();
            FileName = "";
            IsCsvFile = false;

            _deviceTypeId = deviceTypeId;
            
        }

        private void WIndow_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void ok_Click(object sender, RoutedEventArgs e)
        {

        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {

        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // This is the Windows Forms dialog, so its result is compared with the Windows Forms
            // DialogResult, not the WPF one.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CSV File(*.csv)|*.csv|All Files(*.*)|*.*";

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.FileName = openFileDialog.FileName;
                IsCsvFile = true;
                this.DialogResult = true;
            }
            else
            {
                this.DialogResult = false;
            }
        }
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            MigrationDataSelectionWindow migrationDataSelectionWindow = new MigrationDataSelectionWindow(_deviceTypeId);

            var result = migrationDataSelectionWindow.ShowDialog();

            if (result == true)
            {
                this.IsCsvFile = false;
                // This can be an empty string, because the migration window also returns true when
                // OK is pressed with no row selected.
                FileName = migrationDataSelectionWindow.GetSelectedMigrationFile();
                this.DialogResult = true;
            }
            else
            {
                this.DialogResult = false;
            }
        }
    }
}
