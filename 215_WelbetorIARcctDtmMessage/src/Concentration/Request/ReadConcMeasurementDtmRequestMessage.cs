/*
 * Sealed request with no payload of its own; it carries only the invoke id passed to the base
 * constructor.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Request
{
    [DataContract]
    public sealed class ReadConcMeasurementDtmRequestMessage
        : AdvancedFunctionDtmRequestMessage
    {
        public ReadConcMeasurementDtmRequestMessage(Guid invokeId)
            : base(invokeId) { }
    }
}
