// Stand-in for System.Windows.Controls.DataVisualization.Charting.DataPoint (WPF Toolkit charting): the control that
// shows one item of a series, holding the item's independent (X) and dependent (Y) values.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class DataPoint : Control
    {
        public static readonly DependencyProperty IndependentValueProperty =
            DependencyProperty.Register("IndependentValue", typeof(object), typeof(DataPoint), new PropertyMetadata(null));

        public static readonly DependencyProperty DependentValueProperty =
            DependencyProperty.Register("DependentValue", typeof(IComparable), typeof(DataPoint), new PropertyMetadata(null));

        /// <summary>The item's independent (X) value.</summary>
        public object IndependentValue
        {
            get { return GetValue(IndependentValueProperty); }
            set { SetValue(IndependentValueProperty, value); }
        }

        /// <summary>The item's dependent (Y) value.</summary>
        public IComparable DependentValue
        {
            get { return (IComparable)GetValue(DependentValueProperty); }
            set { SetValue(DependentValueProperty, value); }
        }

        /// <summary>The independent value as shown: the value itself (no animation here).</summary>
        public object ActualIndependentValue
        {
            get { return IndependentValue; }
        }

        /// <summary>The dependent value as shown: the value itself (no animation here).</summary>
        public IComparable ActualDependentValue
        {
            get { return DependentValue; }
        }
    }
}
