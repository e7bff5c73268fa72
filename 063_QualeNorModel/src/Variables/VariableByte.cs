/*
 * Single-byte unsigned variable. Reads take the first response byte and writes send one byte. Text
 * input is parsed as a byte and checked against the optional ranges inherited from
 * NumericalVariable.
 */
using System;
using System.Linq;

namespace QualeNor.Model.Variables
{
    /// <summary>
    /// 表示byte变量
    /// </summary>
    public class VariableByte : NumericalVariable<byte>
    {
        protected byte localValue;

        public override object Value
        {
            get { return localValue; }
        }

        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            if (byteArray == null || byteArray.Count() < BytesSize)
            {
                throw new VariableInvalidDataException(Resource.Strings.Error_BytesNotEnough);
            }
            // Only byte 0 is used, however large BytesSize is beyond the length check.
            localValue = byteArray[0];
            return true;
        }

        public override byte[] CreateWriteRequest()
        {
            return new byte[1] { localValue };
        }

        protected override string ConvertToDisplayValue()
        {
            string displayValue = localValue.ToString();
            return displayValue;
        }

        protected override bool ConvertToLocalValue(string value)
        {
            try
            {
                // Text outside 0 to 255, non-numeric text or null is caught and reported as false;
                // localValue changes only once parsing succeeds.
                var v = Convert.ToByte(value.ToString());
                localValue = v;
                return this.CheckValueRange(localValue);
            }
            catch
            {
            }
            return false;
        }
    }
}
