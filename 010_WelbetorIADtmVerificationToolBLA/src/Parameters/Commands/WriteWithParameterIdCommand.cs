/*
 * Prepares a HART write whose payload is prefixed with a 16-bit parameter ID. Callers store the
 * value through SetValue. GetSendData emits the ID followed by the payload bytes, which may be
 * reversed. ParseResponseData treats replies longer than two bytes as success.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Welbetor.IA.Dtm.VerificationTool.Common.Hart;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters.Commands
{
    public class WriteWithParameterIdCommand : HartWriteCommand
    {
        public bool BytesReverse
        {
            get { return bytesReverse; }
            private set { bytesReverse = value; }
        }
        /// <summary>
        /// Defaults to reversing, the same as the constructor's default.
        /// </summary>
        private bool bytesReverse = true;

        public WriteWithParameterIdCommand(string symbolId, ushort parameterId, bool reverse = true)
            : base(symbolId)
        {
            ParameterId = parameterId;
            BytesReverse = reverse;
        }

        public ushort ParameterId
        {
            get;
            private set;
        }

        public DataValue Value { get; set; }

        public override bool SetValue(DataValue value)
        {
            // SetValue always reports true. A null value is ignored and keeps any earlier Value.
            if (value != null)
            {
                Value = value;
            }
            return true;
        }

        public override DataValue GetSendData()
        {
            List<byte> bytes = new List<byte>();

            // The ID goes high byte first on a little-endian host. For example, 0x0123 is sent as
            // 01 23.
            bytes.AddRange(BitConverter.GetBytes(this.ParameterId).Reverse().ToArray());
            byte[] arr = (Value as BinaryByteArrayValue).Value;
            // The payload must be a BinaryByteArrayValue. When BytesReverse is true its byte order
            // is flipped, so 0A 0B is sent as 0B 0A.
            bytes.AddRange((this.BytesReverse) ? arr.Reverse() : arr);

            return new BinaryByteArrayValue(bytes.ToArray());
        }

        public override bool ParseResponseData(DataValue value)
        {
            bool isSucceed = true;

            // With no value set, the write counts as failed whatever the reply says.
            if (Value != null)
            {
                // The reply must be a BinaryByteArrayValue or this line throws.
                BinaryByteArrayValue responseData = new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
                if (responseData == null)
                {
                    isSucceed = false;
                }
                else if (responseData.Value.Count() <= 2)
                {
                    // A reply of two bytes or fewer is treated as a failed write.
                    isSucceed = false;
                }
            }
            else
            {
                isSucceed = false;
            }

            return isSucceed;
        }
    }
}
