using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands
{
    /// <summary>
    /// This command will be used when need to send parameter Id as part of data to HART functions. 
    /// </summary>
    public class WriteWithParameterIdCommand : HartWriteCommand
    {
        private bool bytesReverse = true;

        public bool BytesReverse
        {
            get { return bytesReverse; }
            private set { bytesReverse = value; }
        }

        /// <summary>
        /// The reverse flag is fixed here, and only this constructor can set BytesReverse.
        /// </summary>
        public WriteWithParameterIdCommand(string symbolId, ushort parameterId, bool reverse = true)
            : base(symbolId)
        {
            this.ParameterId = parameterId;
            this.BytesReverse = reverse;
        }
        public ushort ParameterId { get; private set; }
        public DataValue WriteValue { get; set; }
        /// <summary>
        /// Null leaves WriteValue unchanged and still reports success.
        /// </summary>
        public override bool SetValue(DataValue value)
        {
            if (value != null)
            {
                WriteValue = value;
            }
            return true;
        }

        /// <summary>
        /// The payload is the two-byte parameter id followed by the value bytes, so it is always
        /// two bytes longer than the value.
        /// </summary>
        public override DataValue GetSendData()
        {
            
            List<byte> byteList = new List<byte>();
            //First add the ParameterId. Need to add reverse, since the actual commands also sent in same way.
            byteList.AddRange(BitConverter.GetBytes(this.ParameterId).Reverse().ToArray());

            byte[] byteValue = (WriteValue as BinaryByteArrayValue).Value;
            //  Hot Standby - Master/Slave setting - has different order of Master/Slave and Operation Mode setting. The bytes needs to be reversed before add.
            if (BytesReverse)
                byteList.AddRange(byteValue.Reverse());
            else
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
                    // Any reply of two bytes or fewer fails, even when the device answers.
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
