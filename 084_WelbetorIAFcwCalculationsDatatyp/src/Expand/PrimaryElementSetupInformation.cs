/*
 * Adds a sensor-type name, option codes, two thermal coefficients and a fluid type code to the
 * base primary-element setup. The option codes here are UInt32, while FlowCoefficientSetupInfo and
 * GasExpansionSetupInfo hold the same-named options as Int64, so copying between them needs a
 * conversion.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes.Expand
{
    public class PrimaryElementSetupInformation : Datatypes.PrimaryElementSetupInformation
    {
        [DataMember(IsRequired = true)]
        public string UI_PESensorTypeName { get; set; }

        // Flow Coefficient
        [DataMember(IsRequired = true)]
        public UInt32 UI_DisCoeffOption { get; set; }

        // Gas Expansion Factor
        [DataMember(IsRequired = true)]
        public UInt32 UI_GasExpFacOption { get; set; }
        [DataMember(IsRequired = true)]
        public double UI_PEThermalCoeff { get; set; }
        [DataMember(IsRequired = true)]
        public double UI_PipeThermalCoeff { get; set; }

        // Mode Selection
        [DataMember(IsRequired = true)]
        public int Xmtr_SimpleFluidTypeCode { get; set; }
    }
}
