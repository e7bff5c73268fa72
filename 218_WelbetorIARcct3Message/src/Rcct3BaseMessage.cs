/*
 * Base request and response types for Rcct3 messages. Their KnownType lists let a DataContract
 * serializer accept the standard and advanced calculation messages wherever one of these base
 * types is declared.
 */
using System.Runtime.Serialization;

using Welbetor.IA.Rcct;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct3.Message.Request;
using Welbetor.IA.Rcct3.Message.Response;

namespace Welbetor.IA.Rcct3.Message
{
    /// <summary>
    /// Without these entries the serializer would reject a derived response that arrives through a
    /// member typed as this base class.
    /// </summary>
    [KnownType(typeof(Rcct3AdvancedCalculationResponseMessage))]
    [KnownType(typeof(Rcct3StandardCalculationResponseMessage))]
    [DataContract]
    public class Rcct3BaseResponseMessage : RcctBaseResponseMessage
    {
        public Rcct3BaseResponseMessage()
        {
        }
    }

    [KnownType(typeof(Rcct3StandardCalculationRequestMessage))]
    [KnownType(typeof(Rcct3AdvancedCalculationRequestMessage))]
    [DataContract]
    public class Rcct3BaseRequestMessage : RcctBaseRequestMessage
    {
        public Rcct3BaseRequestMessage()
        {
        }
    }
}
