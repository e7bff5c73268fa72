using System;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Simple class to hold a min and max value for a range.
    /// </summary>
    [DataContract]
    public class Range
    {
        /// <summary>
        /// NaN marks a bound that was never set. Because NaN compares false with every value,
        /// callers must test for it using float.IsNaN.
        /// </summary>
        private float mMinimum = float.NaN;

        /// <summary>
        /// Range minimum
        /// </summary>
        [DataMember]
        public float Minimum
        {
            get
            {
                return mMinimum;
            }
            set
            {
                mMinimum = value;
            }
        }
        
        /// <summary>
        /// The default is NaN here too. Nothing checks that Minimum is not greater than Maximum.
        /// </summary>
        private float mMaximum = float.NaN;

        /// <summary>
        /// Range Maximum.
        /// </summary>
        [DataMember]
        public float Maximum
        {
            get
            {
                return mMaximum;
            }
            set
            {
                mMaximum = value;
            }
        }
    }
}
