/*
 * Holds viscosity setup data for a data contract: a temperature-range division count for liquid,
 * one for gas, and a reference to a ViscosityItemCollection. The two counts are read and written
 * through ordinary properties. The collection has only a getter and is replaced through
 * SetViscosityItemCollection. Until that call, or until deserialization fills the private field,
 * the collection is null.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 粘度初期情報。
    /// </summary>
    [DataContract]
    [KnownType(typeof(ViscosityItemCollection))]
    public class ViscosityInitInfo
    {
        /// <summary>
        /// Liquid計算温度レンジ分割数。
        /// </summary>
        [DataMember]
        private short liquidTempDiv;

        /// <summary>
        /// Gas計算温度レンジ分割数。
        /// </summary>
        [DataMember]
        private short gasTempDiv;

        /// <summary>
        /// 標準粘度情報 System Defined。
        /// </summary>
        [DataMember]
        private ViscosityItemCollection standardViscosityItemCollection;

        /// <summary>
        /// EU表示単位に換算済みの標準粘度情報設定一覧アイテムコレクション。
        /// </summary>
        public ViscosityItemCollection StandardViscosityItemCollection
        {
            // Returns the stored reference, so callers see and can change the same collection that
            // gets serialized.
            get { return this.standardViscosityItemCollection; }
        }

        /// <summary>
        /// Liquid平均温度計算用の流体の温度レンジ分割数。
        /// </summary>
        public short LiquidTempDiv
        {
            get
            {
                return this.liquidTempDiv;
            }
            set
            {
                // No range check is made, so any short, including zero or a negative value, is
                // kept as given.
                this.liquidTempDiv = value;
            }
        }

        /// <summary>
        /// Gas平均温度計算用の流体の温度レンジ分割数。
        /// </summary>
        public short GasTempDiv
        {
            get
            {
                return this.gasTempDiv;
            }
            set
            {
                // Like LiquidTempDiv, the value is stored without any check.
                this.gasTempDiv = value;
            }
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public ViscosityInitInfo()
        {
        }

        /// <summary>
        /// 標準粘度情報を設定する。
        /// </summary>
        /// <param name="viscosityItemCollection">標準粘度情報。</param>
        public void SetViscosityItemCollection(ViscosityItemCollection viscosityItemCollection)
        {
            // Stores the reference passed in without copying it; passing null empties the property
            // again.
            this.standardViscosityItemCollection = viscosityItemCollection;
        }
    }
}
