/*
 * Supplies, through the IKnownTypesProvider contract, a fixed set of six message types: the
 * request and response message pair for each of the advanced function, Fcw and expand Fcw
 * families. The list is built on first use and then reused.
 */
namespace Welbetor.IA.ExpandFcw.KnownTypesProvider
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.ExpandFcw.Functions.Datatypes.Messages;

    /// <summary>
    /// Defines the <see cref="ExpandKnownTypesProvider" />.
    /// </summary>
    public class ExpandKnownTypesProvider : IKnownTypesProvider
    {
        /// <summary>
        /// Defines the knownTypes.
        /// </summary>
        private List<Type> knownTypes;

        /// <summary>
        /// The GetKnownTypes.
        /// </summary>
        /// <returns>The <see cref="IEnumerable{Type}"/>.</returns>
        public IEnumerable<Type> GetKnownTypes()
        {
            // The null-coalescing assignment builds the list only on the first call and stores it
            // in the field, so every later call returns that same list instance.
            return knownTypes ?? (knownTypes = new List<Type>
            {
                typeof(AdvancedFunctionDtmRequestMessage),
                typeof(AdvancedFunctionDtmResponseMessage),
                typeof(FcwDtmRequestMessage),
                typeof(FcwDtmResponseMessage),
                typeof(ExpandFcwDtmRequestMessage),
                typeof(ExpandFcwDtmResponseMessage)

            });
        }
    }
}
