using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// An axis whose shown range can be fixed to a zoomed part (FixRangeTo) or follow the data
    /// (auto scale); otherwise it shows its own range. A fixed range wins over auto scale.
    /// </summary>
    public abstract class AdaptiveRangeAxis : Axis
    {
        private bool isAutoScale;
        private double? autoMin;
        private double? autoMax;

        protected AdaptiveRangeAxis(IAxisDataType axisDataType) : base(axisDataType)
        {
        }

        /// <summary>Lower end of the zoomed range, null while no range is fixed.</summary>
        protected double? FixedMinValue { get; private set; }

        /// <summary>Upper end of the zoomed range, null while no range is fixed.</summary>
        protected double? FixedMaxValue { get; private set; }

        /// <summary>True while the axis follows the data.</summary>
        public bool IsAutoScale
        {
            get { return isAutoScale; }
        }

        public override double CurrentMinValue
        {
            get { return FixedMinValue ?? (isAutoScale && autoMin.HasValue ? autoMin.Value : base.CurrentMinValue); }
        }

        public override double CurrentMaxValue
        {
            get { return FixedMaxValue ?? (isAutoScale && autoMax.HasValue ? autoMax.Value : base.CurrentMaxValue); }
        }

        /// <summary>
        /// Shows only start..end (data values of this axis), in whichever order they are given.
        /// </summary>
        public void FixRangeTo(object start, object end)
        {
            double a = AxisDataType.ToAxisDouble(start);
            double b = AxisDataType.ToAxisDouble(end);
            FixedMinValue = a < b ? a : b;
            FixedMaxValue = a < b ? b : a;
        }

        /// <summary>Drops the zoomed range.</summary>
        public void ReleaseFixRange()
        {
            FixedMinValue = null;
            FixedMaxValue = null;
        }

        /// <summary>Switches following the data on or off.</summary>
        public void ChanageAutoScale(bool isAutoScale)
        {
            this.isAutoScale = isAutoScale;
        }

        /// <summary>Stops following the data and forgets the data range.</summary>
        public void ReleaseAutoScale()
        {
            isAutoScale = false;
            autoMin = null;
            autoMax = null;
        }

        /// <summary>
        /// While auto scale is on, the range becomes the smallest..largest value given.
        /// </summary>
        public override void UpdateScale(IEnumerable<double> axisValues)
        {
            if (!isAutoScale)
            {
                return;
            }
            List<double> values = axisValues.ToList();
            if (values.Count == 0)
            {
                return;
            }
            autoMin = values.Min();
            autoMax = values.Max();
        }
    }
}
