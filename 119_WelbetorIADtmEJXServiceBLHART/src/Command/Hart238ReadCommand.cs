/*
 * Builds a read command whose request is eight bytes: a 24-bit address, a length byte, then four
 * zero bytes. Responses are filtered by the same rule as the 231 command: a byte array longer than
 * two bytes is returned as given, and anything else gives null. Address and Length stay settable
 * after construction, so GetSendData uses their values at the time it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.AdvFunc.Comm;

namespace Welbetor.IA.Dtm.EJX.Service.BL.HART.Command
{
    public class Hart238ReadCommand : HartReadCommand
    {
        public uint Address { get; set; }
        public byte Length { get; set; }
        public Hart238ReadCommand(string symbolId, uint address ,byte length)
            : base(symbolId)
        {
            this.Address = address;
            this.Length = length;
        }

        public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue GetSendData()
        {

            var bytes = new List<byte>();
            // BitConverter.GetBytes uses the machine's byte order. On a little-endian machine the
            // first three bytes reversed give the low 24 bits, most significant first: 0x00123456
            // is sent as 12 34 56, and the top byte is dropped.
            bytes.AddRange(BitConverter.GetBytes(Address).Take(3).Reverse());
            bytes.Add(this.Length);
            // Four zero bytes pad the request to eight bytes in total.
            bytes.AddRange(new byte[4]);

            return new BinaryByteArrayValue(bytes.ToArray());
        }

        //
        // Summary:
        //     Parses the response data of the command into a datatype.
        //
        // Parameters:
        //   value:
        //     The value to parse.
        //
        // Returns:
        //     The parsed value.
        public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue ParseResponseData(DataValue value)
        {

            DataValue result = null;
            result = value;
            if (result != null)
            {
                // Any result other than a byte array, or one of two bytes or fewer, is turned into
                // null.
                var binaryByteArrayValue = value as BinaryByteArrayValue;
                if (binaryByteArrayValue != null)
                {
                    var bytes = new BinaryByteArrayValue(binaryByteArrayValue.Value);
                    if (bytes == null)
                    {
                        result = null;
                    }
                    else if (bytes.Value.Count() <= 2)
                    {
                        result = null;
                    }
                }
                else
                {
                    result = null;
                }
            }
            return result;
        }
    }
}
