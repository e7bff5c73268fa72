/*
 * Holds the settings for one pointer of a circular gauge: its label and whether to show it, its
 * length and width, its fill and stroke brushes, its stroke thickness, and the CircleGaugeScale it
 * is drawn against. Every value is a dependency property with no change callback, so this class
 * itself draws and animates nothing. Label, ShowLabel and Scale also raise PropertyChanged through
 * NotifyPropertyChanged, but only when assigned through these CLR setters. A binding, style or
 * direct SetValue call updates the dependency property without that notification.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    public class CircleGaugePointer : GaugePointer, INotifyPropertyChanged
    {
        #region Dependency Properties

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(CircleGaugePointer), new PropertyMetadata(""));
        public string Label
        {
            get { return (string)this.GetValue(LabelProperty); }
            set
            {
                this.SetValue(LabelProperty, value);
                this.NotifyPropertyChanged("Label");
            }
        }

        /// <summary>
        /// True by default, so the label is shown unless it is switched off.
        /// </summary>
        public static readonly DependencyProperty ShowLabelProperty = DependencyProperty.Register("ShowLabel", typeof(bool), typeof(CircleGaugePointer), new PropertyMetadata(true));
        public bool ShowLabel
        {
            get { return (bool)this.GetValue(ShowLabelProperty); }
            set
            {
                this.SetValue(ShowLabelProperty, value);
                this.NotifyPropertyChanged("ShowLabel");
            }
        }

        /// <summary>
        /// Defaults to 160 units, and the width to 10. These match the defaults of
        /// CircleGaugePointerControl.
        /// </summary>
        public static readonly DependencyProperty PointerLengthProperty = 
            DependencyProperty.Register("PointerLength", typeof(double), typeof(CircleGaugePointer), new PropertyMetadata(160d));
        public double PointerLength
        {
            get { return (double)this.GetValue(PointerLengthProperty); }
            set { this.SetValue(PointerLengthProperty, value); }
        }

        public static readonly DependencyProperty PointerWidthProperty =
            DependencyProperty.Register("PointerWidth", typeof(double), typeof(CircleGaugePointer), new PropertyMetadata(10.0));
        public double PointerWidth
        {
            get { return (double)this.GetValue(PointerWidthProperty); }
            set { this.SetValue(PointerWidthProperty, value); }
        }

        public static readonly DependencyProperty PointerFillColorProperty = 
            DependencyProperty.Register("PointerFillColor", typeof(Brush), typeof(CircleGaugePointer), new PropertyMetadata(Brushes.Red));
        public Brush PointerFillColor
        {
            get { return (Brush)this.GetValue(PointerFillColorProperty); }
            set { this.SetValue(PointerFillColorProperty, value); }
        }

        public static readonly DependencyProperty PointerStrokeColorProperty = 
            DependencyProperty.Register("PointerStrokeColor", typeof(Brush), typeof(CircleGaugePointer), new PropertyMetadata(Brushes.Red));
        public Brush PointerStrokeColor
        {
            get { return (Brush)this.GetValue(PointerStrokeColorProperty); }
            set { this.SetValue(PointerStrokeColorProperty, value); }
        }

        public static readonly DependencyProperty PointerStrokeThicknessProperty = 
            DependencyProperty.Register("PointerStrokeThickness", typeof(double), typeof(CircleGaugePointer), new PropertyMetadata(1.0));
        public double PointerStrokeThickness
        {
            get { return (double)this.GetValue(PointerStrokeThicknessProperty); }
            set { this.SetValue(PointerStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Null by default. The property is typed as CircleGaugeScale, so only scales that carry a
        /// start and sweep angle can be assigned.
        /// </summary>
        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register("Scale", typeof(CircleGaugeScale), typeof(CircleGaugePointer), new PropertyMetadata(null));
        public CircleGaugeScale Scale
        {
            get { return (CircleGaugeScale)this.GetValue(ScaleProperty); }
            set
            {
                // SetValue runs before the notification, so listeners that read Scale in their
                // handler see the new scale.
                this.SetValue(ScaleProperty, value);
                this.NotifyPropertyChanged("Scale");
            }
        }
        #endregion
    }
}
