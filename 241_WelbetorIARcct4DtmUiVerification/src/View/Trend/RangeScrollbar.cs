using System;
using System.Windows.Controls.Primitives;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.Trend
{
    /// <summary>
    ///     RangeScrollbar class.
    /// </summary>
    public class RangeScrollbar
    {
        /// <summary>
        ///     scroll bar
        /// </summary>
        private ScrollBar scrollBar;

        /// <summary>
        ///     minimum
        /// </summary>
        private Nullable<double> minimum = null;

        /// <summary>
        ///     maximum
        /// </summary>
        private Nullable<double> maximum = null;

        /// <summary>
        ///     current minimum
        /// </summary>
        private Nullable<double> currentMinimum = null;

        /// <summary>
        ///     current maximum
        /// </summary>
        private Nullable<double> currentMaximum = null;

        /// <summary>
        ///     view size
        /// </summary>
        private Nullable<double> viewSize = null;

        /// <summary>
        ///     Initializes a new instance of the <see cref="RangeScrollbar"/> class.
        /// </summary>
        /// <param name="bar">The bar.</param>
        /// <exception cref="System.ArgumentNullException">bar</exception>
        public RangeScrollbar(ScrollBar bar)
        {
            if (bar == null)
            {
                throw new ArgumentNullException("bar");
            }

            this.scrollBar = bar;
            // Value changes on the bar are passed on as ScrollValueChanged. Setting Value in
            // UpdateScrollbarRange also raises this handler.
            this.scrollBar.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(scrollBar_ValueChanged);
        }

        /// <summary>
        ///     Occurs when [scroll value changed].
        /// </summary>
        public event EventHandler<RangeEventArgs> ScrollValueChanged;

        /// <summary>
        ///     Scrolls the bar_ value changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RangeEventArgs"/> instance containing the event data.</param>
        private void scrollBar_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            // Only moves larger than 1 raise the event. A change of 1 or less, such as 0.5, is
            // dropped.
            if (Math.Abs(e.NewValue - e.OldValue) > 1)
            {
                // Needs a known, positive view size. Otherwise no range can be built, so nothing
                // is raised.
                if (ScrollValueChanged != null && this.viewSize.HasValue && this.viewSize.Value > 0)
                {
                    // The new window keeps the current width. For example, a value of 100 with a
                    // view size of 50 gives 100..150.
                    this.ScrollValueChanged(this, new RangeEventArgs(e.NewValue, e.NewValue + this.viewSize.Value));
                }
            }
        }

        /// <summary>
        ///     Sets the scrollable range.
        /// </summary>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        public void SetScrollableRange(Nullable<double> min, Nullable<double> max)
        {
            this.minimum = min;
            this.maximum = max;
            // The bar changes only when both ranges are usable; otherwise it keeps its previous
            // settings.
            this.UpdateScrollbarRange();
        }

        /// <summary>
        ///     Sets the current range.
        /// </summary>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        public void SetCurrentRange(Nullable<double> min, Nullable<double> max)
        {
            this.currentMinimum = min;
            this.currentMaximum = max;
            // A missing bound, or min >= max, clears viewSize, which stops scroll events.
            if (this.currentMaximum.HasValue && this.currentMinimum.HasValue && this.currentMinimum.Value < this.currentMaximum.Value)
            {
                this.viewSize = this.currentMaximum.Value - this.currentMinimum.Value;
            }
            else
            {
                this.viewSize = null;
            }

            this.UpdateScrollbarRange();
        }

        /// <summary>
        ///     Updates the scrollbar range.
        /// </summary>
        private void UpdateScrollbarRange()
        {
            // The bar is left untouched unless both ranges exist and are ordered, and the current
            // span is larger than 1.
            if (this.minimum.HasValue && this.maximum.HasValue && this.minimum.Value < this.maximum.Value && this.currentMinimum.HasValue && this.currentMaximum.HasValue && this.currentMinimum.Value < this.currentMaximum.Value && (this.currentMaximum.Value - this.currentMinimum.Value) > 1)
            {
                // The bar's extent is widened to include the current range. For example,
                // scrollable 0..100 with current 90..120 gives an extent of 0..120, so Value runs 0..90.
                double min = this.minimum.Value;
                if (this.currentMinimum.Value < min)
                {
                    min = this.currentMinimum.Value;
                }

                double max = this.maximum.Value;
                if (this.currentMaximum.Value > max)
                {
                    max = this.currentMaximum.Value;
                }

                // Minimum and Maximum are set before Value because WPF coerces Value into
                // [Minimum, Maximum]. In the other order it could be clipped to the old range.
                this.scrollBar.Minimum = min;
                this.scrollBar.Maximum = max - (this.currentMaximum.Value - this.currentMinimum.Value);
                this.scrollBar.Value = this.currentMinimum.Value;
                // The thumb size follows the visible span.
                this.scrollBar.ViewportSize = this.currentMaximum.Value - this.currentMinimum.Value;
            }
        }
    }
}
