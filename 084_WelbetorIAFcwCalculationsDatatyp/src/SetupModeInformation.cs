using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// Carries the fluid type codes, the simple liquid density-temperature conversion inputs,
    /// display unit codes, configuration strings and unit lists. Every member is required. The
    /// configuration date is a String rather than a date type, so its format is whatever the sender
    /// writes. The two FcwEnumEntry lists must be present, but they may be empty or null.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class SetupModeInformation
    {
        #region Xmtr Simple Flow

        /// <summary>
        /// 流体種別コード（”液体”、”蒸気“、”ガス”、のいずれか、数値で識別）
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Xmtr_SimpleFluidTypeCode { get; set; }

        /// <summary>
        /// 流体性質 種別コード
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Xmtr_FluidTypeCode { get; set; }

        /// <summary>
        /// 液体密度-温度換算計算用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double Xmtr_SimpleTempK1ForLqdVar { get; set; }

        /// <summary>
        /// 液体密度-温度換算計算用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double Xmtr_SimpleDensityBase { get; set; }

        /// <summary>
        /// 液体密度-温度換算計算用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double Xmtr_SimpleRefTemp { get; set; }

        /// <summary>
        /// 液体密度-温度換算計算用 温度単位
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Xmtr_SimpleTempUnit { get; set; }

        /// <summary>
        /// 液体密度-温度換算計算用
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double Xmtr_SimpleRefStaticPress { get; set; }

        /// <summary>
        /// 液体密度-温度換算計算用 圧力単位
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Xmtr_SimpleStaticPressUnit { get; set; }

        #endregion


        #region Xmtr Amp

        /// <summary>
        /// ポイントセンサ温度単位変更用温度表示単位 コード
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 XmtrFF_FtbTempUnitCode { get; set; }

        /// <summary>
        /// 圧力単位 コード
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 XmtrFF_FtbStaticPressUnit { get; set; }

        #endregion


        #region EXTERNAL STRING : HaNCapInfo

        /// <summary>
        /// Transmitter Configuration
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Xmtr_CONFIG_SOFT_REV { get; set; }

        /// <summary>
        /// Transmitter Configuration
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Xmtr_CONFIG_DATE { get; set; }

        /// <summary>
        /// Transmitter Configuration
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Xmtr_CONFIG_WHO { get; set; }

        #endregion

        /// <summary>
        /// Xmtr Simple Flow: combination first 3 fixed full/ straight/conical.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double Xmtr_SimpleFlowCalcFixedVar { get; set; }

        #region Management

        /// <summary>
        /// Management : ソフトウェアのリビジョン
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Mgt_CfgSoftRev { get; set; }

        /// <summary>
        /// Management : 最終設定時刻
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Mgt_ConfDate { get; set; }

        /// <summary>
        /// Management : ユーザ識別名
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Mgt_UserName { get; set; }

        #endregion


        #region Management

        /// <summary>
        /// Management : インスタンス番号 (Hart Fieldbus Address)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String BusID { get; set; }

        #endregion


        #region External EnumEntryList

        /// <summary>
        /// External:　内部基準状態の圧力単位のリストを表示
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<FcwEnumEntry> StaticPressureUnits { get; set; }

        /// <summary>
        /// External:　内部基準状態の温度単位のリストを表示
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<FcwEnumEntry> TemperatureUnits { get; set; }

        #endregion
    }
}
