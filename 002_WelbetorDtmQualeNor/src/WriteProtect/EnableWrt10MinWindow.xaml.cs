using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Resources;

namespace Welbetor.Dtm.QualeNor.WriteProtect
{
    /// <summary>
    /// EnableWrt10MinWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class EnableWrt10MinWindow : Window
    {
        public EnableWrt10MinWindow()
        {
            InitializeComponent();
            this.DataContext = new EnableWrt10MinWindowViewModel();
        }


        private void Button_OkClick(object sender, RoutedEventArgs e)
        {
            EnableWrt10MinWindowViewModel vm = this.DataContext as EnableWrt10MinWindowViewModel;

            // A non-false result becomes the dialog result, which closes a dialog shown with
            // ShowDialog. Any false result shows the eight-character warning and keeps the dialog open.
            var val = vm.EnableWrt10min();
            if (val == false)
            {
                MessageBox.Show(this, "Password requires exactly 8 characters.",
                    "Warning",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
            else
            {
                this.DialogResult = val;
            }
        }

        private void Button_CancelClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }



    }

}
