/*
 * Wraps an advanced-function response message for data-contract transport. The parameterless
 * constructor leaves Message null.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
namespace Welbetor.IA.Dtm.Device.AdvFunc.Datatypes
{
    [DataContract]
    [KnownType(typeof(AdvFuncResponseMessage))]
    public class AdvFuncDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        public AdvFuncDtmResponseMessage()
        {
        }

        public AdvFuncDtmResponseMessage(AdvanceFunctionResponseMessage message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Unlike the request's Message, this member is optional, so a response serialized without
        /// its payload still deserializes.
        /// </summary>
        [DataMember(IsRequired = false)]
        public AdvanceFunctionResponseMessage Message { get; set; }
    }
}
