namespace Welbetor.IA.Dtm.Interface.Communication {
	/// <summary>
    /// Enumeration for the last communication through
    /// </summary>
	public enum CommunicationProtocol { HART, FF, PB };
}
