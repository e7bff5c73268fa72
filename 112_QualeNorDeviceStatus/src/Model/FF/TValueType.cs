/*
 * Byte-sized codes for the data type of a value, each given an explicit number from 0 to 14.
 */
namespace QualeNor.DeviceStatus.Model.FF
{
    public enum TValueType : byte
    {
        VALTYPE_OBJECT = 0,
        VALTYPE_BYTE = 1,
        VALTYPE_INT16 = 2,
        VALTYPE_INT32 = 3,
        VALTYPE_INT64 = 4,
        VALTYPE_UINT16 = 5,
        VALTYPE_UINT32 = 6,
        VALTYPE_SINGLE = 7,
        VALTYPE_DOUBLE = 8,
        VALTYPE_DATE = 9,
        VALTYPE_STRING = 10,
        VALTYPE_PACKEDASCII = 11,
        VALTYPE_BYTEARRAY = 12,
        VALTYPE_DATEANDTIME = 13,
        VALTYPE_BITSTRING = 14,
    }
}
