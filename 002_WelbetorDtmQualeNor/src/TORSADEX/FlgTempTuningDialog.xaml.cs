/*
 * Code-behind for a WPF dialog that binds a new FlgTempTuningDialogViewModel as its data context
 * and closes with DialogResult true for OK and false for Cancel.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.QualeNor.TORSADEX
{
    /// <summary>
    /// FlgTempTuningDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class FlgTempTuningDialog : Window
    {
        public FlgTempTuningDialog()
        {
            InitializeComponent();
            this.DataContext = new FlgTempTuningDialogViewModel();
        }

        private void Button_OkClick(object sender, RoutedEventArgs e)
        {
            // When the window was opened with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return this value.
            this.DialogResult = true;
        }

        private void Button_CancelClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
