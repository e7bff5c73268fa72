/*
 * Groups one FluidType with that fluid's per-category property data, held as a list of
 * CategoryTypeInfo objects. Both values come only from the constructor and are read back through
 * getter-only properties. The KnownType attributes tell the serializer which types can appear
 * inside.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// 流体情報配列クラス。
    /// </summary>
    [DataContract]
    [KnownType(typeof(FluidType))]
    [KnownType(typeof(DyfFluidTypeSetupInfo))]
    [KnownType(typeof(CategoryTypeInfo))]
    public class FluidTypeInfo
    {
        /// <summary>
        /// 流体種別。
        /// </summary>
        [DataMember]
        private FluidType fluidType;

        /// <summary>
        /// カテゴリ毎の流体物性値。
        /// </summary>
        [DataMember]
        private List<CategoryTypeInfo> categories;

        /// <summary>
        /// 流体種別プロパティ。
        /// </summary>
        public FluidType FluidType
        {
            get { return this.fluidType; }
        }

        /// <summary>
        /// カテゴリ毎の流体物性値プロパティ。
        /// </summary>
        public IEnumerable<CategoryTypeInfo> Categories
        {
            // Returns the stored list itself as IEnumerable; a null list passed to the constructor
            // comes back as null.
            get { return this.categories; }
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="fluidType">流体種別。</param>
        /// <param name="categories">カテゴリ毎の流体物性値。</param>
        public FluidTypeInfo(FluidType fluidType, List<CategoryTypeInfo> categories)
        {
            this.fluidType = fluidType;
            this.categories = categories;
        }
    }
}
