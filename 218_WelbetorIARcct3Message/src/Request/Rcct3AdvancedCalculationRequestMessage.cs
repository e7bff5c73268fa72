/*
 * Carries the inputs of an advanced calculation: unit and temperature settings, a temperature
 * range, and two lists. Callers fill both lists in place through get-only properties, which create
 * each list the first time it is read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Welbetor.IA.Rcct;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct3.Message.Request
{
    [DataContract]
    public class Rcct3AdvancedCalculationRequestMessage : Rcct3BaseRequestMessage
    {
        private List<Calculation> mCalculationData;
        private List<IDReference> mIDReferences;

        public Rcct3AdvancedCalculationRequestMessage()
            :base()
        {
        }

        [DataMember]
        public List<IDReference> IDReferences
        {
            // DataContractSerializer skips constructors when it rebuilds an object, so this field
            // is still null after deserialization. Creating the list here means callers never get
            // null, and the serializer gets a list it can fill through this getter.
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

        /// <summary>
        /// With no setter, the list can be cleared or added to but never replaced; it is created on
        /// first read, as IDReferences is.
        /// </summary>
        [DataMember]
        public List<Calculation> CalculationData
        {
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
