namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface to obtain a list of known types for ADVANCED-FDT which are required for WCF serialization.
    /// </summary>
    public interface IKnownTypesProvider
    {
        /// <summary>
        /// Types that must be registered so the serializer can resolve derived data contracts.
        /// </summary>
        IEnumerable<Type> GetKnownTypes ();
     }
}
