/*
 * Sends a list of doubles named Y21 and a TotalMole value, the write-side counterpart of the Aga
 * info reply.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup;

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetNaturalGasSetupAgaInfoRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// The caller's list reference is stored rather than copied, so changes made before
        /// serialization are sent.
        /// </summary>
        public SetNaturalGasSetupAgaInfoRequestMessage(List<double> y21, double totalMole)
        {
            Y21 = y21;
            TotalMole = totalMole;
        }

        /// <summary>
        /// Backing field behind the lazily created list in Y21.
        /// </summary>
        private List<double> y21;
        [DataMember(IsRequired = true)]
        public List<double> Y21
        {
            // Turns a null field into an empty list on first read, so Y21 never returns null even
            // when null was passed in or the serializer skipped construction.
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

        /// <summary>
        /// Required double; 0.0 is still written.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double TotalMole { get; set; }
    }
}
