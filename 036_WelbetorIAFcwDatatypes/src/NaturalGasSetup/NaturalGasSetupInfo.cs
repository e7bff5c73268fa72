/*
 * Serializable set of natural gas setup values: a real gas density, mole values for carbon
 * dioxide, hydrogen, carbon monoxide and nitrogen, three UI_VgHv members and a property name
 * string. It has no behavior, and every property is a DataMember.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using NaturalGasSetup = Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;

namespace Welbetor.IA.Fcw.Datatypes.NaturalGasSetup
{

    [DataContract]
    public class NaturalGasSetupInfo
    {
        [DataMember]
        public double RealGasDensity { get; set; }

        [DataMember]
        public double CarbonDioxideMole { get; set; }

        [DataMember]
        public double UI_VgHv { get; set; }

        [DataMember]
        public int UI_VgHvUnit { get; set; }

        /// <summary>
        /// Only member marked IsRequired: reading a payload without it throws, while any other
        /// absent member keeps its default of 0 or null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_VgHvStandard { get; set; }

        [DataMember]
        public double HydrogenMole { get; set; }

        [DataMember]
        public double CarbonMonoxideMole { get; set; }

        [DataMember]
        public double NitrogenMole { get; set; }

        [DataMember]
        public string Gbl_PhysicalPropertyName { get; set; }
    }
}
