/*
 * Two variable types. VariableTimeValue keeps an unsigned 64-bit count of 1/32 milliseconds since
 * OriginTime. VariableUInt32 keeps an unsigned 32-bit number with a selectable byte order and
 * optional range checks. Each one converts device bytes to its local value, the local value to
 * display text, display text back to the local value, and the local value to write bytes, as the
 * Variable base class requires.
 */
using System;
using System.Linq;
using System.Text;

namespace QualeNor.Model.Variables
{
    /// <summary>
    /// 表示时间变量,从1972年1月1日开始
    /// </summary>
    public class VariableTimeValue : Variable
    {
        public static readonly DateTime OriginTime = new DateTime(1972, 1, 1, 0, 0, 0);
        public UInt64 localValue;
        public override object Value
        {
            get { return localValue; }
        }
        protected override string ConvertToDisplayValue()
        {
            // The integer division happens before the conversion to double, so fractions of a
            // millisecond are dropped: a localValue of 3210 gives 100 ms after OriginTime.
            double totalMilliSeconds = localValue / 32;
            DateTime time=new DateTime();
            try
            {
                time = OriginTime.AddMilliseconds(totalMilliSeconds);
            }
            catch (ArgumentOutOfRangeException)
            {
                // An offset too large for DateTime makes AddMilliseconds throw; that case shows
                // the illegal-data label instead of a time.
                return Resource.Strings.IllegalData_Label;
            }
            if (String.IsNullOrEmpty(DisplayFormat))
            {
                return time.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
            else
            {
                // DisplayFormat is spliced into a composite format item, so it must carry its own
                // leading colon: ":yyyy-MM-dd" gives "{0:yyyy-MM-dd}".
                return string.Format("{0" + this.DisplayFormat + "}", time);
            }
        }

        /// <summary>
        /// Sends the value as big-endian, whatever the host byte order. Reading always treats
        /// the bytes as big-endian.
        /// </summary>
        public override byte[] CreateWriteRequest()
        {
            byte[] buffer = BitConverter.GetBytes(localValue);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(buffer);
            }
            return buffer;
        }

        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            // Only the first 8 bytes are used, so longer buffers such as the 100-byte read buffer
            // are accepted.
            if (byteArray == null || byteArray.Count() < 0x8)
            {
                throw new VariableInvalidDataException(Resource.Strings.Error_BytesNotEnough);
            }
            byte[] array = new byte[8];
            Array.Copy(byteArray, array, 8);
            localValue = BitConverter.ToUInt64(Enumerable.Reverse(array).ToArray(), 0);
            return true;
        }

        protected override bool ConvertToLocalValue(string value)
        {
            try
            {
                DateTime dt = DateTime.Parse(value);
                TimeSpan dif = dt - OriginTime;
                // A text time before the origin gives a negative product, and casting that to
                // UInt64 does not give a valid count, so it is rejected.
                if (dif.TotalMilliseconds < 0)
                {
                    return false;
                }
                // One millisecond equals 32 counts, so a text time 1.5 seconds after OriginTime
                // stores 48000.
                localValue = (UInt64)(dif.TotalMilliseconds * 32);
                return true;
            }
            catch
            { }
            // Text that DateTime.Parse rejects is caught and reported as false, leaving localValue
            // unchanged.
            return false;
        }

    }

    /// <summary>
    /// 表示unsigned int变量
    /// </summary>
    public class VariableUInt32 : NumericalVariable<UInt32>
    {
        public UInt32 localValue;
        public override object Value
        {
            get { return localValue; }
        }

        protected override bool ConvertToLocalValue(string value)
        {
            try
            {
                localValue = Convert.ToUInt32(value);
                // localValue keeps the parsed number even when it is out of range; the false
                // result makes OnDisplayValueModified mark the variable invalid.
                return CheckValueRange(localValue);
            }
            catch
            {

            }
            return false;
        }
        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            if (byteArray == null || byteArray.Count() < BytesSize)
            {
                throw new VariableInvalidDataException(Resource.Strings.Error_BytesNotEnough);
            }
            if (BytesReverse)
            {
                // With BytesReverse the first byte is least significant, so bytes 02 01 00 00 give
                // 258; without it the first byte is most significant, so bytes 00 00 01 02 give
                // 258.
                localValue = ((UInt32)byteArray[3] << 24) +
                    ((UInt32)byteArray[2] << 16) +
                    ((UInt32)byteArray[1] << 8) +
                    byteArray[0];
            }
            else
            {
                localValue = ((UInt32)byteArray[0] << 24) +
                    ((UInt32)byteArray[1] << 16) +
                    ((UInt32)byteArray[2] << 8) +
                    byteArray[3];
            }
            return true;
        }

        public override byte[] CreateWriteRequest()
        {
            byte[] array = new byte[4];
            if (BytesReverse)
            {
                // Uses the same byte order as reading, so a value written and read back with the
                // same BytesReverse setting is unchanged.
                array[3] = (byte)(localValue >> 24);
                array[2] = (byte)(localValue >> 16);
                array[1] = (byte)(localValue >> 8);
                array[0] = (byte)(localValue & 0xFF);
            }
            else
            {
                array[0] = (byte)(localValue >> 24);
                array[1] = (byte)(localValue >> 16);
                array[2] = (byte)(localValue >> 8);
                array[3] = (byte)(localValue & 0xFF);
            }
            return array;
        }

        protected override String ConvertToDisplayValue()
        {
            return localValue.ToString();
        }
    }
}
