/*
 * Wraps an advanced-function response as a DTM response message so it can be carried through
 * data-contract serialization.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.DRS.Service.Datatypes.Messages
{
    /// <summary>
    /// KnownType lets the serializer accept a DRSServiceResponseMessage in place of the declared
    /// AdvanceFunctionResponseMessage.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DRSServiceResponseMessage))]
    public class DRSServiceDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        public DRSServiceDtmResponseMessage(AdvanceFunctionResponseMessage responseMessage)
        {
            ResponseMessage = responseMessage;
        }

        /// <summary>
        /// IsRequired makes deserialization fail when this member is absent.
        /// </summary>
        [DataMember(IsRequired = true)]
        public AdvanceFunctionResponseMessage ResponseMessage { get; set; }
    }
}
