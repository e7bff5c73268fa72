using System.Collections.ObjectModel;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;

namespace Welbetor.IA.Fcw.UI.FluidTypeSetup
{
    /// <summary>
    /// Class to get fluid types with categories
    /// </summary>
    /// ID_ARCH_CP_FCW_UI_FLUID_TYPE_SETUP_FLUIDTYPEINFOMODEL
    public class FluidTypeInfoModel
    {
        /// <summary>
        /// Never handed out as null: a null constructor argument is replaced by an empty collection
        /// on first read.
        /// </summary>
        private ObservableCollection<CategoryModel> categories;

        /// <summary>
        /// Gets or sets the type of the fluid.
        /// </summary>
        /// <value>
        /// The type of the fluid.
        /// </value>
        public FluidType FluidType { get; set; }

        /// <summary>
        /// Gets or sets the categories.
        /// </summary>
        /// <value>
        /// The categories.
        /// </value>
        public ObservableCollection<CategoryModel> Categories
        {
            get
            {
                if (this.categories == null)
                {
                    // Created lazily, so Categories can be bound without a null check.
                    this.categories = new ObservableCollection<CategoryModel>();
                }

                return this.categories;
            }

            private set
            {
                this.categories = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FluidTypeInfoModel"/> class.
        /// </summary>
        /// <param name="categoryList">The category list.</param>
        public FluidTypeInfoModel(ObservableCollection<CategoryModel> categoryList)
        {
            // The caller's collection is shared, not copied, so changes to it show here.
            this.Categories = categoryList;
        }
    }
}
