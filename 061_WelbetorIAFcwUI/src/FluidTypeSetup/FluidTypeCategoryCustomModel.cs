namespace Welbetor.IA.Fcw.UI.FluidTypeSetup
{
    using System.Runtime.Serialization;

    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;

    /// <summary>
    /// Specifies fluid type category for custom fluid.
    /// </summary>
    [DataContract]
    public class FluidTypeCategoryCustomModel : FluidTypeCategoryModel
    {
        /// <summary>
        /// Initializes a new instance of the FluidTypeCategoryCustomModel class
        /// </summary>
        /// <param name="fluidType">Fluid type</param>
        /// <param name="category">Category type</param>
        public FluidTypeCategoryCustomModel(FluidType fluidType, CategoryType category)
            : base(fluidType, category)
        {            
        }
    }
}
