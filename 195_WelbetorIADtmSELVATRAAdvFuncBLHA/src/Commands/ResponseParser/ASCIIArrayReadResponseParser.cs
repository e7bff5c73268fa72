/*
 * Extracts a slice from a binary read response and returns it as a new byte array value, with
 * trailing zero bytes removed. The constructor fixes where the slice starts and how long it is.
 * Parse applies that slice to each response and can reverse the byte order before trimming.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands.ResponseParser
{
    public class ASCIIArrayReadResponseParser : IReadResponseParser
    {
        public int ByteOffset { get; set; }
        public byte ByteSize { get; set; }
        public bool Reverse { get; set; }

        //Constructor
        public ASCIIArrayReadResponseParser(int resStart, byte resLength, bool reverse=true)
        {
            // Two is added to the given start, so resStart 3 makes the slice begin at index 5 of
            // the response bytes.
            ByteOffset = resStart + 2;
            ByteSize = resLength;
            this.Reverse = reverse;
        }
        public DataValue Parse(DataValue value)
        {
            var responseValue = value as BinaryByteArrayValue;
            var resultList = new List<byte>();
            if (Reverse)
            {
                // The bytes are reversed before the trim, so the null stripping below removes
                // zeros that came first in the response.
                resultList = responseValue.Value.Skip(ByteOffset).Take(ByteSize).Reverse().ToList();
            }
            else
            {
                resultList = responseValue.Value.Skip(ByteOffset).Take(ByteSize).ToList();
            }
            //Strip any nulls from the end of string
            while (resultList != null && resultList.Count > 0 && resultList.Last() == '\0')
            {
                // If every byte in the slice is zero, the list empties and an empty array is
                // returned.
                resultList.RemoveAt(resultList.Count - 1);
            }

            return new BinaryByteArrayValue(resultList.ToArray());
        }
    }
}
