/*
 * Converts a Hart220Read element into a Hart220ReadCommand, parsing the Address attribute text
 * into a number.
 */
using System;
using System.Xml.Serialization;
using Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.Command;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

using System.Globalization;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.xml
{
	public class Hart220Read : Command
	{
		[XmlAttribute("Address")]
		public string Address { get; set; }
		[XmlAttribute("Length")]
		public byte Length { get; set; }
		#region Command Members

		/// <summary>
		/// Create Read Command
		/// </summary>
		/// <returns></returns>
		public override Welbetor.IA.Dtm.AdvFunc.Comm.ReadCommand CreateCommand()
		{
			UInt32 address;
			// The prefix test is case-insensitive: "0X2C" and "0x2c" both parse as hex 44, "44" as
			// decimal; unparsable text yields 0 because TryParse sets its output to zero on
			// failure.
			if (Address.ToUpper().StartsWith("0X"))
			{
				UInt32.TryParse(Address.ToUpper().Replace("0X", ""), NumberStyles.HexNumber, null, out address);
			}
			else
			{
				UInt32.TryParse(Address.ToUpper().Replace("0X", ""), out address);
			}

			return new Hart220ReadCommand(ExecuteCommand,address,Length);
		}

		#endregion
	}
}
