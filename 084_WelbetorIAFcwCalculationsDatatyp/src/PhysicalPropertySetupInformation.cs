using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// Most list members are parallel tables of density or viscosity points, for example
    /// UI_DensAbsPress, UI_DensTemp and UI_Dens, each with a "Standard" counterpart. This record
    /// does not check that the lists have matching lengths. UI_FluidNameMethodCode is the only
    /// member not marked IsRequired, so it may be absent and will then deserialize as zero.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class PhysicalPropertySetupInformation
    {
        #region UI Physical Property Setup

        /// <summary>
        /// The selection made in the UI - Physical Property Setup
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_FluidType { get; set; }

        /// <summary>
        /// The selection made in the UI - Operating Range Setup, identifies the group that the fluids are categorized
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_FluidCat { get; set; }

        /// <summary>
        /// 変換機能で使用する分圧値を求める式の分母（気体密度）
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Mgt_GasDensPressDiv { get; set; }

        /// <summary>
        /// 気体密度の温度に関わる計算の分母項
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Mgt_GasDensTempDiv { get; set; }

        /// <summary>
        /// 変換機能で使用する分圧値を求める式の分母（液体密度-温度計換算用）
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Mgt_LqdDensTempDiv { get; set; }

        /// <summary>
        /// The unit of pressure of temperature with respect to standard pressure and temperature of the fluid.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_DensUnit { get; set; }

        /// <summary>
        /// Set the unit of viscosity in the setup
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_ViscUnit { get; set; }

        /// <summary>
        /// 流体範囲の温度の単位
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int16 UI_RangeTUnit { get; set; }

        /// <summary>
        /// UI Input Value: unit of input value for reference density
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_RefDensUnit { get; set; }

        /// <summary>
        /// This is the ratio of specific heats (Cp/Cv). (Isen_Exp)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_IsenExpValue { get; set; }

        /// <summary>
        /// 変換機能で使用する分圧値を求める式の分母（気体密度-温度計換算用）
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Mgt_GasVisTempDiv { get; set; }

        /// <summary>
        /// UI Input Value: the fluid name (桁数上限：NeoDIPPR None場，複数吸収可能，Text Limit：10バイト)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String UI_FluidName { get; set; }

        /// <summary>
        /// Viscosity temperature points, kept alongside UI_Visc.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> UI_ViscTemp { get; set; }

        /// <summary>
        /// Standard-state copy of UI_ViscTemp.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> UI_ViscTempStandard { get; set; }

        /// <summary>
        /// Standard-state viscosity values, kept alongside UI_ViscTempStandard.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> UI_ViscStandard { get; set; }

        /// <summary>
        /// 変換機能で使用する分圧値を求める式の分母（液体粘度-温度計換算用）
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Mgt_LqdVisTempDiv { get; set; }

        /// <summary>
        /// UI Input Value: the list of pressure values for the fluid（桁数上限：NeoDIPPR 絶対圧ｘ〇場，複数吸収可能，Text Limit：10バイト）
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> UI_DensAbsPress { get; set; }

        /// <summary>
        /// Density temperature points, kept alongside UI_Dens and UI_DensAbsPress.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> UI_DensTemp { get; set; }

        /// <summary>
        /// Density values at the matching UI_DensTemp and UI_DensAbsPress points.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> UI_Dens { get; set; }

        /// <summary>
        /// Standard-state copy of UI_Dens.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> UI_DensStandard { get; set; }

        /// <summary>
        /// 流体範囲の圧力の単位
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_RangePUnit { get; set; }

        /// <summary>
        /// UI_DensAbsPress 絶対圧値 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> UI_DensAbsPressStandard { get; set; }

        /// <summary>
        /// UI_PressRef 参照大気圧値 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_AtmPressStandard { get; set; }

        /// <summary>
        /// UI_DensTemp 絶対温度値 基準状態
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> UI_DensTempStandard { get; set; }

        /// <summary>
        /// UI Input Value: the value of reference density for the fluid（基準状態と参照状態の切り替え要検討，内部計算条件を基準状態にステータイゼーションするため）
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RefDensValueStandard { get; set; }

        /// <summary>
        /// UI Input Value: The molecular weight (NeoDIPPR None場，桁数上限は6)
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_MolWeight { get; set; }

        /// <summary>
        /// Viscosity values at the matching UI_ViscTemp points.
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public List<Double> UI_Visc { get; set; }

        /// <summary>
        /// UI Input Value: the value of reference density for the fluid
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Double UI_RefDensValue { get; set; }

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
        /// 物性解析エンジン名
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_PhysicalPropertyName { get; set; }

        /// <summary>
        /// Physical Property Setup calculation method category - setup for drop calcuation table for each property position
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public String Gbl_PhysicalPropertyCategory { get; set; }

        #endregion


        #region UI DIPPR-Calc

        /// <summary>
        /// The fluid method name is determined by matching the name in here
        /// </summary>
        [DataMemberAttribute]
        public Int32 UI_FluidNameMethodCode { get; set; }

        #endregion
    }
}
