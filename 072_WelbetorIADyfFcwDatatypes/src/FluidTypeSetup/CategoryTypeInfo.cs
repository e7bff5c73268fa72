/*
 * Pairs a CategoryType with a list of NameInfo entries and exposes both read-only. Both fields are
 * set once by the constructor, and they are the data members written when the object is
 * serialized.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// カテゴリ毎現場状態情報クラス。
    /// </summary>
    [DataContract]
    [KnownType(typeof(CategoryType))]
    [KnownType(typeof(NameInfo))]
    public class CategoryTypeInfo
    {
        /// <summary>
        /// カテゴリ。
        /// </summary>
        [DataMember]
        private CategoryType categoryType;

        /// <summary>
        /// 物性値名リスト。
        /// </summary>
        [DataMember]
        private List<NameInfo> names;

        /// <summary>
        /// カテゴリを取得する。
        /// </summary>
        public CategoryType CategoryType
        {
            get { return this.categoryType; }
        }

        /// <summary>
        /// 物性値名リストを取得する。
        /// </summary>
        public IEnumerable<NameInfo> Names
        {
            // Exposed as IEnumerable so callers are not offered Add, but the same list object is
            // returned, not a copy.
            get { return this.names; }
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="categoryType">カテゴリ。</param>
        /// <param name="names">物性値名リスト。</param>
        public CategoryTypeInfo(CategoryType categoryType, List<NameInfo> names)
        {
            this.categoryType = categoryType;
            // Keeps the caller's list reference, so later changes the caller makes to that list
            // show through Names.
            this.names = names;
        }
    }
}
