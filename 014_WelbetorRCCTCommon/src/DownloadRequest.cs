using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
   /// <summary>
    /// Base class to hold Download parameters for RCCT 3 Standard，RCCT 3 Advance, RCCT 9, RCCT 8 
    /// </summary>
    [KnownType(typeof(RCCT3AdvanceDownloadRequest))]
    [KnownType(typeof(RCCT3StandardDownloadRequest))]
    [DataContract]
    public abstract class DownloadRequest
    {
        /// <summary>
        /// Both switches default to false, so unless a caller sets them the existing coefficients
        /// are read and unit conflicts are checked.
        /// </summary>
        private bool mByPassReadExistingCoeffs;

        /// <summary>
        /// Set by caller to skip reading the existing coefficients from the device.
        /// </summary>
        [DataMember]
        public virtual bool ByPassReadExistingCoeffs
        {
            get
            {
                return mByPassReadExistingCoeffs;
            }
            set
            {
                mByPassReadExistingCoeffs = value;
            }
        }

        /// <summary>
        /// When set, the unit conflict check is skipped and the temperature is overwritten, per the
        /// property summary.
        /// </summary>
        private bool mByPassCheckUnitConflict;

        /// <summary>
        /// Set by caller if they don't care if there is a temperature conflict.  This will overwrite the temperature.
        /// </summary>
        [DataMember]
        public virtual bool ByPassCheckUnitConflict
        {
            get
            {
                return mByPassCheckUnitConflict;
            }
            set
            {
                mByPassCheckUnitConflict = value;
            }
        }
    }

    /// <summary>
    /// Holds members specific to standard download calculation data to device.
    /// </summary>
    [DataContract]
    public class RCCT3StandardDownloadRequest : DownloadRequest
    {
        /// <summary>
        /// These values are what get written to the device; each element carries its own ID so that
        /// sets can be told apart.
        /// </summary>
        private List<RCCT3StandardCoefficients> mCoefficients;
        private float mReferenceTemperature;
        private EnumUnit mTemperatureUnit;
        private EnumUnit mDensityUnit;
        
        /// <summary>
        /// Input Coefficients
        /// </summary>
        [DataMember]
        public List<RCCT3StandardCoefficients> Coefficients
        {
            get
            {
                // An empty list is returned when none were supplied, so the business layer always
                // has a list to loop over.
                if (mCoefficients == null)
                {
                    mCoefficients = new List<RCCT3StandardCoefficients>();
                }
                return mCoefficients;
            }
            set
            {
                mCoefficients = value;
            }
        }

        /// <summary>
        /// Input Reference Temperature
        /// </summary>
        [DataMember]
        public float ReferenceTemperature
        {
            get
            {
                return mReferenceTemperature;
            }
            set
            {
                mReferenceTemperature = value;
            }
        }
        
        /// <summary>
        /// Input Temperature Unit
        /// </summary>
        [DataMember]
        public EnumUnit TemperatureUnit
        {
            get
            {
                return mTemperatureUnit;
            }
            set
            {
                mTemperatureUnit = value;
            }
        }

        /// <summary>
        /// Input Density Unit
        /// </summary>
        [DataMember]
        public EnumUnit DensityUnit
        {
            get
            {
                return mDensityUnit;
            }
            set
            {
                mDensityUnit = value;
            }
        }
    }
}
