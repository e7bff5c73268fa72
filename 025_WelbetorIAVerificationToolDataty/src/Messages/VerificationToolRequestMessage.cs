/*
 * Abstract base for the verification-tool requests. Its KnownType list lets the data-contract
 * serializer recognise each concrete request when it travels typed as this base class. A new
 * request class must be added to this list before it can be sent that way.
 */
using System.Runtime.Serialization;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [KnownType(typeof(VerificationResultWriteRequestMessage))]
    [KnownType(typeof(ActivateDtmRequestMessage))]
    [KnownType(typeof(LoadFromDatasetRequestMessage))]
    [KnownType(typeof(SaveToDatasetRequestMessage))]
    [KnownType(typeof(ReadDeviceTypeIDRequestMessage))]
    [KnownType(typeof(GetDtmOnlineStateRequestMessage))]
    [KnownType(typeof(VerificationResultReadRequestMessage))]
    [DataContract]
    [KnownType(typeof(ReadParameterRequestMessage))]
    [KnownType(typeof(WriteParameterRequestMessage))]
    public abstract class VerificationToolRequestMessage : AdvanceFunctionRequestMessage
    {
        #region Property

        /// <summary>
        /// Only derived classes can set this. Nothing here assigns it, so it stays null unless a
        /// subclass does.
        /// </summary>
        [DataMember]
        public string RequestId
        {
            get;
            protected set;
        }

        #endregion

    }
}
