/*
 * Holds a caller-supplied byte array value and sends it unchanged as the payload of a HART write.
 * SetValue stores the value, and GetSendData copies its bytes into a fresh array.
 * ParseResponseData judges the reply by its length alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands
{
    public class Write232Command : HartWriteCommand
    {
        public Write232Command(string symbolId)
            : base(symbolId)
        {
        }
        public DataValue WriteValue { get; set; }

        public override bool SetValue(DataValue value)
        {
            // A null value is ignored and the earlier WriteValue is kept, yet the call still
            // returns true.
            if (value != null)
            {
                WriteValue = value;
            }
            return true;
        }

        public override DataValue GetSendData()
        {
            List<byte> byteList = new List<byte>();
            // WriteValue must already hold a BinaryByteArrayValue when this runs.
            byte[] byteValue = (WriteValue as BinaryByteArrayValue).Value;

            byteList.AddRange(byteValue);
            return new BinaryByteArrayValue(byteList.ToArray());
        }
        public override bool ParseResponseData(DataValue value)
        {
            bool result = true;
            if (value != null)
            {
                BinaryByteArrayValue response = new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
                if (response == null)
                {
                    result = false;
                }
                else
                {
                    // A null reply, or one of two bytes or fewer, counts as failure; a reply of
                    // three or more bytes counts as success.
                    if (response.Value.Count() <= 2)
                    {
                        result = false;
                    }
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
