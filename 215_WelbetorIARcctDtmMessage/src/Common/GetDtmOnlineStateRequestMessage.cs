using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Common
{
    /// <summary>
    /// Define GetDtmOnlineStateRequestMessage request object
    /// </summary>
    [DataContract]
    public class GetDtmOnlineStateRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="invokeID">message identity id</param>
        public GetDtmOnlineStateRequestMessage(Guid invokeID)
            : base(invokeID)
        {
        }
    }
}
