/*
 * Requests one log record by sending RecordIndex as the sole request byte, and returns the device
 * reply unchanged when it is a byte array longer than two bytes, or null otherwise.
 */
using System;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.Command
{
	public class Hart229ReadCommand : HartReadCommand
	{
		/// <summary>
		/// Set once by the constructor; the full byte range 0 to 255 goes out as is.
		/// </summary>
		public byte RecordIndex { get; private set; }
		public Hart229ReadCommand(string symbolId, byte recordIndex)
			: base(symbolId)
		{
			this.RecordIndex = recordIndex;
		}
		public override DataValue GetSendData()
		{
			return new BinaryByteArrayValue(new byte[] { this.RecordIndex });
		}
		public override DataValue ParseResponseData(DataValue value)
		{
			DataValue rtn = null;
			rtn = value;
			if (rtn != null)
			{
				if (value is BinaryByteArrayValue)
				{
					var databuff = new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
					if (databuff == null)
					{
						rtn = null;
					}
					else if (databuff.Value.Count() <= 2)
					{
						rtn = null;
					}
				}
				else
				{
					rtn = null;
				}
			}
			return rtn;
		}
	}
}
