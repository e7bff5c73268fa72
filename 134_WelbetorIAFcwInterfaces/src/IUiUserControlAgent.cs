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
	}
}
