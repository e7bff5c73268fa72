/*
 * Creates a Hart222ReadCommand from a Hart222Read element, with Length and ExecuteCommand passed
 * across as they are.
 */
using System;
using System.Xml.Serialization;
using Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.Command;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using System.Globalization;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.xml
{
	public class Hart222Read :Command
	{
		[XmlAttribute("Address")]
		public string Address { get; set; }

		[XmlAttribute("Length")]
		public byte Length { get; set; }
		#region Command Members

		public override Welbetor.IA.Dtm.AdvFunc.Comm.ReadCommand CreateCommand()
		{
			UInt32 address;
			// Hex only with a 0x prefix, e.g. "0x10" is 16 and "10" is ten; a failed parse gives
			// 0, and a missing Address throws.
			if (Address.ToUpper().StartsWith("0X"))
			{
				UInt32.TryParse(Address.ToUpper().Replace("0X", ""), NumberStyles.HexNumber, null, out address);
			}
			else
			{
				UInt32.TryParse(Address.ToUpper().Replace("0X", ""), out address);
			}
			return new Hart222ReadCommand(ExecuteCommand, address, Length);
		}

		#endregion
	}
}
