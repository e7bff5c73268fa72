using System;

namespace Welbetor.IA.Fcw.Calculations.Datatypes.Parameter
{
    /// <summary>
    /// The data type of a parameter value
    /// </summary>
    public enum ParameterDataValueType
    {
        /// <summary>
        /// Implicit values run from 0 to 8 in declaration order, so inserting or reordering members
        /// shifts every later number.
        /// </summary>
        ByteArray,

        DatatypeInfo,

        /// <summary>
        /// Value 2.
        /// </summary>
        Double,
        Enumerator,

        Float,

        Integer,

        Long,

        /// <summary>
        /// Value 7.
        /// </summary>
        String,

        /// <summary>
        /// Value 8, the last member.
        /// </summary>
        UInt
    }
}
