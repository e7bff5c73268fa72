/*
 * Returns a fixed set of four message types, the Ofc and AdvancedFunction DTM request and response
 * messages, for serialization and deserialization to recognize.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Ofc.Functions.Datatypes.Messages;

namespace Welbetor.IA.Ofc.KnownTypesProvider
{
    /// <summary>
    /// Datatypes available for Serialization/Deserialization.
    /// </summary>
    public class KnownTypesProvider : IKnownTypesProvider
    {
        public IEnumerable<Type> GetKnownTypes()
        {
            // A new list is built on every call, so changing a returned list does not affect later
            // results.
            var knownTypes = new List<Type>()
            {
                typeof(OfcDtmRequestMessage),
                typeof(OfcDtmResponseMessage),
                typeof(AdvancedFunctionDtmRequestMessage),
                typeof(AdvancedFunctionDtmResponseMessage)
            };

            return knownTypes;
        }
    }
}
