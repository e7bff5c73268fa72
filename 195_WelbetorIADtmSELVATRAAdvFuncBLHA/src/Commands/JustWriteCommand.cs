using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands
{
    /// <summary>
    /// Writes the stored value alone, with no parameter id in front, in HART byte order (the
    /// stored BitConverter bytes reversed). Any reply from the device counts as done.
    /// </summary>
    public class JustWriteCommand : HartWriteCommand
    {
        public JustWriteCommand(string symbolId)
            : base(symbolId)
        {
        }
        public DataValue WriteValue { get; set; }

        /// <summary>
        /// A null value keeps the previous WriteValue and still reports success.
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
            byteList.AddRange((WriteValue as BinaryByteArrayValue).Value.Reverse());
            return new BinaryByteArrayValue(byteList.ToArray());
        }

        public override bool ParseResponseData(DataValue value)
        {
            return value != null;
        }
    }
}
