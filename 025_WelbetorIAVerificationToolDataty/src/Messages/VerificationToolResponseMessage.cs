/*
 * Abstract base for the verification-tool responses. Its KnownType attributes register each
 * concrete response with the data-contract serializer, so a new response type needs an entry here.
 * ErrorInfo is shared by all the derived responses and stays null unless the sender sets it.
 */
using Fdt.Dtm.DataAccess;
using System.Runtime.Serialization;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [KnownType(typeof(ReadDeviceTypeIDResponseMessage))]
    [KnownType(typeof(GetDtmOnlineStateResponseMessage))]
    [DataContract]
    [KnownType(typeof(WriteParameterResponseMessage))]
    [KnownType(typeof(ActivateDtmResponseMessage))]
    [KnownType(typeof(VerificationResultWriteResponseMessage))]
    [KnownType(typeof(ReadParameterResponseMessage))]
    [KnownType(typeof(LoadFromDatasetResponseMessage))]
    [KnownType(typeof(SaveToDatasetResponseMessage))]
    [KnownType(typeof(VerificationResultReadResponseMessage))]
    public abstract class VerificationToolResponseMessage : AdvanceFunctionResponseMessage
    {
        [DataMember]
        public DataAccessErrorInfo ErrorInfo
        {
            set;
            get;
        }
    }
}
