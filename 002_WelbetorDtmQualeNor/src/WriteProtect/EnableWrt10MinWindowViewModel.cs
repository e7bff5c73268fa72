/*
 * Holds the password typed into the enable-writing dialog and checks it. The check looks only at
 * the length.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;

namespace Welbetor.Dtm.QualeNor.WriteProtect
{
    /// <summary>
    /// EnableWrt10MinWindowViewModel.xaml の ViewModel(MVVM) クラスです。
    /// </summary>
    public class EnableWrt10MinWindowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts empty rather than null, so EnableWrt10min can read Length before anything is
        /// entered; it then returns false.
        /// </summary>
        private string enterPassword = "";
        public string EnterPassword
        {
            get { return enterPassword; }
            set { enterPassword = value; }
        }

        /// <summary>
        /// Returns true for any string of exactly 8 characters and false otherwise; for example,
        /// abc gives false. The content is not compared with anything here, and null is never
        /// returned.
        /// </summary>
        public bool? EnableWrt10min()
        {
            if ( EnterPassword.Length != 8 )
                return false;
            return true;
        }

        #region デフォルトコード

        public EnableWrt10MinWindowViewModel()
        {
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
