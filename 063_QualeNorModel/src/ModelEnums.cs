using System;

using QualeNor.Model.Variables;

namespace QualeNor.Model
{
    /// <summary>
    /// Flags: READ | WRITE (0x03) marks a read-write parameter.
    /// </summary>
    [Flags]
    public enum ParameterAccessibility
    {
        READ = 0x01,
        WRITE = 0x02
    };

    /// <summary>
    /// Flags, so combinations such as Static | NonVolatile are allowed.
    /// </summary>
    [Flags]
    public enum ParameterAttr
    {
        /// <summary>
        /// forecd use of token 0x03 read
        /// </summary>
        Static = 0x01,
        /// <summary>
        /// forced use of token 0x00 read
        /// </summary>
        Dynamic = 0x02,
        /// <summary>
        /// used to enable reading non-volatile parmeters using token 0x73
        /// </summary>
        NonVolatile = 0x04,
    }

    /// <summary>
    /// Byte-sized to match the one-byte display type code.
    /// </summary>
    public enum TDisplayType : byte
    {
        /// <summary>
        /// Uses uiMaxVal,uiMinVal and the real parameter type of uibytesize bytes 
        /// to convert the value of an integer type(scalar) into a float type value.
        /// </summary>
        DISPLAYTYPE_VALUE = 0x00,
        /// <summary>
        /// For list/enumeration types
        /// </summary>
        DISPLAYTYPE_ENUM = 0x01,
    };

    /// <summary>
    /// Byte-sized type codes; each member's trailing comment gives the raw width it implies.
    /// </summary>
    public enum TValueType : byte
    {
        VALTYPE_OBJECT = 0x00,
        VALTYPE_BYTE = 0x01,    // 1 Byte Value
        VALTYPE_SBYTE = 0x02,       // 1 Signed Byte Value
        VALTYPE_UINT16 = 0x03,  // 2 Byte Value
        VALTYPE_UINT32 = 0x04,  // 4 Byte Value
        VALTYPE_SINGLE = 0x05,  // 4 Byte Float Value
        VALTYPE_DOUBLE = 0x06,  // 8 Byte Float Value
        VALTYPE_DATE = 0x07,    // date object
        VALTYPE_STRING = 0x08,  // string object
        VALTYPE_DATEANDTIME = 0x09,
        VALTYPE_TIMEVALUE = 0x0A,   // Time of Day in 100us 
        VALTYPE_BITSTRING = 0x0B,   // Bit String, From LSB to HSB
    };
}
