using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Event message is sent, if <see cref="IDtmOperationSubscription.UseOfOnlineFunctionAllowed" /> changes.
    /// </summary>
    [DataContract]
    public sealed class UseOfOnlineFunctionAllowedMessage : DtmEventMessage
    {
        /// <summary>
        /// ErrorMessage is set to an empty string, never null, and IsCommunicationAllowed and
        /// DevTypeChkResult keep their default values.
        /// </summary>
        public UseOfOnlineFunctionAllowedMessage(bool isAllowed)
            : base(true)
        {
            IsAllowed = isAllowed;
            this.ErrorMessage = string.Empty;
        }

        /// <summary>
        /// Constructor for this message that also contains a InfoCmd status message.
        /// </summary>
        /// <param name="isAllowed">Is the use of online functions allowed?</param>
        /// <param name="errorMessage">The error message containing the InfoCmd status information,
        /// i.e. why the use of online function is not allowed. Is available, if <see cref="IsAllowed"/> is false,
        /// otherwise in may be <c>null</c> or a string in length 0 (<see cref="string.Empty"/>.</param>
        public UseOfOnlineFunctionAllowedMessage(bool isCommunicationAllowed, bool isAllowed, string errorMessage, DeviceTypeCheckResult devTypeChkResult)
            : base(true)
        {
            // Unlike the short constructor, errorMessage is stored as given, so null is possible.
            // When isAllowed is false it is expected to hold the reason.
            IsAllowed = isAllowed;
            ErrorMessage = errorMessage;
            // This flag is separate from isAllowed, so a receiver must check both rather than
            // infer one from the other.
            IsCommunicationAllowed = isCommunicationAllowed;
            DevTypeChkResult = devTypeChkResult;
        }

        /// <summary>
        /// Is the use of online functions allowed?
        /// </summary>
        [DataMember]
        public bool IsAllowed { get; set; }
        /// <summary>
        /// The error message containing the InfoCmd status information,
        /// i.e. why the use of online function is not allowed. Is available, if <see cref="IsAllowed"/> is false,
        /// otherwise in may be <c>null</c> or a string in length 0 (<see cref="string.Empty"/>.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Is the device in control of DTM ?
        /// </summary>
        [DataMember]
        public bool IsCommunicationAllowed { get; set; }
        /// <summary>
        /// The device check result 
        /// </summary>
        [DataMember]
        public DeviceTypeCheckResult DevTypeChkResult { get; set; }
    }
}
