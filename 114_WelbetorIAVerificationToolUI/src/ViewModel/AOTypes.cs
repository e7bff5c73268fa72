namespace Welbetor.IA.VerificationTool.UI.ViewModel {
    /// <summary>
    /// AO1 = 0, AO2 = 1.
    /// </summary>
    public enum AOTypes {
        AO1,
		AO2
	}
}
