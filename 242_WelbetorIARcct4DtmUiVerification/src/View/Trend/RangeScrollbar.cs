using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Trend
{
    using System.Windows;

    /// <summary>
    /// Keeps a ScrollBar in step with one axis's scrollable range and visible range. It reports
    /// scrollbar moves as a new visible range of the same width.
    /// </summary>
    public class RangeScrollbar
    {
        private ScrollBar scrollBar = null;

        private double? minimum = null;
        private double? maximum = null;
        private double? currentMinimum = null;
        private double? currentMaximum = null;
        private double? viewSize = null;

        public event EventHandler<ViewModel.Trend.RangeEventArgs> ScrollValueChanged;

        public RangeScrollbar(ScrollBar bar)
        {
            if (null == bar)
            {
                throw new System.ArgumentNullException("bar");
            }

            this.scrollBar = bar;

            this.scrollBar.ValueChanged += new RoutedPropertyChangedEventHandler<double>(scrollBar_ValueChanged);
        }

        void scrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Moves of 1.0 or less raise nothing. Larger moves raise the event even when
            // UpdateScrollbarRange changes Value itself.
            if (Math.Abs(e.NewValue - e.OldValue) > 1.0)
            {
                if (null != this.ScrollValueChanged 
                    && this.viewSize.HasValue
                    && 0 < this.viewSize.Value)
                {
                    // The reported range keeps the current view width. A value of 40 with a view
                    // size of 20 gives 40..60.
                    this.ScrollValueChanged(this, new ViewModel.Trend.RangeEventArgs(e.NewValue, e.NewValue + this.viewSize.Value));
                }
            }  
        }

        /// <summary>
        /// Sets the range that can be scrolled.
        /// </summary>
        /// <param name="min">X or Y Axis min value can scroll</param>
        /// <param name="max">X or Y Axis max value can scroll</param>
        public void SetScrollableRange(double? min, double? max)
        {
            this.minimum = min;
            this.maximum = max;

            this.UpdateScrollbarRange();
        }

        /// <summary>
        /// Sets the range that is currently shown.
        /// </summary>
        /// <param name="min">Current X or Y Axis min value</param>
        /// <param name="max">Current X or Y Axis max value</param>
        public void SetCurrentRange(double? min, double? max)
        {
            this.currentMinimum = min;
            this.currentMaximum = max;

            // The view size is null when either end is missing or min is not below max. That stops
            // scroll events until a valid range is set.
            if ((this.currentMaximum != null)
                && (this.currentMinimum != null)
                && this.currentMinimum < this.currentMaximum)
            {
                this.viewSize = this.currentMaximum.Value - this.currentMinimum.Value;
            }
            else
            {
                this.viewSize = null;
            }

            this.UpdateScrollbarRange();
        }

        private void UpdateScrollbarRange()
        {
            if ((this.minimum != null) 
                && (this.maximum != null)
                && this.minimum.Value < this.maximum.Value
                && (this.currentMinimum != null)
                && (this.currentMaximum != null)
                && this.currentMinimum.Value < this.currentMaximum.Value)
            {
                
                // A visible range 1 wide or narrower leaves the scrollbar untouched.
                if (this.currentMaximum.Value - this.currentMinimum.Value > 1)
                {
                    // The scrollbar bounds widen to cover the visible range, and the maximum is the
                    // last start of the view. Scrollable 0..100 with view 90..120 gives bounds 0..90.
                    double value = this.minimum.Value;
                    if (this.currentMinimum.Value < value)
                    {
                        value = this.currentMinimum.Value;
                    }                

                    double value1 = this.maximum.Value;
                    if (this.currentMaximum.Value > value1)
                    {
                        value1 = this.currentMaximum.Value;
                    }

                    this.scrollBar.Minimum = value;
                    this.scrollBar.Maximum = value1 - (this.currentMaximum.Value - this.currentMinimum.Value);

                    // Setting Value can raise ValueChanged, and so ScrollValueChanged, before
                    // ViewportSize is updated.
                    this.scrollBar.Value = this.currentMinimum.Value;

                    this.scrollBar.ViewportSize = this.currentMaximum.Value - this.currentMinimum.Value;
                }
            }
        }
    }
}
