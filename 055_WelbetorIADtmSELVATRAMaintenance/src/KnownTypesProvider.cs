/*
 * Supplies, through IKnownTypesProvider, a fixed list of request and response message types for
 * the advanced-function, device advanced-function and maintenance message groups.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.KnownTypesProvider
{
    public class KnownTypesProvider : IKnownTypesProvider
    {
        public KnownTypesProvider()
        {
        }

        public IEnumerable<Type> GetKnownTypes()
        {
            // A new list is built on each call, so a caller that changes the returned list does
            // not affect later calls; any new message type must be added here to be reported.
            return new List<Type>()
            {
                typeof(AdvancedFunctionDtmRequestMessage),
                typeof(AdvancedFunctionDtmResponseMessage),
                typeof(AdvFuncDtmRequestMessage),
                typeof(AdvFuncDtmResponseMessage),
                typeof(MaintenanceDtmRequestMessage),
                typeof(MaintenanceDtmResponseMessage),
            };
        }
    }
}
