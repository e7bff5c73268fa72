/*
 * Cuts a string value out of a raw HART response and converts it into a string DataValue. The
 * constructor turns a value-relative start into an absolute byte offset. Parse skips to that
 * offset, takes ByteSize bytes, optionally reverses them, and passes them to DataValueConverter.
 * Any exception during parsing ends in a null result.
 */
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using System;
using System.Linq;


namespace Welbetor.IA.Dtm.DPharpTI.Service.BL.HART.Command.ResponseParser
{
    public class HartReadStringResponseParser : IReadResponseParser
    {
        #region IReadResponseParser Member
        public int ByteOffset { get; set; }
        public byte ByteSize { get; set; }
        public bool Reverse { get; set; }
        public bool IsPacedASCIIString { get; set; }

        public HartReadStringResponseParser(int resStart, byte resLength, bool reverse = true, bool isPacedASCIIString = false)
        {
            // Example: resStart 3 gives ByteOffset 5, so the value begins at the sixth byte of the
            // response.
            ByteOffset = resStart + 2; //resStart is the response offset without command and status,+ 2 will shift to value start without command and status
            ByteSize = resLength;
            Reverse = reverse;
            IsPacedASCIIString = isPacedASCIIString;
        }

        public virtual DataValue Parse(DataValue value)
        {
            try
            {
                BinaryByteArrayValue resultValue = value as BinaryByteArrayValue;

                // Example: with response bytes a b c d e f g, ByteOffset 2 and ByteSize 3, the
                // slice is c d e, and reversing it gives e d c. If the response is too short, Take
                // returns fewer bytes rather than throwing.
                if (Reverse)
                {
                    resultValue = new BinaryByteArrayValue(resultValue.Value.Skip(ByteOffset).Take(ByteSize).Reverse().ToArray());
                }
                else
                {
                    resultValue =   new BinaryByteArrayValue( resultValue.Value.Skip(ByteOffset).Take(ByteSize).ToArray());
                }

                // IsPacedASCIIString is passed straight to the converter, so that call decides how
                // the bytes become text.
                return DataValueConverter.ConvertToDataValue(resultValue, Datatype.String, 8, IsPacedASCIIString);
                
            }
            catch (Exception e)
            {
                e.GetType();
            }
            // The caller gets null when the value is not a BinaryByteArrayValue or when conversion
            // throws.
            return null;            
        }

        #endregion
    }
}
