/*
 * A Freezable that holds one object in its Data dependency property, whose value can be set or
 * bound from XAML. The instance property and the static accessors all reach that same property.
 */
using System.Windows;

namespace WPF.MVVM.Componets
{
    /// <summary>
    /// 数据绑定对象
    /// </summary>
    public class DataBinding : Freezable
    {
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            "Data", typeof(object), typeof(DataBinding), new PropertyMetadata(null));

        #region Attached Property Get/Set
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
            // Routes through the static accessors on this instance, so both forms read and write
            // the same value.
            get { return GetData(this); }
            set { SetData(this, value); }
        }

        #endregion

        #region Freezable

        /// <summary>
        /// Lets WPF create new instances when it copies the object.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new DataBinding();
        }

        #endregion
    }
}
