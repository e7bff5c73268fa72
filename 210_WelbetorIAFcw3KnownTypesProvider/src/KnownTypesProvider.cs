/*
 * Returns a fixed set of eight request and response message types through IKnownTypesProvider,
 * building the list on the first call and keeping it in a field for later calls.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.ExpandFcw.Functions.Datatypes.Messages;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using Welbetor.IA.Dtm.Fcw3.Functions.Datatypes;
namespace Welbetor.IA.Fcw3.KnownTypesProvider
{

    public class KnownTypesProvider : IKnownTypesProvider
    {
        /// <summary>
        /// Stays null until GetKnownTypes first runs.
        /// </summary>
        private List<Type> knownTypes;

        public IEnumerable<Type> GetKnownTypes()
        {
            // The assignment inside the null-coalescing expression stores the new list and returns
            // it in one step.
            return knownTypes ?? (knownTypes = new List<Type>
            {
                typeof (AdvancedFunctionDtmRequestMessage),
                typeof (AdvancedFunctionDtmResponseMessage),
                typeof (FcwDtmRequestMessage),
                typeof (FcwDtmResponseMessage),
                typeof(ExpandFcwDtmRequestMessage),
                typeof(ExpandFcwDtmResponseMessage),
                typeof (Fcw3DtmRequestMessage),
                typeof (Fcw3DtmResponseMessage)
            });
        }
    }
}
