/*
 * Supplies a fixed set of four message types, one request and one response type from each of two
 * namespaces, through the provider interface. The class holds no state, so every instance returns
 * the same types.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.DRS.Service.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.DRS.Service.KnownTypesProvider
{
    public class KnownTypesProvider : IKnownTypesProvider
    {
        public KnownTypesProvider()
        {

        }

        public IEnumerable<Type> GetKnownTypes()
        {
            // A new list is built on each call, so separate calls return separate instances that
            // share no storage.
            IEnumerable<Type> knownTypes = new List<Type>
            {
                typeof(Welbetor.IA.Dtm.DRS.Service.Datatypes.Messages.DRSServiceDtmRequestMessage),
                typeof(Welbetor.IA.Dtm.DRS.Service.Datatypes.Messages.DRSServiceDtmResponseMessage),
                typeof(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmRequestMessage),
                typeof(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmResponseMessage)
            };

            return knownTypes;
        }
    }
}
