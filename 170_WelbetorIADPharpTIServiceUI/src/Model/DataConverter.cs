using System;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public class DataConverter
    {
        /// <summary>
        /// Reads 3 bytes: byte 2 is years after 1900, byte 1 is the month and byte 0 is the day. It
        /// returns null when all three bytes are zero or the month or day is out of range.
        /// </summary>
        public static string DateDisplayValue(byte[] byteArray, string format)
        {
            string displayValue = null;

            UInt32 dateValue = ((UInt32)byteArray[2] << 16) + ((UInt32)byteArray[1] << 8) + (UInt32)byteArray[0];

            if (dateValue == 0)
            {
                return displayValue;
            }

            // hex("00 BB AA") to BB-AA-00 date value (example hex value broken in following 6 lines)
            //A9 ~ B6 : 90 00 6c
            //A9 ~ B6 : D7 F4 6b
            //A9 ~ B6 : D8 C0 ee
            //A9 ~ B6 : D8 C0 ee
            //A9 ~ B6 : D8 C0 ee
            //A9 ~ B6 : D8 00 00

            //BB  ,   AA   ,  00
            //Year ,     Month      , Day

            UInt32 year = (dateValue & 0x00FF0000) >> 16; // right shift 2 bytes
            UInt32 month = (dateValue & 0x0000FF00) >> 8; // right shift 1 byte
            UInt32 day = (dateValue & 0x000000FF); // right shift 0 bytes

            // Month and day values of 0 become 1, so a record with only the year set still gives a
            // date.
            if (month < 1) // jump month 0
            {
                month = 1;
            }

            if (day < 1) // jump day 0
            {
                day = 1;
            }

            if (month > 12 || day > DateTime.DaysInMonth(((int)year) + 1900, (int)month))
            {
                return displayValue;
            }

            // calculation real year value.
            DateTime date = default(DateTime);
            // Month and day were checked above, so the constructor gets a valid date.
            date = new DateTime(((int)year) + 1900, (int)month, (int)day);

            if (string.IsNullOrEmpty(format))
            {
                displayValue = date.ToShortDateString();
            }
            else
            {
                displayValue = date.ToString(format);
            }

            return displayValue;
        }
        /// <summary>
        /// Fewer decimal places are shown as the magnitude grows. For example, 12.5 gives "12.5000"
        /// and 1234.5 gives "1234.50".
        /// </summary>
        public static string Float2String(float fVal)
        {
            float ablfVal = Math.Abs(fVal);
            string numbStringFormat = ":f";
            if (ablfVal >= 100000f)
            {
                numbStringFormat = ".0";
            }
            else if (100000f > ablfVal && ablfVal >= 10000f)
            {
                numbStringFormat = "#####.0";
            }
            else if (10000f > ablfVal && ablfVal >= 1000f)
            {
                numbStringFormat = "####.00";
            }
            else if (1000f > ablfVal && ablfVal >= 100f)
            {
                numbStringFormat = "###.000";
            }
            else if (100f > ablfVal && ablfVal >= 10f)
            {
                numbStringFormat = "##.0000";
            }
            else if (10f > ablfVal && ablfVal >= 1f)
            {
                numbStringFormat = "0.00000";
            }
            else if (1f > ablfVal && ablfVal >= 0.01)
            {
                numbStringFormat = "0.000000";
            }
            else if (ablfVal < 0.01)
            {
                numbStringFormat = "0.000000";
            }
            // The value is widened to double before formatting, so the format acts on the double
            // value.
            double doubleValue = Convert.ToDouble(fVal);
            return string.Format("{0:" + numbStringFormat + "}", doubleValue);
        }
    }
}
