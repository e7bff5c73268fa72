/*
 * Groups the inputs shared by fluid physical property setup: the fluid type and category, the
 * molecular weight, the isentropic exponent, and the density and viscosity setup records. Every
 * member is a plain settable data member with no checks, so either setup record may be null.
 */
namespace Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    using System.Runtime.Serialization;

    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;

    /// <summary>
    /// This is a data structure that holds commonly need data for fluid physical property setup.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FluidType))]
    [KnownType(typeof(CategoryType))]
    [KnownType(typeof(FluidDensityInitInfo))]
    [KnownType(typeof(FluidViscosityInitInfo))]
    public class FluidPhysicalPropertySetupInitInfo
    {
        [DataMember]
        public FluidType FluidType { get; set; }

        [DataMember]
        public double MolecularWeight { get; set; }

        [DataMember]
        public double IsentropicExponent { get; set; }

        [DataMember]
        public CategoryType FluidCategory { get; set; }

        [DataMember]
        public FluidDensityInitInfo FluidDensityInitInfo { get; set; }

        [DataMember]
        public FluidViscosityInitInfo FluidViscosityInitInfo { get; set; }
    }

}
