using System.Collections.Generic;
using Fdt.Dtm.Functions;
using Welbetor.IA.Fcw.Datatypes.Actions;

namespace Welbetor.IA.Fcw.Interfaces
{
	/// <summary>
	/// UI side control-related interface
	/// </summary>
	public interface IUiUserControlAgent
	{
		/// <summary>
		/// Function provider acquisition
		/// </summary>
		IFunctionProvider GetFunctionProvider();

		/// <summary>
		/// UI user control generation
		/// </summary>
		object CreateControl();

		/// <summary>
		/// Hands the UI the standard and custom actions that are offered to the frame at this moment
		/// </summary>
		void SetCurrentActions(IEnumerable<StandardActionItem> standardActions, IEnumerable<FcwApplicationSpecificActionItem> customActions);
	}
}
