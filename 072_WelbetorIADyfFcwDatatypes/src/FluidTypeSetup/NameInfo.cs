namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 物性名情報クラス。
    /// </summary>
    [DataContract]
    public class NameInfo
    {
        /// <summary>
        /// ID。
        /// </summary>
        [DataMember]
        private int id;

        /// <summary>
        /// 物性名称。
        /// </summary>
        [DataMember]
        private string name;

        /// <summary>
        /// IDを取得する。
        /// </summary>
        public int ID
        {
            get { return this.id; }
        }

        /// <summary>
        /// 物性名称を取得する。
        /// </summary>
        public string Name
        {
            // May be null. The constructor does not check its input.
            get { return this.name; }
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="id">ID。</param>
        /// <param name="name">物性名称。</param>
        public NameInfo(int id, string name)
        {
            this.id = id;
            // No validation is done, and ID is not checked for uniqueness here.
            this.name = name;
        }
    }
}
