namespace Welbetor.IA.Fcw.UI.FluidTypeSetup
{
    using System.Collections.ObjectModel;

    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Fcw.UI.Common.Utility;

    /// <summary>
    /// Holds all data for the the Category
    /// </summary>
    public class CategoryModel
    {
        private Collection<NameModel> names;

        /// <summary>
        /// Initializes a new instance of the CategoryModel class.
        /// </summary>
        /// <param name="nameList">List of Names from category.</param>
        public CategoryModel(Collection<NameModel> nameList)
        {
            this.Names = nameList;
        }

        public CategoryType CategoryType { get; set; }
        

        public string CategoryDescription
        {
            // Recomputed on every read from CategoryType, so it follows changes to the type.
            get { return this.CategoryType.ToEnumString(); }
        }
        

        /// <summary>
        /// Gets the list of names in category.
        /// </summary>
        /// <value> List of names in the category/value>
        public Collection<NameModel> Names
        {
            // A null list passed to the constructor is replaced with an empty collection on first
            // read, so Names never returns null.
            get { return this.names ?? (this.names = new Collection<NameModel>()); }

            private set { this.names = value; }
        }
    }
}
