using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;

namespace Welbetor.IA.Fcw.UI.FluidTypeSetup
{
    /// <summary>
    /// Model for Fluid type. 
    /// <para> </para>
    /// Example the Fluid type Natural gas and its possible categories.
    /// </summary>
    /// ID_ARCH_CP_FCW_UI_FLUID_TYPE_SETUP_FLUIDTYPEMODEL
    [DataContract]
    [KnownType(typeof(FluidTypeCategoryModel))]
    public class FluidTypeModel
    {
        #region Fields
        [DataMember]
        /// <summary>
        /// The type of fluid.
        /// </summary>
        private FluidType fluidType;

        [DataMember]
        /// <summary>
        /// Collection of fluidtypecategory.
        /// </summary>
        private Collection<FluidTypeCategoryModel> categories;
        #endregion        

        #region Properties
        /// <summary>
        /// Gets fluidtype.
        /// </summary>
        public FluidType FluidType 
        {
            get
            {
                return this.fluidType;
            }
        }
       
        /// <summary>
        /// Gets the Categories.
        /// </summary>
        public Collection<FluidTypeCategoryModel> Categories
        {
            get
            {
                // May return null; see the constructor used.
                return this.categories;
            }
        }
        #endregion

        #region Constructor        
        /// <summary>
        /// Initializes a new instance of the <see cref="FluidTypeModel"/> class.
        /// </summary>
        /// <param name="fluidType">Type of the fluid.</param>
        public FluidTypeModel(FluidType fluidType)
        {
            this.fluidType = fluidType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FluidTypeModel"/> class.
        /// </summary>
        /// <param name="fluidType">Type of the fluid.</param>
        /// <param name="categories">The categories</param>
        public FluidTypeModel(FluidType fluidType, IEnumerable<FluidTypeCategoryModel> categories)
        {
            this.fluidType = fluidType;
            this.SetFluidTypeCategories(categories);
        }
        #endregion        

        /// <summary>
        /// Sets the fluid type categories.
        /// </summary>
        /// <param name="categoryValues">The category values.</param>
        public void SetFluidTypeCategories(IEnumerable<FluidTypeCategoryModel> categoryValues)
        {
            // Always replaces the existing collection with a new one, so earlier contents are
            // dropped even when the input is null, which leaves it empty.
            this.categories = new Collection<FluidTypeCategoryModel>();
            if (categoryValues == null)
            {
                return;
            }

            foreach (FluidTypeCategoryModel category in categoryValues)
            {
                // Null entries are skipped, so the collection never holds null.
                if (category != null)
                {
                    this.categories.Add(category);
                }
            }
        }
    }
}
