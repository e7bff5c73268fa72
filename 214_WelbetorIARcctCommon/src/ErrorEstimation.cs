/*
 * Serializable record that pairs one DataPair with a calculated float value and five further float
 * values.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    [DataContract]
    public class ErrorEstimation
    {
        private DataPair mDataPair;

        #region DataMember
        [DataMember]
        public DataPair DataPair
        {
            // On first read the getter creates an empty DataPair, so readers never get null.
            // Setting null is allowed, but the next read replaces it with a new empty pair.
            get
            {
                if(mDataPair == null)
                {
                    mDataPair = new DataPair();
                }
                return mDataPair;
            }
            set { mDataPair = value; }
        }

        [DataMember]
        public float CalculatedValue { get; set; }

        [DataMember]
        public float DCf { get; set; }

        [DataMember]
        public float DCp { get; set; }

        [DataMember]
        public float DCt { get; set; }

        [DataMember]
        public float DCi { get; set; }

        [DataMember]
        public float DC { get; set; }
        
        #endregion
    } 
    
}
