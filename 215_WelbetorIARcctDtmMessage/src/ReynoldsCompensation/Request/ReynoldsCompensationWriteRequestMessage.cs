/*
 * Carries three Reynolds-number compensation coefficients (K0, K1, K2) as a serializable request.
 * A caller builds it with an invoke id and then sets each coefficient through its property.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Request
{
    /// <summary>
    /// レイノルズ数補正係数係数K#書き込み
    /// </summary>
    [DataContract]
    public class ReynoldsCompensationWriteRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// The invoke id goes only to the base constructor, so the coefficients start at 0 until
        /// they are set.
        /// </summary>
        public ReynoldsCompensationWriteRequestMessage(Guid invokeId) : base(invokeId)
        {
        }

        /// <summary>
        /// レイノルズ数補正係数K0
        /// </summary>
        [DataMember]
        public float VK0
        {
            // An unset float auto-property stays 0, so a coefficient the caller never assigns is
            // serialized as 0.
            get;
            set;
        }

        /// <summary>
        /// レイノルズ数補正係数K1
        /// </summary>
        [DataMember]
        public float VK1
        {
            get;
            set;
        }

        /// <summary>
        /// レイノルズ数補正係数K2
        /// </summary>
        [DataMember]
        public float VK2
        {
            get;
            set;
        }
    }
}
