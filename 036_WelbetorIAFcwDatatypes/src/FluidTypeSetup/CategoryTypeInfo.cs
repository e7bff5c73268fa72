/*
 * Pairs a CategoryType with its list of NameInfo entries for data contract serialization. Both
 * values are set only by the constructor and exposed read-only.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Welbetor.IA.Fcw.Datatypes.FluidTypeSetup
{
    [KnownType(typeof(CategoryType))]
    [KnownType(typeof(NameInfo))]
    [DataContract]
    public class CategoryTypeInfo
    {
        [DataMember]
        private CategoryType categoryType;
        /// <summary>
        /// Holds the list the constructor was given, not a copy. Changes the caller makes to that
        /// list also change what Names returns.
        /// </summary>
        [DataMember]
        private List<NameInfo> names;
        public CategoryTypeInfo(CategoryType categoryType, List<NameInfo> names)
        {
            this.categoryType = categoryType;
            this.names = names;
        }

        #region Properties
        public CategoryType CategoryType
        {
            get { return categoryType; }
        }

        /// <summary>
        /// Returns the stored list typed as IEnumerable. It is null if null was passed in.
        /// </summary>
        public IEnumerable<NameInfo> Names
        {
            get { return names; }
        }
        #endregion

    }
}
