namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// This is the UIParametersReadResponseMessage class.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class UIParametersReadResponseMessage : DRSResponseMessage
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is succeed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is succeed; otherwise, <c>false</c>.
        /// </value>
        [System.Runtime.Serialization.DataMember]
        public bool IsSucceed { get; set; }

        /// <summary>
        /// Gets or sets the binary value.
        /// </summary>
        /// <value>The binary value.</value>
        [System.Runtime.Serialization.DataMember]
        public byte[] BinaryValue { get; set; }

    }
}
