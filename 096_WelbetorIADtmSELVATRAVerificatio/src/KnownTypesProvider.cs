/*
 * Returns six request and response message types for the verification tool through the known-types
 * provider interface: the default advanced-function pair, the device pair and the tool's own pair.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using DTMKnownTypes = Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
namespace Welbetor.IA.Dtm.SELVATRA.Verification.KnownTypesProvider
{
    public class KnownTypesProvider : IKnownTypesProvider
    {
        public IEnumerable<Type> GetKnownTypes()
        {
            // Each call builds and returns a new list.
            List<Type> dataTypes = new List<Type>();

            // Defalt DTM Data Types
            dataTypes.Add(typeof(DTMKnownTypes.AdvancedFunctionDtmRequestMessage));
            dataTypes.Add(typeof(DTMKnownTypes.AdvancedFunctionDtmResponseMessage));

            // Device-level request and response pair.
            dataTypes.Add(typeof(Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage));
            dataTypes.Add(typeof(Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmResponseMessage));

            // The verification tool's own request and response pair.
            dataTypes.Add(typeof(Dtm.SELVATRA.Verification.Datatypes.VerificationToolDtmRequestMessage));
            dataTypes.Add(typeof(Dtm.SELVATRA.Verification.Datatypes.VerificationToolDtmResponseMessage));
            return dataTypes;
        }
    }
}
