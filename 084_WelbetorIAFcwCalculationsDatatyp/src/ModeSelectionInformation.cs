/*
 * Holds two integer mode selectors for the flow calculation: the simple-flow calculation type and
 * the data-reference mode. Both members are marked required, so DataContractSerializer throws when
 * deserializing data that lacks either one.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// The [Serializable] mark also lets serializers outside the data-contract system persist this
    /// class.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class ModeSelectionInformation
    {
        #region Xmtr Simple Flow

        /// <summary>
        /// 流量演算（絶対圧モード、オフセットモード、ガス直接モード、液体直接）の演算タイプ
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 Xmtr_SimpleFlowCalcMode { get; set; }

        #endregion


        #region Xmtr Dyn.

        /// <summary>
        /// 「前回なし固定」データ参照モード
        /// </summary>
        [DataMemberAttribute(IsRequired = true)]
        public Int32 UI_NeverUsedRecord { get; set; }

        #endregion
    }
}
