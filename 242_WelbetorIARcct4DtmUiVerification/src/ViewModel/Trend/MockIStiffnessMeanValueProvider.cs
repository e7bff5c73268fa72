using System;
using System.Collections.Generic;
using System.Windows.Controls.DataVisualization.Charting;
using System.Collections;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using System.Windows;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.ResourceLibrary;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    /// <summary>
    /// One trend point: a time and a stiffness mean value, in the same shape for the inlet and
    /// outlet series.
    /// </summary>
    public class StiffnessMeanValue
    {
        public double Time { get; set; }
        public double Value { get; set; }
    }

    /// <summary>
    /// 
    /// </summary>
    public class MockIStiffnessMeanValueProvider : ITrendDataProvider, IUpdateData
    {
        /// <summary>
        /// Never assigned in this class, so GetReferenceTime always returns null.
        /// </summary>
        double? referenceTime = null;

        public IList<StiffnessMeanValue> GetInletValues()
        {
            List<StiffnessMeanValue> returnValue = new List<StiffnessMeanValue>();
            for (int i = 0; i < 20; i++)
            {
                // Skipping i from 6 to 9 leaves 16 points with a gap between times 50 and 100, so
                // a chart can be checked for how it handles missing data.
                if (i > 5 && i < 10)
                {
                    continue;
                }

                StiffnessMeanValue item = new StiffnessMeanValue();
                item.Time = i* 10;
                // Inlet values rise in steps of 0.1, from -1.5 at i = 0 to 0.4 at i = 19.
                item.Value = i*0.1 - 1.5;
                returnValue.Add(item);
            }
            return returnValue;
        }

        public IList<StiffnessMeanValue> GetOutletValues()
        {
            List<StiffnessMeanValue> returnValue = new List<StiffnessMeanValue>();
            for (int i = 0; i < 20; i++)
            {
                if (i > 5 && i < 10)
                {
                    continue;
                }

                StiffnessMeanValue item = new StiffnessMeanValue();
                item.Time = i * 10;
                // Outlet values rise in steps of 0.15, from -1.5 at i = 0 to 1.35 at i = 19, so
                // they move apart from the inlet line as time goes on.
                item.Value = i * 0.15 - 1.5;
                returnValue.Add(item);
            }
            return returnValue;
        }

        public double? GetReferenceTime()
        {
            return this.referenceTime;
        }

        public double? GetLowerLimit()
        {
            // The fixed limits of -3.5 and 3.5 lie outside every generated value.
            return -3.5;
        }

        public double? GetUpperLimit()
        {
            return 3.5;
        }

        public void UpdateData(Action<bool, ITrendDataProvider> callBack)
        {
            // A null callback is skipped. Otherwise it runs synchronously, on the caller's thread,
            // before UpdateData returns.
            if (callBack != null)
            {
                callBack(true, this);
            }
        }
    }
}
