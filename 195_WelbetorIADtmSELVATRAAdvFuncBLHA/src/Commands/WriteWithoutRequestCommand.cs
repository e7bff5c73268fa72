/*
 * Sends a caller-supplied byte array as a HART write payload with its byte order reversed. A reply
 * is accepted only when it holds more than two bytes. SetValue must store a byte array value
 * before GetSendData runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands
{
    public class WriteWithoutRequestCommand : HartWriteCommand
    {
        public WriteWithoutRequestCommand(string symbolId)
            : base(symbolId)
        {
        }
        public DataValue WriteValue { get; set; }
        /// <summary>
        /// Returns true even when a null value is ignored and the earlier WriteValue is kept.
        /// </summary>
        public override bool SetValue(DataValue value)
        {
            if (value != null)
            {
                WriteValue = value;
            }
            return true;
        }

        public override DataValue GetSendData()
        { 
            List<byte> byteList = new List<byte>();
            byte[] byteValue = (WriteValue as BinaryByteArrayValue).Value;

            byteList.AddRange(byteValue);
            // The bytes go out last to first, so a stored value of 01 02 03 is sent as 03 02 01.
            return new BinaryByteArrayValue(byteList.ToArray().Reverse().ToArray());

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
                    // A reply of two or fewer bytes, like a null reply, makes the write count as
                    // failed.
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
