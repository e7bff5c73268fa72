/*
 * Turns a Hart238Read element into a Hart238ReadCommand; the address text is parsed here and
 * packed into three bytes by the command.
 */
using System;
using System.Xml.Serialization;
using Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.Command;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using System.Globalization;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.xml
{
	public class Hart238Read : Command
	{
		[XmlAttribute("Address")]
		public string Address { get; set; }

		[XmlAttribute("Length")]
		public byte Length { get; set; }

		#region Command Members

		public override Welbetor.IA.Dtm.AdvFunc.Comm.ReadCommand CreateCommand()
		{
			UInt32 address;
			// Prefixed text such as "0x123456" parses as hex 1193046, plain digits as decimal, and
			// failure as 0.
			if (Address.ToUpper().StartsWith("0X"))
			{
				UInt32.TryParse(Address.ToUpper().Replace("0X", ""), NumberStyles.HexNumber, null, out address);
			}
			else
			{
				UInt32.TryParse(Address.ToUpper().Replace("0X", ""), out address);
			}

			return new Hart238ReadCommand(ExecuteCommand, address, Length);
		}

		#endregion
	}
}
