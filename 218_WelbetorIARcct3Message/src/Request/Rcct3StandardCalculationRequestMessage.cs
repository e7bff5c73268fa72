/*
 * Carries the inputs of a standard calculation with the same data members as the advanced request,
 * so a client can fill either shape the same way. Both lists are created on first read and are
 * changed in place rather than assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Welbetor.IA.Rcct;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct3.Message.Request
{
    [DataContract]
    public class Rcct3StandardCalculationRequestMessage: Rcct3BaseRequestMessage
    {
        private List<Calculation> mCalculationData;
        private List<IDReference> mIDReferences;

        public Rcct3StandardCalculationRequestMessage()
            : base()
        {
        }

        [DataMember]
        public virtual List<IDReference> IDReferences
        {
            get
            {
                if (mIDReferences == null)
                {
                    mIDReferences = new List<IDReference>();
                }
                return mIDReferences;
            }
        }

        [DataMember]
        public string Revision { get; set; }

        [DataMember]
        public EnumUnit XUnit { get; set; }

        [DataMember]
        public EnumUnit YUnit { get; set; }

        [DataMember]
        public decimal ReferenceTemperature { get; set; }

        [DataMember]
        public List<Calculation> CalculationData
        {
            // This getter creates the list when the field is null, which covers both a new object
            // and one rebuilt by the serializer without running a constructor.
            get
            {
                if (mCalculationData == null)
                {
                    mCalculationData = new List<Calculation>();
                }
                return mCalculationData;
            }
        }

        [DataMember]
        public Range TemperatureRange { get; set; }
    }
}
