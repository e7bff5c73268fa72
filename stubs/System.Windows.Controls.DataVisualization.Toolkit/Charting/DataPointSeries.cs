// Stand-in for System.Windows.Controls.DataVisualization.Charting.DataPointSeries (WPF Toolkit charting): a series
// whose items come from ItemsSource; each item's independent (X) and dependent (Y) values are read through the
// binding paths IndependentValuePath and DependentValuePath.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Data;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class DataPointSeries : Series
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DataPointSeries),
                new PropertyMetadata(null, OnItemsSourceChanged));

        public static readonly DependencyProperty DataPointStyleProperty =
            DependencyProperty.Register("DataPointStyle", typeof(Style), typeof(DataPointSeries), new PropertyMetadata(null));

        /// <summary>The items the series shows.</summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>Style of each data point's control.</summary>
        public Style DataPointStyle
        {
            get { return (Style)GetValue(DataPointStyleProperty); }
            set { SetValue(DataPointStyleProperty, value); }
        }

        /// <summary>Binding of an item's independent (X) value.</summary>
        public Binding IndependentValueBinding { get; set; }

        /// <summary>Binding of an item's dependent (Y) value.</summary>
        public Binding DependentValueBinding { get; set; }

        /// <summary>Path of an item's independent (X) value.</summary>
        public string IndependentValuePath
        {
            get { return IndependentValueBinding != null ? IndependentValueBinding.Path.Path : null; }
            set { IndependentValueBinding = value == null ? null : new Binding(value); }
        }

        /// <summary>Path of an item's dependent (Y) value.</summary>
        public string DependentValuePath
        {
            get { return DependentValueBinding != null ? DependentValueBinding.Path.Path : null; }
            set { DependentValueBinding = value == null ? null : new Binding(value); }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataPointSeries series = (DataPointSeries)d;
            INotifyCollectionChanged oldItems = e.OldValue as INotifyCollectionChanged;
            if (oldItems != null) oldItems.CollectionChanged -= series.OnItemsChanged;
            INotifyCollectionChanged newItems = e.NewValue as INotifyCollectionChanged;
            if (newItems != null) newItems.CollectionChanged += series.OnItemsChanged;
            series.Refresh();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        /// <summary>Reads the (X, Y) value pairs of the items, in item order; items whose values are not numbers are skipped.</summary>
        protected IList<Point> GetValuePoints()
        {
            List<Point> values = new List<Point>();
            if (ItemsSource == null) return values;
            foreach (object item in ItemsSource)
            {
                double x, y;
                if (TryGetDouble(item, IndependentValueBinding, out x) && TryGetDouble(item, DependentValueBinding, out y))
                    values.Add(new Point(x, y));
            }
            return values;
        }

        private static bool TryGetDouble(object item, Binding binding, out double value)
        {
            value = double.NaN;
            object raw = item;
            if (binding != null && binding.Path != null && !string.IsNullOrEmpty(binding.Path.Path))
            {
                raw = item;
                foreach (string name in binding.Path.Path.Split('.'))
                {
                    if (raw == null) return false;
                    Reflection.PropertyInfo property = raw.GetType().GetProperty(name);
                    if (property == null) return false;
                    raw = property.GetValue(raw, null);
                }
            }
            if (raw == null) return false;
            try
            {
                value = Convert.ToDouble(raw, Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            catch (FormatException) { return false; }
            catch (InvalidCastException) { return false; }
        }

        /// <summary>Recomputes what the series shows from its items.</summary>
        protected abstract void Refresh();
    }
}
