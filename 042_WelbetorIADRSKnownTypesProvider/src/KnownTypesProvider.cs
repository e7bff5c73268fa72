using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.DRS.Datatypes.Messages;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DRS.KnownTypesProvider
{
    /// <summary>
    /// Gives the host the message types that cross between the user interface and the device
    /// service, so device-setting and advanced-function requests and responses can be serialized
    /// and read back.
    /// </summary>
    public class KnownTypesProvider : IKnownTypesProvider
    {
        #region KTP Interfaces

        /// <summary>
        /// Returns a list of the types that are expected to be provided for request/response messages of a given UI DLL.
        /// Types that are defined in a UI DLL but not serverd as request/response types do not need to be defined here
        /// and these are discovered normally.
        /// Only types in UI assembly and not its dependent assemblies should be added to this List.
        //Constructors are not supported and will not be invoked as those are specific to source versions.
        /// </summary>
        public IEnumerable<Type> GetKnownTypes()
        {
            // A new list is built on every call, so callers can change it without affecting later
            // results.
            return new List<Type>
                {
                    typeof(DRSDtmRequestMessage),
                    typeof(DRSDtmResponseMessage),
                    typeof(AdvancedFunctionDtmRequestMessage),
                    typeof(AdvancedFunctionDtmResponseMessage)
                };
        }

        #endregion
    }
}
