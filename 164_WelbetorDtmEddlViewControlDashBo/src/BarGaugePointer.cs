/*
 * Adds to the base gauge pointer the settings a bar gauge needs for one pointer: a label and
 * whether it is shown, fill and stroke brushes, stroke thickness and the BarGaugeScale that maps
 * values to bar height. Each setting is stored in a dependency property registered on this class.
 * The defaults are an empty label, label shown, red brushes, thickness 1 and no scale. The Label,
 * ShowLabel and Scale setters also raise PropertyChanged through the base NotifyPropertyChanged.
 * The three pointer style setters only store the value. ScaleChanged re-announces Scale when the
 * scale object changes but is not replaced.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// ゲージポインタを扱うクラス。
    /// </summary>
    public class BarGaugePointer : GaugePointer, INotifyPropertyChanged
    {
        /// <summary>
        /// ポインタ下部に表示させるラベル。
        /// </summary>
        public string Label
        {
            get
            {
                return (string)GetValue(LabelProperty);
            }
            set
            {
                // Only assignments through this setter raise PropertyChanged. A binding or a
                // direct SetValue call on LabelProperty stores the value without it, and the event
                // fires on every assignment even when the text is unchanged.
                SetValue(LabelProperty, value);

                NotifyPropertyChanged("Label");
            }
        }

        /// <summary>
        /// ラベル表示/非表示。
        /// </summary>
        public bool ShowLabel
        {
            get
            {
                return (bool)GetValue(ShowLabelProperty);
            }
            set
            {
                SetValue(ShowLabelProperty, value);

                NotifyPropertyChanged("ShowLabel");
            }
        }

        /// <summary>
        /// ポインタ表示色。
        /// </summary>
        public Brush PointerFillColor
        {
            get
            {
                return (Brush)GetValue(PointerFillColorProperty);
            }
            set
            {
                // No PropertyChanged is raised here, so listeners of that event are not told about
                // brush changes. The same holds for the stroke color and thickness setters.
                SetValue(PointerFillColorProperty, value);
            }
        }

        /// <summary>
        /// ポインタ線描画色。
        /// </summary>
        public Brush PointerStrokeColor
        {
            get
            {
                return (Brush)GetValue(PointerStrokeColorProperty);
            }
            set
            {
                SetValue(PointerStrokeColorProperty, value);
            }
        }

        /// <summary>
        /// ポインタ線太さ。
        /// </summary>
        public double PointerStrokeThickness
        {
            get
            {
                return (double)GetValue(PointerStrokeThicknessProperty);
            }
            set
            {
                SetValue(PointerStrokeThicknessProperty, value);
            }
        }

        /// <summary>
        /// スケール値。
        /// </summary>
        public BarGaugeScale Scale
        {
            get
            {
                return (BarGaugeScale)GetValue(ScaleProperty);
            }
            set
            {
                SetValue(ScaleProperty, value);

                // The notification is raised after the new scale is stored, so a handler that
                // reads Scale sees the new object.
                NotifyPropertyChanged("Scale");
            }
        }

        /// <summary>
        /// スケール値が変更したことを通知する。
        /// </summary>
        public void ScaleChanged()
        {
            // Raises the Scale notification without storing anything. Use it after the bounds or
            // height of the assigned scale were changed in place.
            NotifyPropertyChanged("Scale");
        }

        /// <summary>
        /// ラベルプロパティ。
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(BarGaugePointer),
                                        new PropertyMetadata(""));

        /// <summary>
        /// ラベル表示/非表示プロパティ。
        /// </summary>
        public static readonly DependencyProperty ShowLabelProperty =
            DependencyProperty.Register("ShowLabel", typeof(bool), typeof(BarGaugePointer),
                                        new PropertyMetadata(true));

        /// <summary>
        /// ポインタ表示色プロパティ。
        /// </summary>
        public static readonly DependencyProperty PointerFillColorProperty =
            DependencyProperty.Register("PointerFillColor", typeof(Brush), typeof(BarGaugePointer),
                                        new PropertyMetadata(Brushes.Red));

        /// <summary>
        /// ポインタ線描画プロパティ。
        /// </summary>
        public static readonly DependencyProperty PointerStrokeColorProperty =
            DependencyProperty.Register("PointerStrokeColor", typeof(Brush), typeof(BarGaugePointer),
                                        new PropertyMetadata(Brushes.Red));

        /// <summary>
        /// ポインタ線太さプロパティ。
        /// </summary>
        public static readonly DependencyProperty PointerStrokeThicknessProperty =
            DependencyProperty.Register("PointerStrokeThickness", typeof(double), typeof(BarGaugePointer),
                                        new PropertyMetadata((double)1));

        /// <summary>
        /// スケール値プロパティ。
        /// </summary>
        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register("Scale", typeof(BarGaugeScale), typeof(BarGaugePointer),
                                        new PropertyMetadata(null));
    }
}
