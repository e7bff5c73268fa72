/*
 * Maps a SymbolRead element to a SymbolReadCommand created from ExecuteCommand alone, without
 * address or index attributes.
 */
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using System.Xml.Serialization;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.xml
{
	public class SymbolRead : Command
	{
		#region Command Members

		public override Welbetor.IA.Dtm.AdvFunc.Comm.ReadCommand CreateCommand()
		{
			return new Welbetor.IA.Dtm.AdvFunc.Comm.SymbolReadCommand(ExecuteCommand);
		}

		#endregion
	}
}
