using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// Every member is required, so all twenty mole fractions, the Y21 list and both engine names
    /// must be present in each message. A missing member makes deserialization fail instead of
    /// quietly reading zero. Y21 has no fixed length here, and its order follows the component list
    /// in its summary.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class NaturalGasSetupAgaInformation
    {
        #region UI Natural Gas Setup - AGA

        /// <summary>
        /// 天然ガスの各ガス成分の物性値（N2, CO2,CH4, C2H6, C3H8, H2O, H2S）
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> Y21 { get; set; }

        #endregion


        #region Cal_SG_Ana

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのメタン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlMethaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのN2 (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlN2Mole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのCO2 (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlCO2Mole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのエタン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlEthaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのプロパン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlPropaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスの水 (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlWaterMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスの硫化水素 (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlH2SMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスの水素 (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlH2Mole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのC0 (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlCOMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスの酸素 (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlO2Mole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのイソブタン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlIsobutaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのブタン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlButaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのイソペンタン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlIsoPentaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのペンタン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlPentaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのヘキサン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlHexaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのヘプタン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlHeptaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのオクタン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlOctaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのノナン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlNonaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのデカン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlDecaneMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのヘリウム (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlHe4Mole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのアルゴン (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlArMole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスの全量 (Mole) のモル分率、又は内部基準条件密度モード選択用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_DtlTotalMole { get; set; }

        #endregion


        #region Cal_SG_Ana

        /// <summary>
        /// 入力計算機能の仕様として、計算に使用するパラメータで前回使用した値と異なるか否か
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Boolean NewAgaSetup { get; set; }

        #endregion


        #region Gbl

        /// <summary>
        /// Global : 流量の物性解析エンジン名
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_PhysicalPropertyName { get; set; }

        /// <summary>
        /// Global : AGA8詳細法計算模式
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_Aga8DetailMethodName { get; set; }

        #endregion
    }
}
