/*
 * Serializable set of standard curve coefficients for one ID, carried in the coefficient lists of
 * RCCT3StandardDownloadRequest and RCCT3StandardDownloadResponse. It has the same ID,
 * ReferenceDensity and CoefA members as Calculation, plus CoefB.
 */
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Every property is a DataMember, so all four values go over the wire; floats never set are
    /// sent as 0, unlike Range, whose bounds start as NaN.
    /// </summary>
    [DataContract]
    public class RCCT3StandardCoefficients
    {
        private int mID;
        /// <summary>
        /// Holds the coefficient labelled D0, matching Calculation.ReferenceDensity.
        /// </summary>
        private float mReferenceDensity;
        private float mCoefA;
        private float mCoefB;

        /// <summary>
        /// Coefficient Identifier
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

        /// <summary>
        /// Coefficient D0
        /// </summary>
        [DataMember]
        public float ReferenceDensity
        {
            get
            {
                return mReferenceDensity;
            }
            set
            {
                mReferenceDensity = value;
            }
        }

        /// <summary>
        /// Coefficient A
        /// </summary>
        [DataMember]
        public float CoefA
        {
            get
            {
                return mCoefA;
            }
            set
            {
                mCoefA = value;
            }
        }
        
        /// <summary>
        /// Coefficient B
        /// </summary>
        [DataMember]
        public float CoefB
        {
            get
            {
                return mCoefB;
            }
            set
            {
                mCoefB = value;
            }
        }
    }
}
