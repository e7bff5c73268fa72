/*
 * Holds the temperatures used for tuning and derives the flange temperature coefficient from them
 * on each read.
 */
using System;

namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    public class TuningViewModel
    {
        public float FlangeTemperature { get; set; }
        public float CapTempValue { get; set; }
        public float AmpTempValue { get; set; }

        private float flgTempCoefficient;

        public float FlgTempCoefficient 
        {
            get
            {
                // The coefficient is (Flange − Cap) / (Cap − Amp); for example Flange 30, Cap 25
                // and Amp 20 give 5 / 5 = 1.
                var deltaFlg = FlangeTemperature - CapTempValue;
                var deltaAmp = CapTempValue - AmpTempValue;

                // When Cap and Amp differ by less than 0.1 the coefficient is 0, so the division
                // never runs on a near-zero denominator.
                if (Math.Abs(deltaAmp) < 0.1f)
                {
                    flgTempCoefficient = 0;
                }
                else
                {
                    flgTempCoefficient = deltaFlg / deltaAmp;
                }
                return flgTempCoefficient;
            }
            private set
            {
                flgTempCoefficient = value;
            }
        }

        public string TemperatureUnit { get; set; }

        public bool IsOkBtnEnabled { get; set; }
    }
}
