/*
 * Describes a HART read whose request is one byte taken from Address; the reply is handed back
 * only when it is a byte array of more than two bytes, and null comes back for anything else.
 */
using System;
using System.Linq;

using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.Command
{
	public class Hart208ReadCommand:Welbetor.IA.Dtm.AdvFunc.Comm.Hart.HartReadCommand
	{
		public UInt32 Address { get; set; }
		public byte Length { get; set; }

		public Hart208ReadCommand(String symbolId,UInt32 address,byte length)
			: base(symbolId)
		{
			this.Address=address;
			Length=length;
		}
          
		public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue GetSendData()
		{
			
			// The cast keeps only the low eight bits, so an address of 0x1234 is sent as 0x34.
			return new BinaryByteArrayValue(new byte[]{(byte)Address});
		}

		public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue ParseResponseData(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value)
		{
			DataValue rtn = null;
			rtn = value;
			if (rtn != null)
			{
				if(value is BinaryByteArrayValue)
				{
					var databuff = new BinaryByteArrayValue((value as BinaryByteArrayValue).Value);
					if(databuff==null)
					{
						rtn = null;
					}
					else if(databuff.Value.Count()<=2)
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
