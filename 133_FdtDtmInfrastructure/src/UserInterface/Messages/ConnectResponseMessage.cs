namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Response message that is sent from DtmFramework to DtmFunctionControl when the connection could be established
    /// </summary>
    [DataContract]
    public sealed class ConnectResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectResponseMessage"/> class.
        /// </summary>
        /// <param name="errorOccured">
        /// A value indicating whether an error has occured.
        /// </param>
        /// <param name="errorMessage">
        /// An optional error message
        /// </param>
        public ConnectResponseMessage(bool errorOccured = false, string errorMessage = null)
        {
            // Both default, so new ConnectResponseMessage() reports a successful connect with no
            // message.
            this.ErrorOccured = errorOccured;
            // The message is meaningful only when ErrorOccured is true and may be null even then.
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
