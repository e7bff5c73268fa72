using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface.UI
{
  /// <summary>
  /// Interface for creating the user control
  /// </summary>
  public interface IUserControlAgent
  {
    /// <summary>
    /// Create and return the device's user interface.
    /// This call should not return a null value.
    /// </summary>
    /// <returns>User control visible in the user interface</returns>
	object CreateControl();

	/// <summary>
	/// Returns the action provider for the control made by CreateControl, which the frame uses to
	/// list and invoke actions.
	/// </summary>
	IFunctionActionsProvider GetFunctionActionsProvider();
  }
}
