/*
 * Request without fields; its type selects the read of the current result number, and the
 * constructor only passes the invoke id to the base.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
     /// <summary>
    /// Represents request message for ReadCurrentResultNo command
    /// </summary>
    [DataContract]
    public sealed class ReadCurrentResultNoRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        public ReadCurrentResultNoRequestMessage(Guid invokeId): base(invokeId)
        {
            
        }
    }
}
