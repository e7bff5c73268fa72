/*
 * Holds a byte-array value to write for a HART service-model symbol. SetValue stores the value and
 * GetSendData sends a copy of its bytes. ParseResponseData accepts a reply only once a value has
 * been set and only when the reply holds more than two bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.Common;
using Welbetor.IA.Dtm.VerificationTool.Common.Hart;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters.Commands
{
    public class WriteServiceModelCommand : HartWriteCommand
    {
        public WriteServiceModelCommand(String symbolId)
            : base(symbolId)
        {
        }

        public DataValue Value { get; set; }

        public override bool SetValue(DataValue value)
        {
            // A null value keeps the earlier one, and the method reports true either way.
            if (value != null)
            {
                Value = value;
            }
            return true;
        }

        public override DataValue GetSendData()
        {
            List<byte> bytes = new List<byte>();
            // Throws NullReferenceException when no value is set or when the value is not a
            // BinaryByteArrayValue.
            bytes.AddRange((Value as BinaryByteArrayValue).Value);
            return new BinaryByteArrayValue(bytes.ToArray());
        }

        public override bool ParseResponseData(DataValue value)
        {
            bool isAvailable = true;
            if (Value != null)
            {
                // A 2-byte reply gives false and a 3-byte reply gives true. The reply's bytes are
                // only checked, not kept.
                BinaryByteArrayValue bb = new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
                if (bb == null)
                    isAvailable = false;

                else if (bb.Value.Count() <= 2)
                    isAvailable = false;
            }
            else
            {
                isAvailable = false;
            }

            return isAvailable;
        }
    }
}
