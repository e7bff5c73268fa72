namespace ServiceCommonUtils {
    /// <summary>
    /// Read path of a VariableDefine entry (its m_nPattern), as BaseDeviceReader.ReadParameters
    /// picks it: a single parameter, a record read through the history keys, or a device memory
    /// read.
    /// </summary>
    public enum ParameterTypes : int {
        SINGLE = 0,
        RECORDBASE = 1,
        SUBVARIABLE = 2,
    }

    /// <summary>
    /// Device data type of a VariableDefine entry (its m_nParamType). Each is cast straight to
    /// TValueType, so each carries the TValueType code its bytes are decoded with; UINT is a 16-bit
    /// count, which the reader decodes (low byte first) into a 32-bit value as it does a UDINT; FLOAT
    /// is the raw 32-bit word of a float read from memory, which the formatter turns into the float.
    /// </summary>
    public enum PTypes : byte {
        UINT = TValueType.VALTYPE_UINT32,
        UDINT = TValueType.VALTYPE_UINT32,
        FLOAT = TValueType.VALTYPE_UINT32,
        REAL = TValueType.VALTYPE_SINGLE,
        STRING = TValueType.VALTYPE_STRING,
        DATE = TValueType.VALTYPE_DATEANDTIME,
    }
}
