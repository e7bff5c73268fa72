using Welbetor.Dtm.EddlViewControl.Charting;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace QualeNor.Common.WN100.Common
{
    /// <summary>
    /// X axis data of the octave band graph: the axis value is a bar slot, slot n (1 based) being
    /// the n-th octave band; slots after the last band hold the overall levels and have no band.
    /// </summary>
    public class EnumOBListAxisData : IAxisDataType
    {
        /// <summary>
        /// Center frequency text of each band, in slot order.
        /// </summary>
        private static readonly IList<string> bandNames = new List<string>()
        {
            SettingsConst.OctaveBandCF01.ToString(), SettingsConst.OctaveBandCF02.ToString("F1"), SettingsConst.OctaveBandCF03.ToString(),
            SettingsConst.OctaveBandCF04.ToString(), SettingsConst.OctaveBandCF05.ToString(), SettingsConst.OctaveBandCF06.ToString(),
            SettingsConst.OctaveBandCF07.ToString(), SettingsConst.OctaveBandCF08.ToString(), SettingsConst.OctaveBandCF09.ToString(),
            SettingsConst.OctaveBandCF10.ToString(), SettingsConst.OctaveBandCF11.ToString(), SettingsConst.OctaveBandCF12.ToString(),
            SettingsConst.OctaveBandCF13.ToString(), SettingsConst.OctaveBandCF14.ToString(), SettingsConst.OctaveBandCF15.ToString(),
            SettingsConst.OctaveBandCF16.ToString(), SettingsConst.OctaveBandCF17.ToString(), SettingsConst.OctaveBandCF18.ToString(),
            SettingsConst.OctaveBandCF19.ToString(), SettingsConst.OctaveBandCF20.ToString(), SettingsConst.OctaveBandCF21.ToString(),
            SettingsConst.OctaveBandCF22.ToString(), SettingsConst.OctaveBandCF23.ToString(), SettingsConst.OctaveBandCF24.ToString(),
            SettingsConst.OctaveBandCF25.ToString(), SettingsConst.OctaveBandCF26.ToString(), SettingsConst.OctaveBandCF27.ToString(),
            SettingsConst.OctaveBandCF28.ToString(), SettingsConst.OctaveBandCF29.ToString(),
        };

        public int Compare(Object valueOne, Object valueTwo)
        {
            return ToAxisDouble(valueOne).CompareTo(ToAxisDouble(valueTwo));
        }

        /// <summary>
        /// Any number from slot 0 on is valid; anything else is not.
        /// </summary>
        public bool ValidData(Object value)
        {
            try
            {
                return ToAxisDouble(value) >= 0;
            }
            catch { }
            return false;
        }

        public double DataLengthToDoubleAxisLength(Object value)
        {
            return ToAxisDouble(value);
        }

        public double ToAxisDouble(Object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The band's center frequency for a band slot, e.g. 2 gives "31.5"; other slots give an
        /// empty text.
        /// </summary>
        public Object ToDataValue(double value)
        {
            int slot = (int)Math.Round(value);
            if (slot >= 1 && slot <= bandNames.Count)
            {
                return bandNames[slot - 1];
            }
            return string.Empty;
        }
    }
}
