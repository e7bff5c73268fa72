using System.Runtime.Serialization;
using System.Windows.Controls;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Class to hold ID/Label pairs, such as unit names or coefficient names.
    /// </summary>
    [DataContract]
    public class IDReference
    {
        /// <summary>
        /// Pairs an ID with its display label; the same type serves unit names and coefficient
        /// names.
        /// </summary>
        private int mID;

        /// <summary>
        /// ID of ID/Label pair
        /// </summary>
        [DataMember]
        public int ID
        {
            get
            {
                return mID;
            }
            set
            {
                mID = value;
            }
        }
        
        private string mLabel;

        /// <summary>
        /// Label of ID/Label pair
        /// </summary>
        [DataMember]
        public string Label
        {
            get
            {
                return mLabel;
            }
            set
            {
                mLabel = value;
            }
        }

        // Used for DConc calculation for RCCT-9
        // This system always stays in Kelvin
        private float mTemperatureValue = float.NaN;

        /// <summary>
        /// NaN means no temperature was supplied; use float.IsNaN to test for it.
        /// </summary>
        [DataMember]
        public float TemperatureValue
        {
            get
            {
                return mTemperatureValue;
            }
            set
            {
                mTemperatureValue = value;
            }
        }
    }
}
