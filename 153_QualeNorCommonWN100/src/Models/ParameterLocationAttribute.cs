/*
 * Attribute holding a start index and a length, both given to its constructor and settable
 * afterwards.
 */
using System;

namespace QualeNor.Common.WN100.Models
{
    public class ParameterLocationAttribute : Attribute
    {
        public int StartIndex { get; set; }
        public int Length { get; set; }

        public ParameterLocationAttribute(int start, int length)
        {
            StartIndex = start;
            Length = length;
        }
    }
}
