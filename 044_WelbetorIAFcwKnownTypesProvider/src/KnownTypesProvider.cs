/*
 * Supplies a fixed set of four request and response message types through IKnownTypesProvider,
 * building the list lazily on the first request and returning that same list object on every later
 * call.
 */
namespace Welbetor.IA.Fcw.KnownTypesProvider
{
    using System;
    using System.Collections.Generic;

    using Welbetor.IA.Dtm.AdvanceFunction.Interface;

    public class KnownTypesProvider : IKnownTypesProvider
    {
        /// <summary>
        /// Null until the first GetKnownTypes call, after which it holds the cached list.
        /// </summary>
        private List<Type> knownTypes = null;

        public KnownTypesProvider()
        {
        }

        public System.Collections.Generic.IEnumerable<Type> GetKnownTypes()
        {
            if (knownTypes == null)
            {
                // Callers enumerate the types in this order.
                this.knownTypes = new List<Type>
                                  {
                                      typeof(Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages.FcwDtmRequestMessage),
                                      typeof(Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages.FcwDtmResponseMessage),
                                      typeof(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmRequestMessage),
                                      typeof(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmResponseMessage),
                                  };
            }

            return knownTypes;
        }
    }
}
