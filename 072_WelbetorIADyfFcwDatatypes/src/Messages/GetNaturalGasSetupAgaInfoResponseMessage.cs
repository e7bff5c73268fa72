/*
 * Returns a method-name string and a list of doubles named Y21.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup;

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetNaturalGasSetupAgaInfoResponseMessage : FcwResponseMessage
    {
        public GetNaturalGasSetupAgaInfoResponseMessage(string methodName, List<double> y21)
        {
            // The list reference is stored as given, so later changes by the caller show through
            // Y21.
            Gbl_Aga8DetailMethodName = methodName;
            Y21 = y21;
        }

        /// <summary>
        /// Not required: if the payload lacks it, the property stays null after deserialization.
        /// </summary>
        [DataMember]
        public string Gbl_Aga8DetailMethodName { get; set; }

        /// <summary>
        /// Backing field behind the lazily created list in Y21.
        /// </summary>
        private List<double> y21;
        [DataMember(IsRequired=true)]
        public List<double> Y21 {
            // Replaces a null field with an empty list on first read, so readers never get null
            // even when the constructor or the serializer left the field unset.
            get
            {
                if (y21 == null)
                {
                    y21 = new List<double>();
                }
                return y21;
            }
            // The private setter limits assignment to the constructor and the serializer.
            private set { y21 = value; }
        }
    }
}
