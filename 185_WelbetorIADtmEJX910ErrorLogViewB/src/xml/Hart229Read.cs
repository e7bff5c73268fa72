/*
 * Reads the RecordIndex attribute of a Hart229Read element and builds a Hart229ReadCommand that
 * asks for that record.
 */
using System.Xml.Serialization;
using Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.Command;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.xml
{
	public class Hart229Read : Command
	{
		/// <summary>
		/// Must fit in a byte, 0 to 255.
		/// </summary>
		[XmlAttribute("RecordIndex")]
		public byte RecordIndex
		{
			get;
			set;
		}

		#region Command Members

		public override ReadCommand CreateCommand()
		{
			return new Hart229ReadCommand(this.ExecuteCommand, this.RecordIndex);
		}

		#endregion
	}
}
