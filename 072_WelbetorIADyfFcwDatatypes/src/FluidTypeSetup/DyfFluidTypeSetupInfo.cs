namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

    /// <summary>
    /// DyFネットワーク共有DBフォーマット用流体種別情報クラス。
    /// </summary>
    [DataContract]
    public class DyfFluidTypeSetupInfo
    {
        /// <summary>
        /// Gas気体特性リスト。
        /// </summary>
        [DataMember]
        private List<Dippr> gasDipprList;

        /// <summary>
        /// Liquid気体特性リスト。
        /// </summary>
        [DataMember]
        private List<Dippr> liquidDipprList;

        /// <summary>
        /// D/A出力表示の計算演算処理モード設定値プロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ArithType { get; set; }

        /// <summary>
        /// 出力測定範囲外の動作プロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public int OutRangeUnit { get; set; }

        /// <summary>
        /// カテゴリプロパティ。
        /// </summary>
        [DataMember]
        public CategoryType CategoryType { get; set; }

        /// <summary>
        /// 物性値名情報プロパティ。
        /// </summary>
        [DataMember]
        public NameInfo NameInfo { get; set; }

        /// <summary>
        /// 気体特性リストプロパティ。
        /// </summary>
        public List<Dippr> GasDipprList
        {
            // Null until SetGasDipprList is called. The list is shared with the caller.
            get { return this.gasDipprList; }
        }

        /// <summary>
        /// 気体特性リストプロパティ。
        /// </summary>
        public List<Dippr> LiquidDiprrList
        {
            // Returns the liquid list, not the gas list. The misspelled property name is part of
            // the public surface, so renaming it breaks callers.
            get { return this.liquidDipprList; }
        }

        /// <summary>
        /// サブタブの温度の選定値プロパティ。
        /// </summary>
        [DataMember]
        public EnumInfo BaseTemperatureData { get; set; }

        /// <summary>
        /// サブタブの圧力の選定値プロパティ。
        /// </summary>
        [DataMember]
        public EnumInfo BasePressureData { get; set; }

        /// <summary>
        /// 偏差係数プロパティ。
        /// </summary>
        [DataMember]
        public double Deviation { get; set; }

        /// <summary>
        /// 基準条件密度の選定値プロパティ。
        /// </summary>
        [DataMember]
        public EnumInfo BaseDensityData { get; set; }

        /// <summary>
        /// 温度補正係数θ1プロパティ。
        /// </summary>
        [DataMember]
        public double FirstTemperatureCoefficient { get; set; }

        /// <summary>
        /// 温度補正係数θ2プロパティ。
        /// </summary>
        [DataMember]
        public double SecondTemperatureCoefficient { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public DyfFluidTypeSetupInfo()
        {
        }

        /// <summary>
        /// 気体特性リストを設定する。
        /// </summary>
        /// <param name="dipprList">気体特性リスト。</param>
        public void SetGasDipprList(List<Dippr> dipprList)
        {
            // The list is not copied, so later edits by the caller are visible here.
            this.gasDipprList = dipprList;
        }

        /// <summary>
        /// 気体特性リストを設定する。
        /// </summary>
        /// <param name="dipprList">気体特性リスト。</param>
        public void SetLiquidDipprList(List<Dippr> dipprList)
        {
            // Stores into liquidDipprList, the field read by LiquidDiprrList.
            this.liquidDipprList = dipprList;
        }
    }
}
