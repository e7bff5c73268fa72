/*
 * Wraps an advance-function request from the device in a DTM-level request message for
 * data-contract serialization. The KnownType attributes let the serializer handle the listed
 * request types when one appears where a base type is declared, including the verification
 * request. Both constructors pass the request to the base class, and the second also passes an
 * invoke Guid.
 */
#region Using
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using AdvanceFunctionRequestMessage = Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionRequestMessage;
using VerificationRequestMessage = Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage.VerificationRequestMessage;
#endregion

namespace Welbetor.IA.Dtm.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Verification Tool DTM Request Message Data
    /// </summary>
    [DataContract]
    [KnownType(typeof(AdvFuncRequestMessage))]
    [KnownType(typeof(AdvanceFunctionRequestMessage))]
    [KnownType(typeof(VerificationRequestMessage))]
    [KnownType(typeof(AdvFuncRequestMessage))]
    [KnownType(typeof(AdvFuncDtmRequestMessage))]
    public class VerificationToolDtmRequestMessage : AdvFuncDtmRequestMessage
    {
        /// <summary>
        /// Constructor VerificationToolDtmRequestMessage
        /// </summary>
        /// <param name="message">Request Message from Device</param>
        public VerificationToolDtmRequestMessage(AdvanceFunctionRequestMessage message)
            : base (message)
        {
        }

        /// <summary>
        /// Constructor VerificationToolDtmRequestMessage
        /// </summary>
        /// <param name="invokeId">Invoke Id</param>
        /// <param name="message">Request Message from Device</param>
        public VerificationToolDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage message)
            : base(invokeId, message)
        {
            // Sets Message to the caller's request after the base constructor has run, so this
            // instance ends up holding that exact object. The single-argument constructor leaves
            // this to the base class alone.
            this.Message = message;
        }
    }
}
