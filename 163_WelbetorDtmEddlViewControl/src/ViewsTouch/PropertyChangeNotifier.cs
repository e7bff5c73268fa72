/*
 * Watches one property path on a DependencyObject and raises a plain ValueChanged event when it
 * changes. A OneWay binding copies the watched value into this object's own Value property.
 * Value's change callback turns each update into ValueChanged, with the watched source as sender.
 * Dispose clears the binding so updates stop.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    internal sealed class PropertyChangeNotifier : DependencyObject, IDisposable
    {
        /// <summary>
        /// Value is only the binding target. Its change callback is how source changes reach
        /// ValueChanged.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(PropertyChangeNotifier), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));

        private WeakReference _propertySource;

        public PropertyChangeNotifier(DependencyObject propertySource, string path)
            : this(propertySource, new PropertyPath(path))
        { }

        public PropertyChangeNotifier(DependencyObject propertySource, DependencyProperty property)
            : this(propertySource, new PropertyPath(property))
        { }

        /// <summary>
        /// A null source or path throws ArgumentNullException. The string and DependencyProperty
        /// overloads only wrap their argument in a PropertyPath.
        /// </summary>
        public PropertyChangeNotifier(DependencyObject propertySource, PropertyPath property)
        {
            if (propertySource == null)
            {
                throw new ArgumentNullException("propertySource");
            }

            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            _propertySource = new WeakReference(propertySource);

            // OneWay, so the notifier never writes back to the watched property.
            var b = new Binding { Path = property, Mode = BindingMode.OneWay };
            b.Source = propertySource;
            // The first value transfer happens here, before any handler can subscribe, so
            // ValueChanged reports only later changes.
            BindingOperations.SetBinding(this, ValueProperty, b);
        }

        public DependencyObject PropertySource
        {
            get
            {
                try
                {
                    // Returns null once the source is collected, and the catch turns any exception
                    // into null as well.
                    return _propertySource.IsAlive ? _propertySource.Target as DependencyObject : null;
                }
                catch
                {
                    return null;
                }
            }
        }

        [System.ComponentModel.Description("Returns/sets the value of the property")]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Bindable(true)]
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var notifier = (PropertyChangeNotifier)d;
            if (notifier.ValueChanged != null)
            {
                // The sender is the source, which may be null. The args carry no value, so
                // handlers read the new value themselves.
                notifier.ValueChanged(notifier.PropertySource, EventArgs.Empty);
            }
        }

        public event EventHandler ValueChanged;

        public void Dispose()
        {
            // To get rid of memory leaks - clears the BindingSource reference
            BindingOperations.ClearBinding(this, ValueProperty);
        }
    }
}
