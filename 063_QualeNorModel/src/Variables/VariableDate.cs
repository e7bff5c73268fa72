using System;
using System.Linq;
using QualeNor.Model.Resource;

namespace QualeNor.Model.Variables
{
    public class VariableDate : Variable
    {
        //byte 0: low-byte of day
        //byte 1: low-byte of month
        //byte 2: low-byte of year
        uint localValue;

        /// <summary>
        /// Variable value in the raw data type
        /// </summary>
        public override object Value
        {
            get { return this.localValue; }
        }

        /// <summary>
        /// Translate the received byte array to local value in raw data type and store the result in the localValue
        /// </summary>
        /// <param name="byteArray">Received byte array from the device</param>
        /// <returns>Translate result</returns>
        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            // Fewer than three bytes is an error; extra bytes are ignored.
            if (null == byteArray || byteArray.Count() < 3)
            {
                throw new VariableInvalidDataException(Strings.Error_BytesNotEnough);
            }
            // Bytes are combined little-endian: byteArray[0] ends up in the low byte.
            this.localValue = ((uint)byteArray[2] << 16) + ((uint)byteArray[1] << 8) + byteArray[0];
            return true;
        }

        /// <summary>
        /// Create the write request byte array of the variable 'value'
        /// </summary>
        /// <returns></returns>
        public override byte[] CreateWriteRequest()
        {
            // The request is at least three bytes; any bytes past the third stay zero.
            byte[] writeByteArray = new byte[this.BytesSize < 3? 3: this.BytesSize];
            writeByteArray[2] = (byte)((this.localValue & 0xFF0000) >> 16);
            writeByteArray[1] = (byte)((this.localValue & 0xFF00) >> 8);
            writeByteArray[0] = (byte)(this.localValue & 0xFF);
            return writeByteArray;
        }

        /// <summary>
        /// Translate the local value in raw data type to the display value in String type
        /// </summary>
        /// <returns></returns>
        protected override string ConvertToDisplayValue()
        {
            // A raw value of 0 shows as an empty field rather than a date.
            if (this.localValue == 0)
            {
                return string.Empty;
            }
            uint monthVal = (this.localValue & 0xFF0000) >> 16;
            uint dateVal = (this.localValue & 0xFF00) >> 8;
            uint yearVal = this.localValue & 0xFF;
            DateTime dateTime = new DateTime();
            try
            {
                // The field names are reused as they stand: the top byte becomes the year offset
                // from 1900, the middle byte the month and the low byte the day. Out-of-range
                // parts give the illegal-data label.
                dateTime = new DateTime((int)monthVal + 1900, (int)dateVal, (int)yearVal);
            }
            catch (Exception)
            {
                return Strings.IllegalData_Label;
            }
            if (string.IsNullOrEmpty(this.DisplayFormat))
            {
                return dateTime.ToShortDateString();
            }
            else
            {
                // DisplayFormat is appended right after the index, so it must include its own
                // leading ':' or ','.
                return string.Format("{0" + this.DisplayFormat + "}", dateTime);
            }
        }

        /// <summary>
        /// Translate the input value in String type to local value in raw data type and store the result in the localValue
        /// </summary>
        /// <param name="value">The input value in String type to be translated</param>
        /// <returns>translate result</returns>
        protected override bool ConvertToLocalValue(string value)
        {
            DateTime tempDateTime;
            if (DateTime.TryParse(value, out tempDateTime))
            {
                // Inverse of the display mapping, e.g. 15 March 2021 gives (121 << 16) + (3 << 8)
                // + 15.
                this.localValue = (uint)((tempDateTime.Year - 1900)<<16) + ((uint)tempDateTime.Month << 8) + (uint)tempDateTime.Day;
                return true;
            }
            return false;
        }
    }
}
