/*
 * Field-less request whose type alone selects the enabled-state read; the constructor only
 * forwards the invoke id.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// Represents request class for ReadTuhcEnabled command
    /// </summary>
   [DataContract]
    public sealed class ReadTuHCEnabledRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        public ReadTuHCEnabledRequestMessage(Guid invokeId)
            : base(invokeId)
        {

        }
    }
}
