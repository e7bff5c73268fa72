using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Request
{
    /// <summary>
    /// Funcid : 46014
    /// </summary>
    [DataContract]
    public sealed class ReadSIOnlyDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
         /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="invokeId">message id</param>
        public ReadSIOnlyDtmRequestMessage(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
