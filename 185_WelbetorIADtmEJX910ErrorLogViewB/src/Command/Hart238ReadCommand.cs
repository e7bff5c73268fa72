/*
 * Builds an eight-byte HART read request from an address and a length, and passes the reply
 * through only when it is a byte array of more than two bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.Command
{
	public class Hart238ReadCommand : Welbetor.IA.Dtm.AdvFunc.Comm.Hart.HartReadCommand
	{
		public UInt32 Address { get; set; }
		public byte Length { get; set; }

		public Hart238ReadCommand(String symbolId, UInt32 address,byte length)
			: base(symbolId)
		{
			this.Address=address;
			this.Length=length;
		}
          
		public override Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue GetSendData()
		{
			List<byte> datalist = new List<byte>();
			// On a little-endian host 0x00123456 gives 56 34 12 00; three bytes reversed yield 12
			// 34 56, most significant first, with the top byte dropped.
			datalist.AddRange(BitConverter.GetBytes(Address).Take(3).Reverse());
			datalist.Add(Length);
			// Zero padding; Length 16 makes the request 12 34 56 10 00 00 00 00.
			datalist.AddRange(new byte[4]);
			return new BinaryByteArrayValue(datalist.ToArray());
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
