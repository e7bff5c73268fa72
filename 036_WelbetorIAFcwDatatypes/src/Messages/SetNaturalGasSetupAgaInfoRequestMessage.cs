using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Message to update the NaturalGasSetupAgaInfo, which is coupled to the FCW Calculations Library.
    /// </summary>
    [DataContract]
    public class SetNaturalGasSetupAgaInfoRequestMessage : FcwRequestMessage
    {
        private List<double> y21;

        /// <summary>
        /// Get/Set the Y21.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<double> Y21
        {
            get
            {
                // Creating the list on first read keeps Y21 non-null when null was assigned or
                // deserialization left the field unset, since the serializer skips constructors.
                if (this.y21 == null)
                {
                    this.y21 = new List<double>();
                }
                return this.y21;
            }
            // A private setter still lets DataContractSerializer assign the list.
            private set
            {
                this.y21 = value;
            }
        }

        /// <summary>
        /// Gets/Sets the TotalMole.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double TotalMole { get; set; }

        /// <summary>
        /// A constructor for an initiated object.
        /// </summary>
        /// <param name="y21">Corresponds to the Y21 initial value.</param>
        /// <param name="totalMole">Corresponds to the total mole initial parameter.</param>
        public SetNaturalGasSetupAgaInfoRequestMessage(List<double> y21, double totalMole)
        {
            // The caller's list is kept by reference, not copied.
            this.Y21 = y21;
            this.TotalMole = totalMole;
        }
    }
}
