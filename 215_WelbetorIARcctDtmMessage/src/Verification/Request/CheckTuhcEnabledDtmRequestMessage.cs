/*
 * Request carrying a MaxTimeOut integer beside the invoke id; the private setter keeps the value
 * fixed once built.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    [DataContract]
    public class CheckTuhcEnabledDtmRequestMessage
        : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Gets the time out
        /// </summary>
        [DataMember]
        public int MaxTimeOut { get; private set; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="invokeId"></param>
        /// <param name="maxTimeOut"></param>
        public CheckTuhcEnabledDtmRequestMessage(Guid invokeId, int maxTimeOut = 0)
            : base(invokeId)
        {
            // maxTimeOut defaults to 0 when omitted; this class neither checks nor interprets the
            // value.
            this.MaxTimeOut = maxTimeOut;
        }
    }
}
