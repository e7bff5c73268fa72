namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// This is the TankCheckResponseMessage class.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class TankCheckResponseMessage : DRSResponseMessage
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
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        [System.Runtime.Serialization.DataMember]
        public string ErrorMessage { get; set; }
    }
}
