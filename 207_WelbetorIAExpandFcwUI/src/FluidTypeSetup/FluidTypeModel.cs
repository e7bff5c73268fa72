namespace Welbetor.IA.ExpandFcw.UI.FluidTypeSetup
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;

    /// <summary>
    /// Contains information about the fluid type and its category or boundaries.
    /// Object of this class houses information valid for one fluid type.
    /// </summary>
    [KnownType(typeof(FluidTypeCategoryModel))]
    [DataContract]
    public class FluidTypeModel
    {
        [DataMember]
        private Collection<FluidTypeCategoryModel> categories;

        [DataMember]
        private FluidType fluidType;

        /// <summary>
        /// Gets the fluid type value.
        /// </summary>
        public FluidType FluidType
        {
            get { return this.fluidType; }
        }

        /// <summary>
        /// Gets the fluid type's categories, value houses category type and fluid specific method dictionary for category.
        /// </summary>
        /// <value> Collection housing FluidType Categoryvalues</value>
        public Collection<FluidTypeCategoryModel> Categories
        {
            // Null until SetFluidTypeCategories runs, which only happens through the two-argument
            // constructor or a direct call.
            get { return this.categories; }
        }

        /// <summary>
        /// Sets the fluid type category values in the collection.
        /// </summary>
        /// <param name="categoryValues">Category values to be set.</param>        
        public void SetFluidTypeCategories(IEnumerable<FluidTypeCategoryModel> categoryValues)
        {
            // Always replaces the collection, so a null argument leaves it empty rather than
            // keeping the old entries.
            this.categories = new Collection<FluidTypeCategoryModel>();
            if (categoryValues == null)
            {
                return;
            }

            foreach (var categoryValue in categoryValues)
            {
                // Null entries are dropped, so the collection only contains real category models.
                if (categoryValue != null)
                {
                    this.categories.Add(categoryValue);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the FluidTypeModel class.
        /// </summary>
        /// <param name="fluidType">Fluid type.</param>
        public FluidTypeModel(FluidType fluidType)
        {
            this.fluidType = fluidType;
        }

        /// <summary>
        /// Initializes a new instance of the FluidTypeModel class.
        /// </summary>
        /// <param name="fluidType">Fluid type.</param>
        /// <param name="categories">FluidType category List</param>
        public FluidTypeModel(FluidType fluidType, IEnumerable<FluidTypeCategoryModel> categories)
        {
            this.fluidType = fluidType;
            this.SetFluidTypeCategories(categories);
        }
    }
}
