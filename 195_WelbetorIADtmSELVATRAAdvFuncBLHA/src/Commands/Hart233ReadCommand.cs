/*
 * Defines a HART read command whose request is a caller-supplied list of parameter ID bytes and
 * whose reply passes only if it is a byte array of more than two bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands
{
    public class Hart233ReadCommand : HartReadCommand
    {
        /// <summary>
        /// The list reference is kept, not copied, so edits to the list before GetSendData change
        /// the bytes sent.
        /// </summary>
        public List<Byte> ParameterIds { get; private set; }

        public Hart233ReadCommand(string symbolId, List<Byte> parameterIds)
            : base(symbolId)
        {
            this.ParameterIds = parameterIds;
        }

        /// <summary>
        /// Sends the IDs in list order, one byte each, so the list {3, 7} becomes the payload 0x03
        /// 0x07; a null list throws here.
        /// </summary>
        public override DataValue GetSendData()
        {
            return new BinaryByteArrayValue(ParameterIds.ToArray());
        }

        /// <summary>
        /// Uses the same acceptance rule as the other read commands: it returns the unchanged input
        /// for a byte array of at least three bytes and null for anything else.
        /// </summary>
        public override DataValue ParseResponseData(DataValue value)
        {
            DataValue result = null;
            result = value;
            if (result != null)
            {
                if (value is BinaryByteArrayValue)
                {
                    var array = new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
                    if (array == null)
                    {
                        result = null;
                    }
                    else if (array.Value.Count<Byte>() > 2)
                    {
                    }
                    else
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
