namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// This is the UIParametersReadRequestMessage class.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class UIParametersReadRequestMessage : DRSRequestMessage
    {        
    }
}
