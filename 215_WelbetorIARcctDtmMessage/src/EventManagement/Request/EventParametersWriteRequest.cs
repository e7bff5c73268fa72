/*
 * Sealed request holding a list of RCCTEventParametersInfo entries, sent with the invoke id given
 * to the base.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Collections.Generic;
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request
{
    [DataContract]
    public sealed class EventParametersWriteRequest
        : AdvancedFunctionDtmRequestMessage
    {
        private List<RCCTEventParametersInfo> parameters;
        [DataMember]
        public List<RCCTEventParametersInfo> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        public EventParametersWriteRequest(Guid invokeId)
            : base(invokeId) 
        {
            // Starting with an empty list lets callers add entries at once without a null check.
            // The public setter can still replace the list, including with null.
            parameters = new List<RCCTEventParametersInfo>();
        }
    }
}
