/*
 * Vector element kinds stored as ushort; the values are not contiguous: 0, 1, 5, 6.
 */
namespace Welbetor.Dds.Hart
{
    using System;

    [Serializable]
    public enum VectorType : ushort
    {
        CONSTANT = 0,
        REFERENCE = 1,
        FLOATING = 5,
        STRING = 6
    }
}
