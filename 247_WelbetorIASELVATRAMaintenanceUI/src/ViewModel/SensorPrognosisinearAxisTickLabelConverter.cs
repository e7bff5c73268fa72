/*
 * Turns chart axis positions into tick labels centred on zero: table keys run from 0 to 320 in
 * steps of 16, and each label is the key minus 160, so 176 shows "+16" and 160 shows "0".
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.SELVATRA.Maintenance.UI.Controls;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class SensorPrognosisinearAxisTickLabelConverter : IAxisLabelConverter
    {
        private Dictionary<int, string> DataPointTicksDic = new Dictionary<int, string>()
        {
            {0, "-160"},
            {16, "-144"},
            {32, "-128"},
            {48, "-112"},
            {64, "-96"},
            {80, "-80"},
            {96, "-64"},
            {112, "-48"},
            {128, "-32"},
            {144, "-16"},
            {160, "0"},
            {176, "+16"},
            {192, "+32"},
            {208, "+48"},
            {224, "+64"},
            {240, "+80"},
            {256, "+96"},
            {272, "+112"},
            {288, "+128"},
            {304, "+144"},
            {320, "+160"}
        };

        #region IAxisLabelConverter Members

        public object Convert(object dataContext)
        {
            object display = dataContext;
            double dataPoint = -1;

            // The value's text is parsed as a double and truncated toward zero. For example, 176.0
            // gives "+16", but 175.9 becomes 175, which is not a key, so the integer 175 is
            // returned. Unparsable input, including null, is returned unchanged.
            if (double.TryParse(dataContext != null ? dataContext.ToString() : "", out dataPoint))
            {
                int dataPointTick = (int)dataPoint;
                display = dataPointTick;
                if (this.DataPointTicksDic.ContainsKey(dataPointTick))
                {
                    display = this.DataPointTicksDic[dataPointTick].ToString();
                }
            }
            return display;
        }

        #endregion
    }
}
