namespace Welbetor.IA.ExpandFcw.UI.FluidTypeSetup
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Holds collection of <see cref="FluidTypeCategoryModel"/> selected for a 
    /// <see cref="Welbetor.IA.Fcw.Datatypes.FluidTypeSetup.FluidType"/>
    /// </summary>
    [DataContract]
    public class FluidTypeCategoryInfo : Collection<FluidTypeCategoryModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FluidTypeCategoryInfo"/> class.
        /// </summary>
        public FluidTypeCategoryInfo()
        {
        }
    }
}
