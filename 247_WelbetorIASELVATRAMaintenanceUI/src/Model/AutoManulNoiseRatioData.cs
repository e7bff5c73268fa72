/*
 * Holds the noise-balance mode and two noise ratios, one automatic and one manual, read from the
 * device through the MonitorBaseDataUpdater request and response cycle. ParseResponseMessage
 * copies all three values and raises the update event. UpdateNoiseRatioValue changes them locally.
 * NoiseRatio returns whichever stored ratio matches the current mode.
 */
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class AutoManulNoiseRatioData : MonitorBaseDataUpdater<ReadNoiseRatioInfoRequestMessage, ReadNoiseRatioInfoResponseMessage>
    {
        public NoiseBalanceModes NoiseBalanceMode { get; set; }
        public float NoiseRatioAuto { get; set; }
        public float NoiseRaitoManual { get; set; }
        public float NoiseRatio
        {
            get
            {
                // Any mode other than Auto, not only Manual, returns the manual ratio.
                return (NoiseBalanceMode == NoiseBalanceModes.Auto) ? NoiseRatioAuto : NoiseRaitoManual;
            }
        }

        protected override ReadNoiseRatioInfoRequestMessage CreateRequestMessage()
        {
            return new ReadNoiseRatioInfoRequestMessage();
        }

        protected override void ParseResponseMessage(ReadNoiseRatioInfoResponseMessage response)
        {
            NoiseBalanceMode = response.NoiseBalanceMode;
            NoiseRatioAuto = response.NoiseRatioAuto;
            NoiseRaitoManual = response.NoiseRaitoManual;
            RaiseDataUpdateEvent();
        }

        public void UpdateNoiseRatioValue(NoiseBalanceModes noiseBalanceMode, float NoiseRatioValue)
        {
            NoiseBalanceMode = noiseBalanceMode;
            // A mode that is neither Auto nor Manual changes only the mode and writes neither
            // ratio, but the update event still fires.
            if (NoiseBalanceMode == NoiseBalanceModes.Auto)
            {
                NoiseRatioAuto = NoiseRatioValue;
            }
            else if (NoiseBalanceMode == NoiseBalanceModes.Manual)
            {
                NoiseRaitoManual = NoiseRatioValue;
            }
            RaiseDataUpdateEvent();
        }
    }
}
