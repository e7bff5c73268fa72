/*
 * Turns a numeric axis tick into its sub-band label. The value's text is parsed as a double,
 * truncated toward zero and looked up in FrequencyTicksDic, so 15.5 gives key 15 and "SB 3".
 * Anything that does not parse or has no mapping is returned unchanged.
 */
using Welbetor.IA.SELVATRA.Maintenance.UI.Controls;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class FrequencyLinearAxisTickLabelConverter : IAxisLabelConverter
    {
        public object Convert(object dataContext)
        {
            var rValue = dataContext;
            double tick = -1;
            if (double.TryParse(dataContext != null ? dataContext.ToString() : "", out tick))
            {
                int tickvalue = (int)tick;
                if (FrequencyTicks.FrequencyTicksDic.ContainsKey(tickvalue))
                {
                     rValue = FrequencyTicks.FrequencyTicksDic[tickvalue].ToString();       
                }
            }
            return rValue;
        }
    }

}
