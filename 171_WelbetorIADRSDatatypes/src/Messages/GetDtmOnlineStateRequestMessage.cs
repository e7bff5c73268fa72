namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// This is the GetDtmOnlineStateRequestMessage class.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]    
    public class GetDtmOnlineStateRequestMessage : DRSRequestMessage
    {
    }
}
