/*
 * Sealed data-contract request holding a set number next to the invoke id handed to the base
 * constructor.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Request
{
    #region ReadCoefficientDtmRequestMessage
    [DataContract]
    public sealed class ReadCoefficientDtmRequestMessage
        : AdvancedFunctionDtmRequestMessage
    {
        [DataMember]
        public int SetNumber { get; private set; }
        public ReadCoefficientDtmRequestMessage(Guid invokeId, int setNumber)
            : base(invokeId)
        {
            // The value is stored as given; no range check is made here.
            this.SetNumber = setNumber;
        }
    }
    #endregion
}
