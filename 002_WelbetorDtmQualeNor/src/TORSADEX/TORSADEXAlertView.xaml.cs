/*
 * Shows an alert status icon and label, mirroring both dependency properties into a
 * TORSADEXAlertViewModel that the control creates as its own DataContext. A change can arrive
 * through a binding or SetValue, which skip the CLR setter. Either way the change callback calls
 * the CLR setter, which stores the value and copies it onto the view model. The label text is also
 * written straight into AlertViewLabel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Welbetor.Dtm.QualeNor.TORSADEX
{
    /// <summary>
    /// TORSADEXAlertView.xaml の相互作用ロジック
    /// </summary>
    public partial class TORSADEXAlertView : UserControl
    {
        /// <summary>
        /// Dependency Property
        /// </summary>
        public static readonly DependencyProperty StatusIconProperty =
            DependencyProperty.Register("StatusIcon", typeof(TORSADEXStatus), typeof(TORSADEXAlertView), new FrameworkPropertyMetadata(TORSADEXStatus.Skip, OnStatusIconChanged));

        /// <summary>
        /// Dependency Property
        /// </summary>
        public static readonly DependencyProperty StatusLabelProperty =
            DependencyProperty.Register("StatusLabel", typeof(string), typeof(TORSADEXAlertView), new FrameworkPropertyMetadata("", OnStatusLabelChanged));

        /// <summary>
        /// TORSADEXAlertView の新しいインスタンスを初期化します
        /// </summary>
        public TORSADEXAlertView()
        {
            this.InitializeComponent();
            // Each instance owns a fresh view model, and both property setters reach it only
            // through DataContext.
            var v = new TORSADEXAlertViewModel();
            this.DataContext = v;
        }
       
        private static void OnStatusIconChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var torsadexAlertView = obj as TORSADEXAlertView;
            if (torsadexAlertView != null)
            {
                // Calling the setter with the value that is already stored is what pushes it to
                // the view model. The inner SetValue does not re-enter this callback, because WPF
                // raises it only when the effective value changes.
                torsadexAlertView.StatusIcon = (TORSADEXStatus)e.NewValue;
            }
        }

        /// <summary>
        /// アラートのアイコンを取得または設定の値を取得または設定します。
        /// </summary>
        public TORSADEXStatus StatusIcon
        {
            get { return (TORSADEXStatus)GetValue(StatusIconProperty); }
            set { 
                this.SetValue(StatusIconProperty, value);
                // Relies on the DataContext set in the constructor still being an
                // TORSADEXAlertViewModel; otherwise v is null.
                var v = this.DataContext as TORSADEXAlertViewModel;
                v.StatusIcon = value;
            }
        }

        private static void OnStatusLabelChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var torsadexAlertView = obj as TORSADEXAlertView;
            if (torsadexAlertView != null)
            {
                // This uses the same routing as the icon callback: the setter copies the new text
                // to the view model and to AlertViewLabel.
                torsadexAlertView.StatusLabel = (string)e.NewValue;
            }
        }

        /// <summary>
        /// ステータスの値を取得または設定します。
        /// </summary>
        public string StatusLabel
        {
            get { return (string)GetValue(StatusLabelProperty); }
            set { 
                this.SetValue(StatusLabelProperty, value);
                var v = this.DataContext as TORSADEXAlertViewModel;
                v.StatusLabel = value;

                this.AlertViewLabel.Content = value;
            }
        }
    }
}
