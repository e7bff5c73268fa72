using System;
using Fdt.Dtm.Functions;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	/// <summary>
	/// EventArguments for the FuntionActionsChangedEvent. Should contain
	/// Data, Which Actions have been added, changed or deleted
	/// </summary>
	public class FunctionActionsChangedEventArgs : EventArgs
	{
	}
}
