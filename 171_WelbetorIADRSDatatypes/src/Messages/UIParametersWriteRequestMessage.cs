namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// This is the UIParametersWriteRequestMessage class.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class UIParametersWriteRequestMessage : DRSRequestMessage
    {       
        /// <summary>
        /// Gets or sets the binary value.
        /// </summary>
        /// <value>The binary value.</value>
        [System.Runtime.Serialization.DataMember]
        public byte[] BinaryValue { get; set; }
    }
}
