/*
 * Supplies fixed, synthetic trend data in place of a device: two series of time/value points, no
 * reference time and symmetric limits of -3.5 and 3.5. UpdateData reports success to its caller at
 * once, on the calling thread, passing itself as the provider. StiffnessMeanValue is the point
 * type the real providers also fill.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public class StiffnessMeanValue
    {
        public double Time { get; set; }
        public double Value { get; set; }
    }

    public class MockIStiffnessMeanValueProvider : ITrendDataProvider, IUpdateData
    {
        public IList<StiffnessMeanValue> GetInletValues()
        {
            List<StiffnessMeanValue> retValue = new List<StiffnessMeanValue>();
            for (int i = 0; i < 20; i++)
            {
                // Skips i = 6 to 9, leaving 16 points with a gap from time 50 to 100; for example
                // i = 10 gives Time 100 and inlet Value 10 * 0.1 - 1.5 = -0.5.
                if (i <= 5 || i >= 10)
                {
                    retValue.Add(new StiffnessMeanValue() { Time = i * 10, Value = i * 0.1 - 1.5});
                }
            }
            return retValue;
        }

        public IList<StiffnessMeanValue> GetOutletValues()
        {
            List<StiffnessMeanValue> retValue = new List<StiffnessMeanValue>();
            for (int i = 0; i < 20; i++)
            {
                if (i <= 5 || i >= 10)
                {
                    retValue.Add(new StiffnessMeanValue() { Time = i * 10, Value = i * 0.15 - 1.5 });
                }
            }
            return retValue;
        }

        /// <summary>
        /// Never assigned, so the mock always reports no reference time.
        /// </summary>
        double? referenceTime = null;
        public double? GetReferenceTime()
        {
            return referenceTime;
        }

        public double? GetLowerLimit()
        {
            return new double?(-3.5);
        }

        public double? GetUpperLimit()
        {
            return new double?(3.5);
        }

        public void UpdateData(Action<bool, ITrendDataProvider> callBack)
        {
            if (callBack != null)
            {
                callBack.Invoke(true, this);
            }
        }
    }
}
