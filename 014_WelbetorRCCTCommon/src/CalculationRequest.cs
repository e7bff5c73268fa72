using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Base class for all Calculation Requests
    /// </summary>
    [KnownType(typeof(RCCT3AdvanceCalculationRequest))]
    [KnownType(typeof(RCCT3StandardCalculationRequest))]
    [DataContract]
    public abstract class CalculationRequest
    {
        /// <summary>
        /// Data contract serialization does not run constructors or field initializers, so every
        /// list property here creates its list lazily on first read; callers can add items without
        /// a null check even after deserialization.
        /// </summary>
        private List<Calculation> mCalculationData;
        private List<IDReference> mIDReferences;
        private string mRevision;
        private EnumUnit mXUnit;
        private EnumUnit mYUnit;
        /// <summary>
        /// Kelvin, per the property summary; the default of zero is not replaced with any reference
        /// value here.
        /// </summary>
        private float mReferenceTemperature;

        // Standard only inputs
        private Range mTemperatureRange;
        /// <summary>
        /// The fields from here down are filled in only for standard calculations; for other
        /// request types they stay at their defaults.
        /// </summary>
        private float mTemperatureAccuracy;
        private float mTemperatureVariance;
        private float mDensityAccuracy;
        private float mDensityVariance;
        private float mMassFlowAccuracy;

        /// <summary>
        /// List of ID References used in this calculation.
        /// </summary>
        [DataMember]
        public virtual List<IDReference> IDReferences
        {
            get
            {
                // A deserialized message with no IDReferences element leaves the field null; this
                // read then returns an empty list.
                if (mIDReferences == null)
                {
                    mIDReferences = new List<IDReference>();
                }
                return mIDReferences;
            }
            set
            {
                // Null is accepted and becomes an empty list on the next read, so a caller holding
                // the previous list loses its link to this request.
                mIDReferences = value;
            }
        }

        /// <summary>
        /// Firmware revision of device with which this calculation is to be used.
        /// </summary>
        [DataMember]
        public virtual string Revision
        {
            get
            {
                return mRevision;
            }
            set
            {
                mRevision = value;
            }
        }

        /// <summary>
        /// Setting of the Units switch (AI or RAI) for the XValue.
        /// </summary>
        [DataMember]
        public virtual EnumUnit XUnit
        {
            get
            {
                return mXUnit;
            }
            set
            {
                mXUnit = value;
            }
        }

        /// <summary>
        /// Setting of the Units switch (AI or RAI) for the YValue.
        /// </summary>
        [DataMember]
        public virtual EnumUnit YUnit
        {
            get
            {
                return mYUnit;
            }
            set
            {
                mYUnit = value;
            }
        }

        /// <summary>
        /// Reference temperature.  Specified in degrees Kelvin
        /// </summary>
        [DataMember]
        public virtual float ReferenceTemperature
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
        /// List of Calculation objects
        /// </summary>
        [DataMember]
        public virtual List<Calculation> CalculationData
        {
            get
            {
                // Also covers a request deserialized without CalculationData: an empty list is
                // returned, never null.
                if (mCalculationData == null)
                {
                    mCalculationData = new List<Calculation>();
                }
                return mCalculationData;
            }
            set
            {
                mCalculationData = value;
            }
        }

        /// <summary>
        /// Temperature range.  This is the RV Range setting in the device.  Specified in degrees Kelvin
        /// </summary>
        [DataMember]
        public virtual Range TemperatureRange
        {
            get
            {
                // Unlike the lists, this is not created lazily and stays null until it is set, so
                // callers must check for null before reading Minimum or Maximum.
                return mTemperatureRange;
            }
            set
            {
                mTemperatureRange = value;
            }
        }

        /// <summary>
        /// Temperature accuracy input from user.
        /// </summary>
        [DataMember]
        public virtual float TemperatureAccuracy
        {
            get
            {
                return mTemperatureAccuracy;
            }
            set
            {
                mTemperatureAccuracy = value;
            }
        }

        /// <summary>
        ///  Temperature variance input from user.
        /// </summary>

        [DataMember]
        public virtual float TemperatureVariance
        {
            get
            {
                return mTemperatureVariance;
            }
            set
            {
                mTemperatureVariance = value;
            }
        }

        /// <summary>
        ///  Density accuracy input from user.
        /// </summary>

        [DataMember]
        public virtual float DensityAccuracy
        {
            get
            {
                return mDensityAccuracy;
            }
            set
            {
                mDensityAccuracy = value;
            }
        }

        /// <summary>
        ///  Density variance input from user.
        /// </summary>
        [DataMember]
        public virtual float DensityVariance
        {
            get
            {
                return mDensityVariance;
            }
            set
            {
                mDensityVariance = value;
            }
        }

        /// <summary>
        ///  Mass Flow accuracy input from user.
        /// </summary>
        [DataMember]
        public virtual float MassFlowAccuracy
        {
            get
            {
                return mMassFlowAccuracy;
            }
            set
            {
                mMassFlowAccuracy = value;
            }
        }

    }

    /// <summary>
    /// Holds members specific to standard calculations (RCCT-3 RCCT-8)
    /// </summary>
    [DataContract]
    public class RCCT3StandardCalculationRequest : CalculationRequest
    {
    }
}
