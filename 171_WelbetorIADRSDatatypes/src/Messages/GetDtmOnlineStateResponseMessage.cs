namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// This is the GetDtmOnlineStateResponseMessage class.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class GetDtmOnlineStateResponseMessage : DRSResponseMessage
    {
        /// <summary>
        /// Gets or sets a value indicating whether [DTM is online].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [DTM is online]; otherwise, <c>false</c>.
        /// </value>
        [System.Runtime.Serialization.DataMember]
        public bool DtmIsOnline { get; set; }

    }
}
