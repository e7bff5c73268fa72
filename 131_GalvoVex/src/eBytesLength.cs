namespace GalvoVex
{
    /// <summary>
    /// Byte lengths of the fields in the EJX910 HART replies; each name ends in its number of bytes.
    /// </summary>
    public enum eBytesLength
    {
        BYTE_1 = 1,
        WORD_2 = 2,
        DATE_3 = 3,
        INTEGER_3 = 3,
        ASCII_4 = 4,
        FLOAT_4 = 4,
        LONG_4 = 4,
        PACKED_ASC_6 = 6,
        ASCII_6 = 6,
        ASCII_12 = 12,
        ASCII_14 = 14,
        ASCII_15 = 15
    }
}
