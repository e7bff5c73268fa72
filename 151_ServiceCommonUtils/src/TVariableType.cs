using System;

namespace ServiceCommonUtils {
    /// <summary>
    /// Type of Prinzipal Variables
    /// </summary>
    public enum TVariableType : byte {
        /// <summary>
        /// Byte-sized; zero means default, so an unset field reads as VARIABLETYPE_DEFAULT.
        /// </summary>
        VARIABLETYPE_DEFAULT = 0,
        VARIABLETYPE_ENUMERATION = 1,
        VARIABLETYPE_BITENUMERATION = 2,
    } ;
}
