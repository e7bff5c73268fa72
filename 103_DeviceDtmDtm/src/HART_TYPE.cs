namespace DeviceDtm.Dtm
{
    /// <summary>
    /// HART variable types as the DD engine reports them in type_size.type; the numbers are those
    /// of Welbetor.Dds.Hart.ValueType.
    /// </summary>
    public enum HART_TYPE : uint
    {
        HT_INTEGER = 2,
        HT_UNSIGNED = 3,
        HT_FLOAT = 4,
        HT_DOUBLE = 5,
        HT_ENUM = 6,
        HT_BIT_ENUM = 7,
        /// <summary>
        /// An INDEX variable: an unsigned number that selects an entry of an array.
        /// </summary>
        HT_UNSIGNED_ENUM = 8,
        HT_ASCII = 9,
        HT_PACKED_ASCII = 10,
        HT_DATE = 13,
        HT_BOOLEAN = 21,
    }
}
