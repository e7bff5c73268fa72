/*
 * Adds one required integer fluid type code to the base mode-selection contract.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes.Expand
{
    [Serializable]
    [DataContract]
    public class ModeSelectionInformation : Datatypes.ModeSelectionInformation
    {
        [DataMember(IsRequired = true)]
        public int Xmtr_SimpleFluidTypeCode { get; set; }
    }
}
