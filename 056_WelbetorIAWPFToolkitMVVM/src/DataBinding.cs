/*
 * Freezable holding one arbitrary value in its Data dependency property, so the value can be set
 * by a binding and read wherever the object is referenced. The Data wrapper goes through the
 * static GetData and SetData accessors.
 */
using System.Windows;

namespace Welbetor.IA.WPF.Toolkit.MVVM
{
    public class DataBinding : Freezable
    {
        // Data
        public static readonly DependencyProperty DataProperty =
        DependencyProperty.Register("Data", typeof(object), typeof(DataBinding),
                new PropertyMetadata(null));

        public static object GetData(DependencyObject obj)
        {
            return obj.GetValue(DataProperty);
        }

        public static void SetData(DependencyObject obj, object value)
        {
            obj.SetValue(DataProperty, value);
        }

        public object Data
        {
            get { return GetData(this); }
            set { SetData(this, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new DataBinding();
        }
    }
}
