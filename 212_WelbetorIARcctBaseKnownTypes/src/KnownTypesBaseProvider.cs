/*
 * Supplies two fixed lists of message types, one of request classes and one of response classes,
 * each holding the Rcct3 base type and the Rcct4 base, advanced and standard calculation types.
 */
namespace Welbetor.IA.Rcct.BaseKnownTypes
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Rcct3.Message;
    using Welbetor.IA.Rcct4.Message;
    using Welbetor.IA.Rcct4.Message.Request;
    using Welbetor.IA.Rcct4.Message.Response;

    public sealed class KnownTypesBaseProvider
    {
        public KnownTypesBaseProvider()
        {
        }

        public IEnumerable<Type> GetRequestKnownTypes()
        {
            // A new list is built on every call, so a caller that casts and changes the result
            // does not affect later calls.
            return new List<Type>
            {
                typeof(Rcct3BaseRequestMessage),
                typeof(Rcct4BaseRequestMessage),
                typeof(Rcct4AdvancedCalculationRequestMessage),
                typeof(Rcct4StandardCalculationRequestMessage)
            };
        }

        public IEnumerable<Type> GetResponseKnownTypes()
        {
            // Mirrors the request list entry for entry, in the same order.
            return new List<Type>
            {
                typeof(Rcct3BaseResponseMessage),
                typeof(Rcct4BaseResponseMessage),
                typeof(Rcct4AdvancedCalculationResponseMessage),
                typeof(Rcct4StandardCalculationResponseMessage)
            };
        }
    }
}
