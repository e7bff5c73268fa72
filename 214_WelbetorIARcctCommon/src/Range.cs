/*
 * Serializable pair of decimal bounds that both default to zero; nothing here keeps Minimum at or
 * below Maximum.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    [DataContract]
    public class Range
    {
        private decimal mMinimum;
        private decimal mMaximum;

        [DataMember]
        public decimal Minimum
        {
            get { return mMinimum; }
            set { mMinimum = value; }
        }

        [DataMember]
        public decimal Maximum
        {
            get { return mMaximum; }
            set { mMaximum = value; }
        }
    }
}
