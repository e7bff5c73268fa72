/*
 * Extends GaugePointer for a horizontal bar gauge with a label, a background brush and a scale
 * reference. Setting Label or Scale through its property also calls NotifyPropertyChanged with
 * that property's name.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    public class HorizontalBarGaugePointer : GaugePointer, INotifyPropertyChanged
    {
        public static readonly DependencyProperty LabelProperty;
        public static readonly DependencyProperty PointerBackgroundProperty;
        public static readonly DependencyProperty ScaleProperty;

        /// <summary>
        /// Only this CLR setter sends the notification; a binding or a direct SetValue on
        /// LabelProperty bypasses it.
        /// </summary>
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }

            set
            {
                SetValue(LabelProperty, value);
                NotifyPropertyChanged("Label");
            }
        }

        public Brush PointerBackground
        {
            get { return (Brush)GetValue(PointerBackgroundProperty); }
            set { SetValue(PointerBackgroundProperty, value); }
        }

        public HorizontalBarGaugeScale Scale
        {
            get { return (HorizontalBarGaugeScale)GetValue(ScaleProperty); }

            set
            {
                SetValue(ScaleProperty, value);
                NotifyPropertyChanged("Scale");
            }
        }

        /// <summary>
        /// Lets a caller report a change inside the current scale object by sending the Scale
        /// notification without assigning a new value.
        /// </summary>
        public void ScaleChanged()
        {
            NotifyPropertyChanged("Scale");
        }

        /// <summary>
        /// Defaults are an empty label, a red background and no scale. No property has a change
        /// callback, so notifications come only from the setters and ScaleChanged.
        /// </summary>
        static HorizontalBarGaugePointer()
        {
            LabelProperty = DependencyProperty.Register("Label", typeof(String), typeof(HorizontalBarGaugePointer), new PropertyMetadata(""));
            PointerBackgroundProperty = DependencyProperty.Register("PointerBackground", typeof(Brush), typeof(HorizontalBarGaugePointer),
            new PropertyMetadata(Brushes.Red));
            ScaleProperty = DependencyProperty.Register("Scale", typeof(HorizontalBarGaugeScale), typeof(HorizontalBarGaugePointer), new PropertyMetadata(null));
        }
    }
}
