/*
 * Derives from the charting toolkit's LinearAxis and exposes its conversions between plot-area
 * positions and axis values, along with its actual length, through public virtual methods that
 * only delegate to the base class.
 */
using System;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Controls.DataVisualization;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public class MarginableLinearAxis : LinearAxis
    {
        public virtual IComparable GetValueFromPixel(UnitValue value)
        {
            return base.GetValueAtPosition(value);
        }

        public virtual UnitValue GetPixelFirmValue(object value)
        {
            return base.GetPlotAreaCoordinate(value);
        }

        public virtual double GetActualLength()
        {
            return base.ActualLength;
        }

        public MarginableLinearAxis()
        { }
    }
}
