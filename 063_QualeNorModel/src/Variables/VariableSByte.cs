using System;
using System.Linq;
using QualeNor.Model.Resource;

namespace QualeNor.Model.Variables
{
    /// <summary>
    /// Signed one-byte parameter; the device byte is reinterpreted as two's complement.
    /// </summary>
    public class VariableSByte : NumericalVariable<SByte>
    {
        protected SByte localValue;

        /// <summary>
        /// Variable value in the raw data type
        /// </summary>
        public override object Value
        {
            get { return localValue; }
        }

        /// <summary>
        /// Translate the received byte array to local value in raw data type and store the result in the localValue
        /// </summary>
        /// <param name="byteArray">Received byte array from the device</param>
        /// <returns>Translate result</returns>
        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            // Only BytesSize is checked, but only the first byte is used.
            if (null == byteArray || byteArray.Count() < this.BytesSize)
            {
                throw new VariableInvalidDataException(Strings.Error_BytesNotEnough);
            }
            // Byte 0xFF becomes -1 and 0x80 becomes -128.
            localValue = (SByte)byteArray[0];
            return true;
        }

        /// <summary>
        /// Create the write request byte array of the variable 'value'
        /// </summary>
        /// <returns></returns>
        public override byte[] CreateWriteRequest()
        {
            // The write request is always one byte, whatever BytesSize is.
            return new byte[] { (byte)this.localValue };
        }

        /// <summary>
        /// Translate the local value in raw data type to the display value in String type
        /// </summary>
        /// <returns></returns>
        protected override string ConvertToDisplayValue()
        {
            return this.localValue.ToString();
        }

        /// <summary>
        /// Translate the input value in String type to local value in raw data type and store the result in the localValue
        /// </summary>
        /// <param name="value">The input value in String type to be translated</param>
        /// <returns>translate result</returns>
        protected override bool ConvertToLocalValue(string value)
        {
            try
            {
                // Parse errors and overflow (e.g. "200") are caught and reported as false, but a
                // null string also lands there.
                this.localValue = Convert.ToSByte(value.ToString());
                // localValue is already overwritten when the range check fails.
                return this.CheckValueRange(this.localValue);
            }
            catch { }
            return false;
        }
    }
}
