/*
 * Extends Parameter with a serializable integer id set only by the constructor, which hands the
 * base the string id and an empty string.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.Dtm.Parameters
{
    [DataContract]

    public class RcctParameter:Parameter
    {
        [DataMember]
        public Int32 RcctParameterId { get; private set; }

        public RcctParameter(Int32 rcctParameterId, string parameterId) :
            base(parameterId, "")
        {
            RcctParameterId = rcctParameterId;
        }
    }
}
