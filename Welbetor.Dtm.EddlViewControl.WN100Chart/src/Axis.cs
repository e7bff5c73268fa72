using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Where an axis, or the title of an axis, is drawn.
    /// </summary>
    public enum AxisPosition
    {
        /// <summary>The axis' own side: left of the plot for Y, below it for X; titles centred along the axis.</summary>
        Primary,
        /// <summary>Left of the plot area.</summary>
        Left,
        /// <summary>Left of the plot area.</summary>
        PositionLeft,
        /// <summary>Title only: written level, above the top end of a left axis.</summary>
        PositionLeftTop,
    }

    /// <summary>
    /// One chart axis: the visible range in axis doubles, tick and label layout, and the pens and
    /// fonts used to draw it. Values are turned into axis doubles by AxisDataType.
    /// </summary>
    public abstract class Axis
    {
        protected Axis(IAxisDataType axisDataType)
        {
            AxisDataType = axisDataType;
            MaxValue = 100;
            TitleFontSize = 12;
            TickLabelFontSize = 12;
            MajorTickLength = 5;
            ShowMajorTick = true;
            ShowTickLabel = true;
            ShowTitle = true;
            ShowGridLine = true;
            IsVisible = true;
            TilePosition = AxisPosition.Primary;
            AxisPosition = AxisPosition.Primary;
        }

        public IAxisDataType AxisDataType { get; private set; }

        /// <summary>True for X axes, which run left to right; Y axes run bottom to top.</summary>
        public abstract bool IsHorizontal { get; }

        public double MinValue { get; set; }
        public double MaxValue { get; set; }

        /// <summary>Smallest distance between major ticks, in axis doubles; null for no limit.</summary>
        public double? MinMajorTickInterval { get; set; }

        public string Title { get; set; }

        /// <summary>Help text of the axis (the quantity it shows).</summary>
        public string Help { get; set; }

        /// <summary>Pen of the axis base line; TickPen is used when it is null.</summary>
        public Pen TickBaseLinePen { get; set; }
        public Pen TitlePen { get; set; }
        public double TitleFontSize { get; set; }
        public Pen TickLabelPen { get; set; }
        public double TickLabelFontSize { get; set; }
        public Pen TickPen { get; set; }
        public double MajorTickLength { get; set; }
        public bool ShowMinorTick { get; set; }
        public bool ShowMajorTick { get; set; }
        public bool ShowTickLabel { get; set; }
        public bool ShowTitle { get; set; }
        public bool ShowGridLine { get; set; }
        public bool IsVisible { get; set; }
        public AxisPosition TilePosition { get; set; }
        public AxisPosition AxisPosition { get; set; }

        /// <summary>Turns a data value (from AxisDataType.ToDataValue) into a tick label.</summary>
        public Func<object, string> CustomFormatter { get; set; }

        /// <summary>Lower end of the range shown now; a plain axis shows MinValue..MaxValue.</summary>
        public virtual double CurrentMinValue { get { return MinValue; } }

        /// <summary>Upper end of the range shown now.</summary>
        public virtual double CurrentMaxValue { get { return MaxValue; } }

        /// <summary>
        /// Lets the axis follow the data of a series that flows along it; a fixed axis ignores it.
        /// </summary>
        public virtual void UpdateScale(IEnumerable<double> axisValues)
        {
        }

        /// <summary>
        /// Lays the scale out again from the axis' own settings, with no new data.
        /// </summary>
        public void UpdateScale()
        {
            UpdateScale(Enumerable.Empty<double>());
        }

        /// <summary>
        /// Where the chart last drew the axis, in chart pixels: the start (left end of an X axis,
        /// bottom end of a Y axis) and the drawn length. Set by the chart on each render.
        /// </summary>
        public double RenderStart { get; set; }
        public double RenderLength { get; set; }

        /// <summary>
        /// The data value at a chart pixel (x for an X axis, y for a Y axis) of the last drawn
        /// axis; the start of the range when the axis has not been drawn yet.
        /// </summary>
        public object FromPixels(double pixel)
        {
            double offset = IsHorizontal ? pixel - RenderStart : RenderStart - pixel;
            double axisValue = FromPixel(offset, RenderLength);
            return AxisDataType != null ? AxisDataType.ToDataValue(axisValue) : axisValue;
        }

        /// <summary>
        /// Inverse of ToPixel: the axis double at a distance in pixels from the axis start.
        /// </summary>
        public virtual double FromPixel(double offset, double length)
        {
            if (length <= 0)
            {
                return CurrentMinValue;
            }
            return CurrentMinValue + offset / length * (CurrentMaxValue - CurrentMinValue);
        }

        /// <summary>
        /// Distance in pixels from the axis start (left or bottom) for an axis double, over an
        /// axis drawn length pixels long. An empty range puts everything at the start.
        /// </summary>
        public virtual double ToPixel(double axisValue, double length)
        {
            double range = CurrentMaxValue - CurrentMinValue;
            if (range <= 0)
            {
                return 0;
            }
            return (axisValue - CurrentMinValue) / range * length;
        }

        /// <summary>
        /// Major tick positions in axis doubles over the current range: a 1, 2 or 5 times power of
        /// ten step giving about one tick per 50 pixels, never below MinMajorTickInterval.
        /// </summary>
        public virtual IList<double> GetMajorTicks(double length)
        {
            List<double> ticks = new List<double>();
            double min = CurrentMinValue;
            double max = CurrentMaxValue;
            if (!(max > min) || length <= 0)
            {
                return ticks;
            }
            double step = NiceStep((max - min) / Math.Max(1.0, Math.Floor(length / 50)));
            if (MinMajorTickInterval.HasValue && MinMajorTickInterval.Value > 0 && step < MinMajorTickInterval.Value)
            {
                step = MinMajorTickInterval.Value;
            }
            for (double t = Math.Ceiling(min / step) * step; t <= max + step * 1e-9; t += step)
            {
                ticks.Add(t);
            }
            return ticks;
        }

        /// <summary>Label of a tick: CustomFormatter on the data value, else its ToString.</summary>
        public string FormatLabel(double axisValue)
        {
            object dataValue = AxisDataType != null ? AxisDataType.ToDataValue(axisValue) : axisValue;
            if (CustomFormatter != null)
            {
                return CustomFormatter(dataValue);
            }
            return dataValue == null ? string.Empty : dataValue.ToString();
        }

        protected static double NiceStep(double rawStep)
        {
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(rawStep)));
            double fraction = rawStep / magnitude;
            double nice = fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10;
            return nice * magnitude;
        }
    }

    /// <summary>Horizontal axis with a MinValue..MaxValue range that can be zoomed or auto-scaled.</summary>
    public class LinearXAxis : AdaptiveRangeAxis
    {
        public LinearXAxis(IAxisDataType axisDataType) : base(axisDataType)
        {
        }

        public override bool IsHorizontal { get { return true; } }
    }

    /// <summary>Vertical axis with a MinValue..MaxValue range that can be zoomed or auto-scaled.</summary>
    public class LinearYAxis : AdaptiveRangeAxis
    {
        public LinearYAxis(IAxisDataType axisDataType) : base(axisDataType)
        {
        }

        public override bool IsHorizontal { get { return false; } }
    }
}
