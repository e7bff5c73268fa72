namespace Welbetor.IA.ExpandFcw.UI.FluidTypeSetup
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
    
    /// <summary>
    /// Generic data fieldset for FluidTypeSetup
    /// </summary>
    [DataContract]
    public class FluidTypeSetupInfo
    {
        /// <summary>
        /// Gets or sets the fluid type category
        /// </summary>
        [DataMember]
        public CategoryType FluidTypeCategory { get; set; }

        /// <summary>
        /// Gets or sets fluid type
        /// </summary>
        [DataMember]
        public FluidType FluidType { get; set; }
    }
}
