namespace Welbetor.IA.Dyf.Fcw.UI.FluidTypeSetup
{
    using System.Collections.ObjectModel;
    using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;

    /// <summary>
    /// The Fluid Category Model.
    /// </summary>
    public class FluidTypeInfoModel
    {
        /// <summary>
        /// The collection of Category List.
        /// </summary>
        private ObservableCollection<CategoryModel> categories;

        /// <summary>
        /// Gets or sets the fluid type.
        /// </summary>
        public FluidType FluidType { get; set; }

        /// <summary>
        /// Gets or sets the categories.
        /// </summary>
        /// <value>The categories.</value>
        public ObservableCollection<CategoryModel> Categories
        {
            // Never returns null; a null list passed to the constructor is replaced by an empty
            // collection the first time it is read.
            get { return this.categories ?? (this.categories = new ObservableCollection<CategoryModel>()); }
            private set { this.categories = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FluidTypeInfoModel"/> class.
        /// </summary>
        /// <param name="categoryList">The category list.</param>
        public FluidTypeInfoModel(ObservableCollection<CategoryModel> categoryList)
        {
            // Keeps the caller's collection as is, so changes made to it outside this class are
            // seen here.
            this.Categories = categoryList;
        }
    }
}
