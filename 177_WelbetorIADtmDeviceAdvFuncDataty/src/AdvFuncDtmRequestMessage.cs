/*
 * Wraps an advanced-function request message in a data-contract envelope that carries an invoke
 * identifier. A new Guid is generated when the caller supplies none.
 */
using System;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;


namespace Welbetor.IA.Dtm.Device.AdvFunc.Datatypes
{
    [DataContract]
    [KnownType(typeof(AdvFuncRequestMessage))]
    public class AdvFuncDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Each request built here gets its own freshly generated invoke id.
        /// </summary>
        public AdvFuncDtmRequestMessage(AdvanceFunctionRequestMessage message)
            : this(System.Guid.NewGuid(), message)
        {
        }

        public AdvFuncDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage message)
            : base(invokeId)
        {
            this.Message = message;
        }

        /// <summary>
        /// With IsRequired set, deserialization throws if the incoming data lacks this member.
        /// </summary>
        [DataMember(IsRequired = true)]
        public AdvanceFunctionRequestMessage Message { get; set; }
    }
}
