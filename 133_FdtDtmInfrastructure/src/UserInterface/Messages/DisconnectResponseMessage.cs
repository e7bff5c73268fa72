namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response message that is sent from DtmFramework to DtmFunctionControl when a connection has been released
    /// </summary>
    [DataContract]
    public sealed class DisconnectResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisconnectResponseMessage"/> class.
        /// </summary>
        /// <param name="errorOccured">
        /// A value indicating if an error has occured.
        /// </param>
        /// <param name="errorMessage">
        /// An optional error message.
        /// </param>
        public DisconnectResponseMessage(bool errorOccured = false, string errorMessage = null)
        {
            // Both default, so a bare DisconnectResponseMessage reports a release without error.
            this.ErrorOccured = errorOccured;
            // The message may be null even when an error is flagged.
            this.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Gets a value indicating whether an error has occured.
        /// </summary>
        [DataMember]
        public bool ErrorOccured { get; set; }

        /// <summary>
        /// Gets an optional error message.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
