using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    /// <summary>
    /// The container class for Fluid Physical Properties Info
    /// </summary>
    [DataContract]
    [KnownType(typeof(FluidDensityInitInfo))]
    public class FluidPhysicalPropertySetupInitInfo
    {
        /// <summary>
        /// Gets or sets FluidType
        /// </summary>
        [DataMember]
        public FluidType FluidType { get; set; }
        
        /// <summary>
        /// Gets or sets MolecularWeight
        /// </summary>
        [DataMember]
        public double MolecularWeight { get; set; }

        /// <summary>
        /// Gets or sets IsentropicExponent
        /// </summary>
        [DataMember]
        public double IsentropicExponent { get; set; }

        /// <summary>
        /// Gets or sets FluidCategory
        /// </summary>
        [DataMember]
        public CategoryType FluidCategory { get; set; }

        /// <summary>
        /// Gets or sets FluidDensityInitInfo
        /// </summary>
        [DataMember]
        public FluidDensityInitInfo FluidDensityInitInfo { get; set; }

        /// <summary>
        /// Gets or sets FluidViscosityInitInfo
        /// </summary>
        [DataMember]
        public FluidViscosityInitInfo FluidViscosityInitInfo { get; set; }
    }
}
