namespace Welbetor.IA.Dyf.Fcw.UI.FluidTypeSetup
{
    using System.Collections.Generic;
    using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;

    /// <summary>
    /// The Category MVVM Model.
    /// </summary>
    public class CategoryModel
    {
        /// <summary>
        /// The collection of names which complies with the current instance of <see cref="CategoryModel"/> 
        /// </summary>
        private List<NameModel> names;

        /// <summary>
        /// Defines the type of category.
        /// </summary>
        private CategoryType categoryType;

        /// <summary>
        /// Gets or sets the CategoryType.
        /// </summary>
        public CategoryType CategoryType { get { return categoryType; } set { categoryType = value; } }

        /// <summary>
        /// Gets the CategoryDescription.
        /// </summary>
        public string CategoryDescription
        {
            // The description comes from the enum value alone; changing CategoryType changes it at
            // once.
            get { return this.categoryType.ToEnumString(false); }
        }

        /// <summary>
        /// Gets or sets the list of names
        /// </summary>
        public List<NameModel> Names
        {
            // Created lazily, so Names is never null even when the constructor received null; a
            // list created this way is kept for later reads.
            get { return this.names ?? (names = new List<NameModel>()); }
            private set { this.names = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryModel"/> class.
        /// </summary>
        /// <param name="nameList">The name list.</param>
        public CategoryModel(List<NameModel> nameList)
        {
            // Stores the caller's list itself, not a copy, so outside changes to it show up in
            // Names.
            this.Names = nameList;
        }

        /// <summary>
        /// Method based on the description of the category name.
        /// </summary>
        public override string ToString()
        {
            return this.CategoryDescription;
        }
    }
}
