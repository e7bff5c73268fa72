using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.QualeNor.WriteProtect
{
    public partial class EnterNewPasswordWindow : Window
    {
        public EnterNewPasswordWindow()
        {
            InitializeComponent();
            this.DataContext = new EnterNewPasswordWindowViewModel();

        }

        private void Button_OkClick(object sender, RoutedEventArgs e)
        {
            EnterNewPasswordWindowViewModel vm = this.DataContext as EnterNewPasswordWindowViewModel;


            // A non-false result becomes the dialog result and closes the dialog. On false,
            // EnterPassword has shown its warning and the dialog stays open for a correction.
            var val = vm.EnterPassword();
            if (val != false)
            {
                this.DialogResult = val;
            }

        }

        private void Button_CancelClick(object sender, RoutedEventArgs e)
        {
            // Same result as the IsCancel key path: false.
            this.DialogResult = false;
        }



    }

}
