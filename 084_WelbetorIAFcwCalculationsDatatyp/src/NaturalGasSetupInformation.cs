using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// This record carries the gross-characterization inputs: relative density, heating value, and
    /// the CO2, H2, CO and N2 fractions. It is a separate record from the detailed AGA composition.
    /// Every member is required. UI_VgHv sits beside its unit code and a standard-state copy, so a
    /// change to one should be matched in the others.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class NaturalGasSetupInformation
    {
        #region UI Natural Gas Setup - AGA

        /// <summary>
        /// Gas Natural Parameter: 天然ガスの相対密度
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RgRelDens { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのCO2 (Mole)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_CO2Mole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスの総発熱量
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_VgHv { get; set; }

        /// <summary>
        /// UI_VgHv 推定総発熱量の単位
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_VgHvUnit { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスの水素 (Mole) H2
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_H2Mole { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスの一酸化炭素 (Mole)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_COMole { get; set; }

        /// <summary>
        /// UI_VgHv 推定総発熱量 基準状態の値
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_VgHvStandard { get; set; }

        /// <summary>
        /// Gas Natural Parameter: 天然ガスのN2 (Mole) N2
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_N2Mole { get; set; }

        #endregion


        #region Gbl

        /// <summary>
        /// Global : 流量の物性解析エンジン名
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_PhysicalPropertyName { get; set; }

        #endregion


    }
}
