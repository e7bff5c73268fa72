namespace Welbetor.IA.ExpandFcw.UI.FluidTypeSetup
{
    using System.Collections.ObjectModel;

    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;

    /// <summary>
    /// Contains information of the available category for the FluidType.
    /// </summary>
    public class FluidTypeInfoModel
    {
        private ObservableCollection<CategoryModel> categories;

        /// <summary>
        /// Initializes a new instance of the FluidTypeInfoModel class.
        /// </summary>
        /// <param name="categoryList">Particular fluid</param>
        public FluidTypeInfoModel(ObservableCollection<CategoryModel> categoryList)
        {
            this.Categories = categoryList;
        }

        public FluidType FluidType { get; set; }

        /// <summary>
        /// Gets the category.
        /// </summary>
        public ObservableCollection<CategoryModel> Categories
        {
            // A null list from the constructor becomes an empty collection on first read, so
            // Categories never returns null.
            get { return this.categories ?? (this.categories = new ObservableCollection<CategoryModel>()); }

            private set { this.categories = value; }
        }
    }
}
