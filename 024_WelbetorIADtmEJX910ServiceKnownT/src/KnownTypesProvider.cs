/*
 * Builds a fixed list of four message types, a request/response pair from each of two namespaces,
 * and hands it to whatever consumes IKnownTypesProvider.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.EJX910.Service.Datatypes.Messages;

namespace Welbetor.IA.Dtm.EJX910.Service.KnownTypesProvider
{
    public class KnownTypesProvider : IKnownTypesProvider
    {
        public IEnumerable<Type> GetKnownTypes()
        {
            // A new list per call, so callers never share or alter one instance.
            List<Type> knownTypes = new List<Type>();
            knownTypes.Add(typeof(AdvancedFunctionDtmRequestMessage));
            knownTypes.Add(typeof(AdvancedFunctionDtmResponseMessage));

            // Same class names as above but a different namespace, so they are qualified to stay
            // distinct from the imported Messages types.
            knownTypes.Add(typeof(AdvanceFunction.DataTypes.AdvancedFunctionDtmRequestMessage));
            knownTypes.Add(typeof(AdvanceFunction.DataTypes.AdvancedFunctionDtmResponseMessage));

            return knownTypes;
        }
    }
}
