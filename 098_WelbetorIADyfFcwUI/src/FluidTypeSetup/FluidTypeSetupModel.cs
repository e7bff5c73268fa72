namespace Welbetor.IA.Dyf.Fcw.UI.FluidTypeSetup
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;

    /// <summary>
    /// The Fluid Type Model.
    /// </summary>
    [KnownType(typeof(FluidTypeInfo))]
    [DataContract]
    public class FluidTypeSetupModel
    {
        /// <summary>
        /// The configuration for the fluid type setup
        /// </summary>
        [DataMember]
        private List<FluidTypeInfo> fluidTypeSetupConfiguration;

        /// <summary>
        /// Gets the fluid type setup configuration.
        /// </summary>
        /// <value>The fluid type setup configuration.</value>
        public IEnumerable<FluidTypeInfo> FluidTypeSetupConfiguration
        {
            // Falls back to an empty list when null, which also covers data that was serialized
            // without this member.
            get { return this.fluidTypeSetupConfiguration ?? (this.fluidTypeSetupConfiguration = new List<FluidTypeInfo>()); }             
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FluidTypeSetupModel"/> class.
        /// </summary>
        /// <param name="fluidTypeSetupConfiguration">The fluid type setup configuration.</param>
        public FluidTypeSetupModel(List<FluidTypeInfo> fluidTypeSetupConfiguration)
        {
            // Keeps the caller's list itself, so outside changes to it are also serialized.
            this.fluidTypeSetupConfiguration = fluidTypeSetupConfiguration;
        }        
    }
}
