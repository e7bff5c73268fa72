/*
 * Defines a trend response and the two serializable types it carries. TrendData groups inlet and
 * outlet series of MeanValue points, one reference point, and optional lower and upper limits,
 * while MeanValue pairs a time with a value. Both are marked DataContract and Serializable, so
 * they work with the data contract serializer and with serializers that use the Serializable
 * attribute.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    #region TrendDataResponseMessage
    [DataContract]
    [KnownType(typeof(MeanValue))]
    public sealed class TrendDataResponseMessage
        : AdvancedFunctionDtmResponseMessage
    {
        [DataMember]
        public TrendData Data { get; set; }

        [DataMember]
        public bool IsSuccessed { get; set; }
    }
    #endregion

    #region TrendData
    [DataContract]
    [Serializable]
    public class TrendData
    {
        [DataMember]
        public System.Collections.Generic.IList<MeanValue> InletValues { get; set; }

        [DataMember]
        public System.Collections.Generic.IList<MeanValue> OutletValues { get; set; }

        [DataMember]
        public MeanValue ReferenceValue { get; set; }

        /// <summary>
        /// Nullable so an absent limit can be told apart from a limit of 0.0.
        /// </summary>
        [DataMember]
        public Nullable<double> LowerLimit { get; set; }

        [DataMember]
        public Nullable<double> UpperLimit { get; set; }
    }
    #endregion

    #region MeanValue
    [DataContract]
    [Serializable]
    public class MeanValue
    {
        [DataMember]
        public double Time { get; set; }

        [DataMember]
        public double Value { get; set; }
    }
    #endregion

}
