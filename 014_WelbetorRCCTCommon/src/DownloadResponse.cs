/*
 * Serializable result of a download to the device: an abstract base of boolean status flags plus
 * an error string, and a standard subtype that adds the coefficient list. The KnownType attributes
 * let a data contract serializer read or write either listed subtype where the abstract base is
 * the declared type. Every flag starts false and the error string starts null until the code
 * filling the response sets them, so a fresh response reports no existing coefficients, no
 * conflicts and no violations.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Base class to hold Download parameters for RCCT 3 Standard，RCCT 3 Advance, RCCT 9, RCCT 8 
    /// </summary>
    [KnownType(typeof(RCCT3StandardDownloadResponse))]
    [KnownType(typeof(RCCT3AdvanceDownloadResponse))]
    [DataContract]
    public abstract class DownloadResponse
    {
        private bool mIsCoefficientExisting;

        /// <summary>
        /// Set to true if existing coefficients were found within the device.
        /// </summary>
        [DataMember]
        public virtual bool IsCoefficientExisting
        {
            get
            {
                return mIsCoefficientExisting;
            }
            set
            {
                mIsCoefficientExisting = value;
            }
        }

        private bool mIsDensityUnitConflict;

        /// <summary>
        /// The density and temperature conflict flags are separate members, so a response can
        /// report either one, both or neither.
        /// </summary>
        [DataMember]
        public virtual bool IsDensityUnitConflict
        {
            get
            {
                return mIsDensityUnitConflict;
            }
            set
            {
                mIsDensityUnitConflict = value;
            }
        }

        private bool mIsTemperatureUnitConflict;

        [DataMember]
        public virtual bool IsTemperatureUnitConflict
        {
            get
            {
                return mIsTemperatureUnitConflict;
            }
            set
            {
                mIsTemperatureUnitConflict = value;
            }
        }
        
        private bool mIsTemperatureSIUnitViolation;

        /// <summary>
        /// The temperature, density and concentration SI violation flags are independent, so each
        /// quantity is reported on its own.
        /// </summary>
        [DataMember]
        public virtual bool IsTemperatureSIUnitViolation
        {
            get
            {
                return mIsTemperatureSIUnitViolation;
            }
            set
            {
                mIsTemperatureSIUnitViolation = value;
            }
        }

        private bool mIsDensitySIUnitViolation;

        [DataMember]
        public virtual bool IsDensitySIUnitViolation
        {
            get
            {
                return mIsDensitySIUnitViolation;
            }
            set
            {
                mIsDensitySIUnitViolation = value;
            }
        }

        private bool mIsConcentrationSIUnitViolation;

        [DataMember]
        public virtual bool IsConcentrationSIUnitViolation
        {
            get
            {
                return mIsConcentrationSIUnitViolation;
            }
            set
            {
                mIsConcentrationSIUnitViolation = value;
            }
        }

        private string mDownloadException;

        /// <summary>
        /// Exception text travels as a plain string, so it serializes like the other members; it
        /// stays null unless set.
        /// </summary>
        [DataMember]
        public virtual string DownloadException
        {
            get
            {
                return mDownloadException;
            }
            set
            {
                mDownloadException = value;
            }
        }
    }

    /// <summary>
    /// Holds members specific to a download so UI knows what to expect back
    /// inside this structure.
    /// </summary>
    [DataContract]
    public class RCCT3StandardDownloadResponse : DownloadResponse
    {
        private List<RCCT3StandardCoefficients> mCoefficients;

        /// <summary>
        /// Input Coefficients
        /// </summary>
        [DataMember]
        public List<RCCT3StandardCoefficients> Coefficients
        {
            get
            {
                // Creating the list lazily means readers can add to Coefficients without a null
                // check; assigning null only makes the next read create a fresh empty list.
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
    }
}
