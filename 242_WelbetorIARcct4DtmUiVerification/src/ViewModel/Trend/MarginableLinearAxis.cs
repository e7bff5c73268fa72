/*
 * Subclass of the charting toolkit's LinearAxis that puts three of the axis's own conversions
 * behind public virtual methods: a plot-area position to an axis value, an axis value to a
 * plot-area coordinate, and the axis's current length. Because the methods are virtual, a further
 * subclass or a test double can replace any of them.
 */
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    /// <summary>
    /// 
    /// </summary>
    public class MarginableLinearAxis : LinearAxis
    {
        /// <summary>
        /// GetValueFromPixel
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual System.IComparable GetValueFromPixel(UnitValue value)
        {
            // Passes the position straight to GetValueAtPosition, so the result is whatever the
            // axis's current range and length map that position to.
            return this.GetValueAtPosition(value);
        }

        /// <summary>
        /// GetPixelFirmValue
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual UnitValue GetPixelFirmValue(object value)
        {
            // Delegates to GetPlotAreaCoordinate, which is the reverse of GetValueFromPixel.
            return this.GetPlotAreaCoordinate(value);
        }

        /// <summary>
        /// GetActualLength
        /// </summary>
        /// <returns></returns>
        public virtual double GetActualLength()
        {
            // ActualLength reflects the axis's current on-screen size, so it can change after a
            // resize.
            return this.ActualLength;
        }
    }
}
