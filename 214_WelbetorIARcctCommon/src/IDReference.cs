using System.Globalization;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Class <c>IDReference</c>
    /// Class for holding the Id and Label 
    /// Id and Label is bound to the combobox in few page
    /// </summary>
    [DataContract]
    public class IDReference
    {
        /// <summary>
        /// Stores the temperature values in the reference and we can get it directly without parsing the label
        /// </summary>
        private float mTemperatureValue = float.NaN;

        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        [DataMember]
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the Label
        /// </summary>
        [DataMember]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the temperture value in reference
        /// </summary>
        [DataMember]
        public float TemperatureValue
        {
            get
            {
                float tempLocal;
                // Label wins over a stored value whenever it parses as a number in the current
                // culture. For example, the label "25,5" gives 25.5 under a culture that uses a
                // comma as its decimal separator. Otherwise the last value set is returned, NaN by
                // default.
                if (float.TryParse(this.Label, NumberStyles.Float, CultureInfo.CurrentCulture, out tempLocal))
                {
                    this.mTemperatureValue = tempLocal;
                }

                return this.mTemperatureValue;
            }

            set
            {
                this.mTemperatureValue = value;
            }
        }
    }
}
