/*
 * View model for a dialog where a new password is typed twice. Its two string properties raise
 * PropertyChanged when set. EnterPassword validates them and shows a warning box for the first
 * rule that fails. A MainWindow communication reference can be attached, but the validation does
 * not use it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;

namespace Welbetor.Dtm.QualeNor.WriteProtect
{
    /// <summary>
    /// EnterNewPasswordWindowViewModel.xaml の ViewModel(MVVM) クラスです。
    /// </summary>
    public class EnterNewPasswordWindowViewModel : INotifyPropertyChanged
    {
        private string enterPassword1;
        private string enterPassword2;
        private ICommunication mainWindow;
        
        public ICommunication MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }

        /// <summary>
        /// The setter notifies on every assignment, even when the value is unchanged, so bound
        /// views refresh each time.
        /// </summary>
        public string EnterPassword1
        {
            get { return enterPassword1; }
            set
            {
                enterPassword1 = value;
                OnPropertyChanged("EnterPassword1");
            }
        }

        public string EnterPassword2
        {
            get { return enterPassword2; }
            set
            {
                enterPassword2 = value;
                OnPropertyChanged("EnterPassword2");
            }
        }

        #region デフォルトコード

        public EnterNewPasswordWindowViewModel()
        {
        }

        /// <summary>
        /// Both entries must be exactly 8 characters and identical. Checks run in order, each
        /// failure shows its own warning and returns false. Both fields start null; an unset field
        /// is treated as having the wrong length.
        /// </summary>
        public bool ?EnterPassword()
        {
            // The null test comes first, so Length is never read on an unset entry.
            if (EnterPassword1 == null || EnterPassword1.Length != 8)
            {
                MessageBox.Show("Password requires exactly 8 characters.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            if (EnterPassword2 == null || EnterPassword2.Length != 8)
            {
                MessageBox.Show("Password requires exactly 8 characters.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            // string.Compare uses the current culture and is case-sensitive, and 0 means equal. So
            // abcdefgh and ABCDEFGH fail this check.
            if (string.Compare(EnterPassword1, EnterPassword2) != 0)
            {
                MessageBox.Show("Password does not match. Please try again.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            // Reached only when all three checks pass. The nullable result is never null.
            return true;
        }


        #region INotifyPropertyChanged メンバー

        /// <summary>
        /// プロパティに変更があった場合に発生します。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // 通知プロパティ変更イベントを呼び出す
        protected void OnPropertyChanged(string propertyName)
        {
            // The null check keeps raising the event from throwing when nothing is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion // INotifyPropertyChanged メンバー

        #endregion // デフォルトコード
    }
}
