/*
 * Data-contract request carrying a set number beside the invoke id passed to the base. The private
 * setter keeps SetNumber fixed after construction, apart from deserialization.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Request
{
    #region ClearExistingCoefDtmRequestMessage
    [DataContract]
    public class ClearExistingCoefDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        [DataMember]
        public int SetNumber { get; private set; }
        public ClearExistingCoefDtmRequestMessage(Guid invokeId, int setNumber)
            : base(invokeId)
        {
            this.SetNumber = setNumber;
        }
    }
    #endregion
}
