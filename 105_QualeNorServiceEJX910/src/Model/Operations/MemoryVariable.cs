using System;
using System.Linq;

using QualeNor.Model;
using QualeNor.Model.Variables;
using QualeNor.Service.EJX910.Resource;

namespace QualeNor.Service.EJX910.Model.Operations
{
    /// <summary>
    /// Memory Variable Class
    /// </summary>
    public class MemoryVariable : Variable
    {
        /// <summary>
        /// The _parameter
        /// </summary>
        ParameterInfo _parameter = new ParameterInfo(-1, "read_memory_data", "STB", "TEST_4", "", TValueType.VALTYPE_UINT32, 4, true,
            ":X", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE);
        /// <summary>
        /// The local value
        /// </summary>
        uint localValue = 0;
        /// <summary>
        /// The length
        /// </summary>
        int length = 4;

        /// <summary>
        /// Gets or sets the parameter information.
        /// </summary>
        /// <value>The parameter information.</value>
        public override ParameterInfo ParameterInfo
        {
            // Fixed metadata; the setter ignores assignment, so the base class can never swap it
            // out.
            get { return _parameter; }
            set {  }
        }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public int Length
        {
            get { return length; }
            set
            {
                // Only 1 to 4 bytes fit in the 32-bit holder; anything else throws rather than
                // clamping.
                if (value >= 1 && value <= 4)
                {
                    this.length = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Length");
                }
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public override object Value
        {
            get
            {
                return localValue;
            }
        }

        /// <summary>
        /// Converts the local value to display value.
        /// </summary>
        /// <returns></returns>
        protected override string ConvertToDisplayValue()
        {
            uint temp = 0;
            // Read bytes are stored left-aligned in the top bits, so shorter reads shift down.
            // Example: length 2 with bytes 12 34 stores 0x12340000 and shows "1234".
            switch (length)
            {
                case 1:
                    temp = (localValue & 0xff000000) >> 24;
                    break;
                case 2:
                    temp = (localValue & 0xffff0000) >> 16;
                    break;
                case 3:
                    temp = (localValue & 0xffffff00) >> 8;
                    break;
                default:
                    temp = localValue;
                    break;
            }

            // Pads to two hex digits per byte, e.g. length 3 gives format X6.
            return string.Format("{0:X" + (Length * 2).ToString() + "}", temp);
        }

        /// <summary>
        /// Creates the write request.
        /// </summary>
        /// <returns></returns>
        public override byte[] CreateWriteRequest()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Converts the local value to byte array value.
        /// </summary>
        /// <param name="byteArray">The byte array.</param>
        /// <returns></returns>
        /// <exception cref="VariableInvalidDataException"></exception>
        /// <exception cref="System.ArgumentException">parameter byte length should be within [1,4]</exception>
        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            // Fewer bytes than Length is treated as bad data; extra bytes are ignored.
            if (byteArray == null || byteArray.Count() < Length)
            {
                throw new VariableInvalidDataException(Strings.Error_BytesNotEnough);
            }

            switch (Length)
            {
                case 1:
                    // The first byte is the most significant, independent of machine byte order.
                    localValue = ((uint)byteArray[0]) << 24;
                    break;
                case 2:
                    localValue = (((uint)byteArray[0]) << 24) + (((uint)byteArray[1]) << 16);
                    break;
                case 3:
                    localValue = (((uint)byteArray[0]) << 24) + (((uint)byteArray[1]) << 16) + (((uint)byteArray[2]) << 8);
                    break;
                case 4:
                    // Only the full 4-byte read fills the low byte; shorter lengths leave the
                    // lower bits zero.
                    localValue = (((uint)byteArray[0]) << 24) + (((uint)byteArray[1]) << 16) + (((uint)byteArray[2]) << 8) + byteArray[3];
                    break;
                default:
                    throw new ArgumentException("parameter byte length should be within [1,4]");
            }

            return true;
        }

        /// <summary>
        /// Converts the local value to string value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        protected override bool ConvertToLocalValue(string value)
        {
            try
            {
                // Parsed as hex and stored left-aligned like read bytes; any parse failure just returns false.
                localValue = Convert.ToUInt32(value, 16) << ((4 - Length) * 8);
                return true;
            }
            catch
            {
            }
            return false;
        }


    }
}
