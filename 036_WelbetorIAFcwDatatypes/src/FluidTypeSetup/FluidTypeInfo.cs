/*
 * Groups a FluidType with its CategoryTypeInfo entries for data contract serialization. The values
 * are fixed by the constructor and exposed read-only.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Welbetor.IA.Fcw.Datatypes.FluidTypeSetup
{
    [KnownType(typeof(FluidType))]
    [KnownType(typeof(CategoryTypeInfo))]
    [DataContract]
    public class FluidTypeInfo
    {
        [DataMember]
        FluidType fluidType;
        /// <summary>
        /// Keeps the caller's list reference, not a copy. Later edits to that list show up in
        /// Categories.
        /// </summary>
        [DataMember]
        List<CategoryTypeInfo> categories;

        public FluidTypeInfo(FluidType fluidType, List<CategoryTypeInfo> categories)
        {
            this.fluidType = fluidType;
            this.categories = categories;
        }
        #region Properties
        public FluidType FluidType
        {
            get { return fluidType; }
        }

        /// <summary>
        /// Returns the stored list itself typed as IEnumerable, or null if null was given.
        /// </summary>
        public IEnumerable<CategoryTypeInfo> Categories
        {
            get { return categories; }
        }
        #endregion
    }
}
