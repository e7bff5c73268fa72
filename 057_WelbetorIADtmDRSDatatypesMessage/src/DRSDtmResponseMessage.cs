/*
 * Wraps an advance-function response in a data-contract message for serialized transfer; unlike
 * the request message, its constructor passes no invoke id to the base class.
 */
using System.Runtime.Serialization;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;


namespace Welbetor.IA.Dtm.DRS.Datatypes.Messages
{
    /// <summary>
    /// KnownType lets a DRSResponseMessage instance travel as the ResponseMessage value.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Welbetor.IA.DRS.Datatypes.Messages.DRSResponseMessage))]
    public class DRSDtmResponseMessage: AdvancedFunctionDtmResponseMessage
    {
        public DRSDtmResponseMessage(AdvanceFunctionResponseMessage responseMessage)
        {
            this.ResponseMessage = responseMessage;
        }
        /// <summary>
        /// Data without this member is rejected on deserialization.
        /// </summary>
        [DataMember(IsRequired = true)]
        public AdvanceFunctionResponseMessage ResponseMessage { get; set; }
    }
}
