/*
 * Holds the value of one gauge pointer in a dependency property and exposes it to WPF bindings
 * through INotifyPropertyChanged. DisplayValue is derived from CurrentValue on every read, through
 * the optional ValueFormat or plain ToString. Unit is a plain field. Value changes, whether made
 * through the setter or directly on the dependency property, announce CurrentValue and
 * DisplayValue so that text bound to either refreshes.
 */
using System.ComponentModel;
using System.Windows;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// ゲージポインタを扱う基本クラス。
    /// </summary>
    public class GaugePointer : DependencyObject , INotifyPropertyChanged
    {
        /// <summary>
        /// 現在値。
        /// </summary>
        public double CurrentValue
        {
            get { return (double)GetValue(CurrentValueProperty); }
            set
            {
                // A binding or animation that sets CurrentValueProperty does not pass through this
                // setter; OnCurrentValuePropertyChanged announces CurrentValue and DisplayValue
                // for it.
                SetValue(CurrentValueProperty, value);

                // When the new value differs, SetValue has already run
                // OnCurrentValuePropertyChanged, so listeners receive CurrentValue and
                // DisplayValue twice. Unit is announced only from here.
                NotifyPropertyChanged("CurrentValue");
                NotifyPropertyChanged("DisplayValue");
                NotifyPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// 値のフォーマット。
        /// </summary>
        IValueFormat valueFormat;
        /// <summary>
        /// 値のフォーマット。
        /// </summary>
        public IValueFormat ValueFormat
        {
            get { return valueFormat; }
            set
            {
                // No notification is raised, so text bound to DisplayValue keeps the old
                // formatting until the value changes or DisplayValue is announced.
                valueFormat = value;
            }
        }

        /// <summary>
        /// 表示に使用する値。
        /// </summary>
        string displayValue = "";
        /// <summary>
        /// 表示に使用する値。
        /// </summary>
        public string DisplayValue
        {
            get
            {
                if (valueFormat != null)
                {
                    // Computed on each read; the field only keeps the last result. Without a
                    // format, ToString on the double uses the current culture.
                    displayValue = valueFormat.GetFormatValue(CurrentValue);
                }
                else
                {
                    displayValue = CurrentValue.ToString();
                }
                return displayValue;
            }
        }

        /// <summary>
        /// 単位。
        /// </summary>
        private string unit = string.Empty;

        /// <summary>
        /// 単位。
        /// </summary>
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                NotifyPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// プロパティの変更を通知する。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティの変更を通知する。
        /// </summary>
        /// <param name="propertyName">変更したプロパティ名。</param>
        public void NotifyPropertyChanged(string propertyName)
        {
            // Handlers run synchronously on the calling thread; with no subscriber nothing
            // happens.
            if (PropertyChanged != null)
            {
                PropertyChanged(this,  new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 現在値プロパティ。
        /// </summary>
        public static readonly DependencyProperty CurrentValueProperty =
            DependencyProperty.Register("CurrentValue", typeof(double), typeof(GaugePointer),
                                        new PropertyMetadata((double)0, OnCurrentValuePropertyChanged));

        /// <summary>
        /// 現在値の変更を通知する。
        /// </summary>
        /// <param name="d">通知元。</param>
        /// <param name="e">通知。</param>
        private static void OnCurrentValuePropertyChanged(DependencyObject d,
                                                       DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered on GaugePointer, so it also fires for derived pointers
            // such as BarGaugePointer.
            GaugePointer pointer = d as GaugePointer;

            if (pointer != null)
            {
                pointer.NotifyPropertyChanged("CurrentValue");
                pointer.NotifyPropertyChanged("DisplayValue");
            }
        }
    }
}
