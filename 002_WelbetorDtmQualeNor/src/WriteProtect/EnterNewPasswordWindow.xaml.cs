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


            // The dialog result is whatever EnterPassword returns. No message is shown when it is
            // false.
            this.DialogResult = vm.EnterPassword();

        }

        private void Button_CancelClick(object sender, RoutedEventArgs e)
        {
            // Same result as the IsCancel key path: false.
            this.DialogResult = false;
        }



    }

}
