/*
 * Builds a HART read request that lists 16-bit parameter IDs, and filters the reply, treating
 * replies of two bytes or fewer as carrying no data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.Common.Hart;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters.Commands
{
	public class Hart211ReadCommand : HartReadCommand
	{
		public List<UInt16> ParameterIds { get; private set; }

		public Hart211ReadCommand(string symbolId, List<UInt16> parameterIds)
			: base(symbolId)
		{
			ParameterIds = parameterIds;
		}

		public override DataValue GetSendData()
		{
			List<byte> bytes = new List<byte>();

			foreach (var item in ParameterIds)
			{
				// BitConverter gives low-order bytes first on a little-endian host, and Reverse
				// flips them. So ID 0x0102 is sent as 01 02.
				bytes.AddRange(BitConverter.GetBytes(item).Reverse());
			}

			return new BinaryByteArrayValue(bytes.ToArray());
		}

		public override DataValue ParseResponseData(DataValue value)
		{
			DataValue dataValue = null;
			dataValue = value;
			if (dataValue != null)
			{
				// The reply must be a BinaryByteArrayValue or this line throws. The original
				// value, not this copy, is what gets returned.
				BinaryByteArrayValue responseData = new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
				if (responseData == null)
				{
					dataValue = null;
				}
				else if (responseData.Value.Count() <= 2)
				{
					// A reply of two bytes or fewer is treated as having no payload, so the method
					// returns null.
					dataValue = null;
				}
			}

			return dataValue;
		}
	}
}
