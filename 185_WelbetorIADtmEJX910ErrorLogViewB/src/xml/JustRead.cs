/*
 * Maps a JustRead element to a JustReadCommand built from ExecuteCommand alone, with no address or
 * index.
 */
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands;

namespace Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.xml
{
	public class JustRead : Command
	{
		#region Command Members

		public override ReadCommand CreateCommand()
		{
			return new JustReadCommand(ExecuteCommand);
		}

		#endregion
	}
}
