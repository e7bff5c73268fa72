// Stand-in for System.Windows.Controls.DataVisualization.Charting.NumericAxis (WPF Toolkit charting): a range axis of
// numbers. Minimum and Maximum fix the range; where they are not set, the range of the series' values is used.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class NumericAxis : RangeAxis
    {
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double?), typeof(NumericAxis), new PropertyMetadata(null, OnRangeChanged));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double?), typeof(NumericAxis), new PropertyMetadata(null, OnRangeChanged));

        public static readonly DependencyProperty ExtendRangeToOriginProperty =
            DependencyProperty.Register("ExtendRangeToOrigin", typeof(bool), typeof(NumericAxis), new PropertyMetadata(false, OnRangeChanged));

        private Range<double> dataRange;

        public double? Minimum
        {
            get { return (double?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double? Maximum
        {
            get { return (double?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>Whether the range is widened to include 0.</summary>
        public bool ExtendRangeToOrigin
        {
            get { return (bool)GetValue(ExtendRangeToOriginProperty); }
            set { SetValue(ExtendRangeToOriginProperty, value); }
        }

        /// <summary>The lower end of the range shown; null while the axis has no range.</summary>
        public double? ActualMinimum
        {
            get { Range<double> r = ActualRange; return r.HasData ? r.Minimum : (double?)null; }
        }

        /// <summary>The upper end of the range shown; null while the axis has no range.</summary>
        public double? ActualMaximum
        {
            get { Range<double> r = ActualRange; return r.HasData ? r.Maximum : (double?)null; }
        }

        public override Range<IComparable> Range
        {
            get
            {
                Range<double> r = ActualRange;
                return r.HasData ? new Range<IComparable>(r.Minimum, r.Maximum) : new Range<IComparable>();
            }
        }

        /// <summary>Sets the range of the values the series using the axis show.</summary>
        internal void SetDataRange(Range<double> range)
        {
            dataRange = range;
            Invalidate();
        }

        /// <summary>
        /// The range is built only from Minimum, Maximum, the series' value range and
        /// ExtendRangeToOrigin; unlike the WPF Toolkit, which also widens an axis's range by
        /// margins its series report for their data points, this stub adds no margin.
        /// </summary>
        private Range<double> ActualRange
        {
            get
            {
                double? min = Minimum ?? (dataRange.HasData ? dataRange.Minimum : (double?)null);
                double? max = Maximum ?? (dataRange.HasData ? dataRange.Maximum : (double?)null);
                if (min == null || max == null)
                {
                    if (min == null && max == null) return new Range<double>();
                    min = min ?? max;
                    max = max ?? min;
                }
                if (ExtendRangeToOrigin)
                {
                    min = Math.Min(min.Value, 0);
                    max = Math.Max(max.Value, 0);
                }
                return min.Value <= max.Value ? new Range<double>(min.Value, max.Value) : new Range<double>(max.Value, min.Value);
            }
        }

        public override UnitValue GetPlotAreaCoordinate(object value)
        {
            Range<double> r = ActualRange;
            if (!r.HasData || value == null || ActualLength <= 0) return UnitValue.NaN();
            double v = Convert.ToDouble(value, Globalization.CultureInfo.InvariantCulture);
            double span = r.Maximum - r.Minimum;
            if (span == 0) return new UnitValue(ActualLength / 2, Unit.Pixels);
            return new UnitValue((v - r.Minimum) / span * ActualLength, Unit.Pixels);
        }

        protected override IComparable GetValueAtPosition(UnitValue value)
        {
            Range<double> r = ActualRange;
            if (!r.HasData || ActualLength <= 0 || value.Unit != Unit.Pixels) return null;
            return r.Minimum + value.Value / ActualLength * (r.Maximum - r.Minimum);
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NumericAxis)d).Invalidate();
        }
    }
}
