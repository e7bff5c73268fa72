using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// Each range value comes as a pair, the entered figure plus a "Standard" copy, with the unit
    /// code held separately. A maintainer changing one member of a pair should update its partner,
    /// because both are sent together. Temperature unit codes are Int16 while pressure unit codes
    /// are Int32, and the same split appears in PhysicalPropertySetupInformation, so sender and
    /// receiver must agree on the width. Error code, sub-code and message travel back in this same
    /// record. DipprInfo is a reference type that is required but can still be sent as null, so
    /// readers should check it before use.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class OperatingRangeInformation
    {
        #region UI Operating Range Setup

        /// <summary>
        /// 流体範囲の温度範囲値数値最小値
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RangeT1 { get; set; }

        /// <summary>
        /// 流体範囲の温度範囲値数値最大値
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RangeT2 { get; set; }

        /// <summary>
        /// 流体範囲の温度の単位
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int16 UI_RangeTUnit { get; set; }

        /// <summary>
        /// The value of temperature with respect to atmospheric pressure and temperature of the fluid.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_TempRef { get; set; }

        /// <summary>
        /// The unit of pressure with respect to standard pressure and temperature of the fluid.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_TempRefUnit { get; set; }

        /// <summary>
        /// 流体範囲の温度範囲値数値最小値 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RangeT1Standard { get; set; }

        /// <summary>
        /// 流体範囲の温度範囲値数値最大値 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RangeT2Standard { get; set; }

        /// <summary>
        /// The value of temperature with respect to atmospheric pressure and temperature of the fluid.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_TempRefStandard { get; set; }

        /// <summary>
        /// 流体範囲の圧力範囲値数値最小値
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RangeP1 { get; set; }

        /// <summary>
        /// 流体範囲の圧力範囲値数値最大値
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RangeP2 { get; set; }

        /// <summary>
        /// 流体範囲の圧力の単位
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_RangePUnit { get; set; }

        /// <summary>
        /// UI_PressRef 参照大気圧値
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_AtmPress { get; set; }

        /// <summary>
        /// UI_PressRef 参照大気圧値 基準状態の単位
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_AtmPressUnit { get; set; }

        /// <summary>
        /// The value of pressure with respect to atmospheric pressure and temperature of the fluid.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PressRef { get; set; }

        /// <summary>
        /// The unit of pressure with respect to standard pressure and temperature of the fluid..
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_PressRefUnit { get; set; }

        /// <summary>
        /// The value of pressure with respect to atmospheric pressure and temperature of the fluid. 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_PressRefStandard { get; set; }

        /// <summary>
        /// UI_PressRef 参照大気圧値 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_AtmPressStandard { get; set; }

        /// <summary>
        /// 流体範囲の圧力範囲値数値最小値 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RangeP1Standard { get; set; }

        /// <summary>
        /// 流体範囲の圧力範囲値数値最大値 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RangeP2Standard { get; set; }

        /// <summary>
        /// 燃料種名一致検索結果 ケミカルID
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String UI_ChemID { get; set; }

        /// <summary>
        /// 燃料種名一致検索結果 流体名
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String UI_FluidName { get; set; }

        /// <summary>
        /// エラー番号
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Gbl_ErrorCode { get; set; }

        /// <summary>
        /// エラー詳細番号
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Gbl_ErrorSubCode { get; set; }

        /// <summary>
        /// エラー詳細メッセージ
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_ErrorMessage { get; set; }

        /// <summary>
        /// 物性解析エンジン名
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_PhysicalPropertyName { get; set; }

        /// <summary>
        /// Operating Range Setup calculation table value (Dropdown)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_OperatingRangeSetupMethod { get; set; }

        /// <summary>
        /// Setup for Operating Range, for identifying the category
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_OperatingRangeSetupCategory { get; set; }

        /// <summary>
        /// Setup for Operating Range > Dippr Liquid Method choosing
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_OperatingRangeSetupLiquid { get; set; }

        /// <summary>
        /// Operating Range Setup - NeoDIPPR - liquid method calculation table value (Dropdown)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_OperatingRangeSetupLiquidCategory { get; set; }

        /// <summary>
        /// The category of material being classified in the UI - Operating Range Setup
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_FluidCat { get; set; }

        #endregion


        #region UI DIPPR Calc.

        /// <summary>
        /// Contains UI essential datas while in DIPPR-mode
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Dippr DipprInfo { get; set; }

        /// <summary>
        /// The fluid method name is determined by matching the name in here
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_FluidNameMethodCode { get; set; }

        #endregion
    }
}
