/*
 * Holds the request for the advanced calculation: eight input collections, a revision string and
 * the concentration settings. Each collection and the settings are created empty on first read, so
 * their getters never return null even after null is assigned. Equals treats two requests as equal
 * when all eight collections match under their own Equals and the density, temperature and
 * concentration unit keys are the same. The revision and the non-unit settings play no part in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.Properties;

namespace Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel
{
    /// <summary>
    /// Class used to Store request models for Advanced Algorithm input, it is derived from
    /// IEquitable parent class so that Comparison of Objects are possible
    /// </summary>
    public class AdvancedRequestModel : IEquatable<AdvancedRequestModel>
    {

        /// <summary>
        /// Member variables and Properites classes for holding the List<> of X-Y pair list used in the UI
        /// As well as XML
        /// For getter used the default initialization
        /// Separate Getter-setter functons
        /// </summary>
        #region Properties

        private AdvancedInputCollection mDataCollection1;

        /// <summary>
        /// First of eight input slots, all built the same way. Assigning null does not stick: the
        /// next get replaces it with a new empty collection whose IDReference is still unset.
        /// </summary>
        public AdvancedInputCollection AdvancedDataCollection1
        {
            get
            {
                if (mDataCollection1 == null)
                {
                    mDataCollection1 = new AdvancedInputCollection();
                }
                return mDataCollection1;
            }
            set { mDataCollection1 = value; }
        }


        private AdvancedInputCollection mDataCollection2;

        /// <summary>
        /// Second slot, with the same lazy creation as the first.
        /// </summary>
        public AdvancedInputCollection AdvancedDataCollection2
        {
            get
            {
                if (mDataCollection2 == null)
                {
                    mDataCollection2 = new AdvancedInputCollection();
                }
                return mDataCollection2;
            }
            set { mDataCollection2 = value; }
        }

        private AdvancedInputCollection mDataCollection3;

        /// <summary>
        /// Third slot, lazily created like the others.
        /// </summary>
        public AdvancedInputCollection AdvancedDataCollection3
        {
            get
            {
                if (mDataCollection3 == null)
                {
                    mDataCollection3 = new AdvancedInputCollection();
                }
                return mDataCollection3;
            }
            set { mDataCollection3 = value; }
        }

        private AdvancedInputCollection mDataCollection4;

        public AdvancedInputCollection AdvancedDataCollection4
        {
            get
            {
                if (mDataCollection4 == null)
                {
                    mDataCollection4 = new AdvancedInputCollection();
                }
                return mDataCollection4;
            }
            set { mDataCollection4 = value; }
        }

        private AdvancedInputCollection mDataCollection5;

        public AdvancedInputCollection AdvancedDataCollection5
        {
            get
            {
                if (mDataCollection5 == null)
                {
                    mDataCollection5 = new AdvancedInputCollection();
                }
                return mDataCollection5;
            }
            set { mDataCollection5 = value; }
        }

        private AdvancedInputCollection mDataCollection6;

        public AdvancedInputCollection AdvancedDataCollection6
        {
            get
            {
                if (mDataCollection6 == null)
                {
                    mDataCollection6 = new AdvancedInputCollection();
                }
                return mDataCollection6;
            }
            set { mDataCollection6 = value; }
        }

        private AdvancedInputCollection mDataCollection7;

        public AdvancedInputCollection AdvancedDataCollection7
        {
            get
            {
                if (mDataCollection7 == null)
                {
                    mDataCollection7 = new AdvancedInputCollection();
                }
                return mDataCollection7;
            }
            set { mDataCollection7 = value; }
        }

        private AdvancedInputCollection mDataCollection8;

        /// <summary>
        /// Eighth and last slot; Equals compares it exactly like the other seven.
        /// </summary>
        public AdvancedInputCollection AdvancedDataCollection8
        {
            get
            {
                if (mDataCollection8 == null)
                {
                    mDataCollection8 = new AdvancedInputCollection();
                }
                return mDataCollection8;
            }
            set { mDataCollection8 = value; }
        }

        #endregion

        /// <summary>
        /// Starts as an empty string rather than null. Equals ignores it, so two requests differing
        /// only in revision compare equal.
        /// </summary>
        private string mRevision = string.Empty;

        public string Revision
        {
            get { return mRevision; }
            set { mRevision = value; }
        }

        /// <summary>
        /// Lazily created like the collections. Only the three unit keys reachable from here take
        /// part in Equals; accuracies, variances, ranges and the reference temperature do not.
        /// </summary>
        private ConcentrationSettings mConcentrationSettings;

        public ConcentrationSettings ConcentrationSettings
        {
            get
            {
                if (mConcentrationSettings == null)
                {
                    mConcentrationSettings = new ConcentrationSettings();
                }
                return mConcentrationSettings;
            }
            set { mConcentrationSettings = value; }
        }


        /// <summary>
        /// Returns false for null and true for the same instance before any property is read.
        /// </summary>
        public bool Equals(AdvancedRequestModel other)
        {
            bool returnBool = false;
            if (object.ReferenceEquals(other, null))
            {
                returnBool = false;
                return returnBool;
            }
            // Object equality
            if (Object.ReferenceEquals(this, other))
            {
                returnBool = true;
                return returnBool;
            }
            // All eight comparisons run, even after one fails. Reading the properties on both
            // sides creates empty collections for unset slots, so calling Equals can allocate on
            // both objects.
            bool bDataCollection1 = this.AdvancedDataCollection1.Equals(other.AdvancedDataCollection1);
            bool bDataCollection2 = this.AdvancedDataCollection2.Equals(other.AdvancedDataCollection2);
            bool bDataCollection3 = this.AdvancedDataCollection3.Equals(other.AdvancedDataCollection3);
            bool bDataCollection4 = this.AdvancedDataCollection4.Equals(other.AdvancedDataCollection4);
            bool bDataCollection5 = this.AdvancedDataCollection5.Equals(other.AdvancedDataCollection5);
            bool bDataCollection6 = this.AdvancedDataCollection6.Equals(other.AdvancedDataCollection6);
            bool bDataCollection7 = this.AdvancedDataCollection7.Equals(other.AdvancedDataCollection7);
            bool bDataCollection8 = this.AdvancedDataCollection8.Equals(other.AdvancedDataCollection8);
            // Unit keys are checked in the order density, temperature, concentration. The first
            // mismatch clears the flag and skips the later checks, which does not change the
            // result.
            bool bCngSettings = true;
            if (this.ConcentrationSettings.DensitySettings.Unit.UnitKey != other.ConcentrationSettings.DensitySettings.Unit.UnitKey)
            {
                bCngSettings = false;
            }
            else if (this.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey !=
                      other.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey)
            {
                bCngSettings = false;
            }
            else if (this.ConcentrationSettings.ConcentrationUnitSettings.Unit.UnitKey != other.ConcentrationSettings.ConcentrationUnitSettings.Unit.UnitKey)
            {
                bCngSettings = false;
            }
            // True only when every flag is true. For example, if all eight collections match but
            // the density units differ, bCngSettings is false and the result is false. With the
            // same collections and the same three unit keys, the result is true.
            returnBool = bDataCollection1 == false ||
                        bDataCollection2 == false ||
                        bDataCollection3 == false ||
                        bDataCollection4 == false ||
                        bDataCollection5 == false ||
                        bDataCollection6 == false ||
                        bDataCollection7 == false ||
                        bDataCollection8 == false ||
                       bCngSettings == false ? false : true;
                       
            return returnBool;
        }
    }
}
