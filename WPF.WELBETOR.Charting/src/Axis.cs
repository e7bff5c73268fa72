using System.Collections.Generic;
using System.Windows.Media;

namespace WPF.WELBETOR.Charting
{
    /// <summary>
    /// An axis of a chart: a value range placed by a Scale, with ticks, labels and a title.
    /// </summary>
    public abstract class Axis
    {
        protected Axis(Scale scale, IAxisData axisData)
        {
            Scale = scale;
            AxisData = axisData;
            Pen = new Pen(Brushes.Black, 1);
        }

        public Scale Scale { get; private set; }
        public IAxisData AxisData { get; private set; }

        /// <summary>Pen of the axis line, the ticks and the labels.</summary>
        public Pen Pen { get; set; }
        public string Title { get; set; }

        public abstract double MinValue { get; set; }
        public abstract double MaxValue { get; set; }

        /// <summary>Position of value along the axis, 0 at MinValue and 1 at MaxValue.</summary>
        public double ToRatio(double value)
        {
            return Scale.ToRatio(value, MinValue, MaxValue);
        }

        public IList<double> GetTicks()
        {
            return Scale.GetTicks(MinValue, MaxValue);
        }
    }

    /// <summary>The axis that values are measured along horizontally.</summary>
    public abstract class XAxis : Axis
    {
        protected XAxis(Scale scale, IAxisData axisData)
            : base(scale, axisData)
        {
        }
    }

    /// <summary>The axis of the values of a ChartSource.</summary>
    public abstract class YAxis : Axis
    {
        protected YAxis(Scale scale, IAxisData axisData)
            : base(scale, axisData)
        {
        }
    }

    /// <summary>X axis whose range is set by MinValue and MaxValue and does not follow the data.</summary>
    public class FixRangeXAxis : XAxis
    {
        public FixRangeXAxis(Scale scale, IAxisData axisData)
            : base(scale, axisData)
        {
            MaxValue = 1.0;
        }

        public override double MinValue { get; set; }
        public override double MaxValue { get; set; }
    }

    /// <summary>Y axis whose range is set by MinValue and MaxValue and does not follow the data.</summary>
    public class FixRangeYAxis : YAxis
    {
        public FixRangeYAxis(Scale scale, IAxisData axisData)
            : base(scale, axisData)
        {
            MaxValue = 1.0;
        }

        public override double MinValue { get; set; }
        public override double MaxValue { get; set; }
    }
}
