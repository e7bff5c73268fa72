namespace ServiceCommonUtils {
    /// <summary>
    /// Byte-sized codes; the numbers are part of the stored format, so reordering or renumbering
    /// members changes what existing data means.
    /// </summary>
    public enum TValueType : byte {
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
        /// <summary>
        /// Report names of the same codes: a text string, a packed ASCII descriptor, a date, a
        /// date and time; a button has no value and is left out of reports.
        /// </summary>
        ttBSTR = VALTYPE_STRING,
        ttDesc = VALTYPE_PACKEDASCII,
        ttDate = VALTYPE_DATE,
        ttTime = VALTYPE_DATEANDTIME,
        ttButton = 14,
    }
}
