/*
 * Requests report data for one TuHC verification result number. The constructor takes the invoke
 * id, which goes to the base, and stores the result number and enhanced-result choice.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct4.Message;
using System.Runtime.Serialization;


namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// カレント情報取得要求メッセージ
    /// </summary>
    [DataContract]
    public sealed class LoadReportDataRequestMessage3 : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// 現在のTuHC検定結果番号
        /// </summary>
        [DataMember]
        public int TuHCCurrentResultNumber
        {
            get;
            set;
        }

        /// <summary>
        /// 拡張検定のAccessレジスタ個数の選択要求
        /// </summary>
        [DataMember]
        public bool IsEnhancedResultEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Because the enhanced flag is optional, a call such as (id, 5) asks for result 5 with the
        /// flag false.
        /// </summary>
        public LoadReportDataRequestMessage3(Guid invokeId, int tuHCCurrentResultNumber, bool isEnhancedResultEnabled = false)
            : base(invokeId)
        {
            // No range check happens here, so any int, including 0 or a negative number, is stored
            // as given.
            TuHCCurrentResultNumber = tuHCCurrentResultNumber;
            IsEnhancedResultEnabled = isEnhancedResultEnabled;
        }
    }
}
