/*
 * Supplies, through the IKnownTypesProvider interface, a fixed set of four message types: the
 * request and response messages for the verification tool and for the advanced function.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.VerificationTool.KnownTypesProvider
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.VerificationTool.Datatypes.Messages;

    /// <summary>
    ///     The known type provider.
    /// </summary>
    public class KnownTypesProvider : IKnownTypesProvider
    {
        public IEnumerable<System.Type> GetKnownTypes()
        {
            // A new list is built on each call, so a caller that changes the returned sequence
            // does not affect what later calls return.
            var types = new List<System.Type>();
            types.Add(typeof(VerificationToolDtmRequestMessage));
            types.Add(typeof(VerificationToolDtmResponseMessage));
            types.Add(typeof(AdvancedFunctionDtmRequestMessage));
            types.Add(typeof(AdvancedFunctionDtmResponseMessage));

            return types;
        }
    }
}
