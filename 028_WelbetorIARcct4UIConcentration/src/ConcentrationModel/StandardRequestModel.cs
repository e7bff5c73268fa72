/*
 * Request data for a concentration calculation: carrier and product input collections plus the
 * calculation settings, each created empty on first read. Equals treats two requests as the same
 * when both collections compare equal and the density unit key, the temperature unit key and the
 * reference temperature all match. Because it reads through the lazy getters, a comparison can
 * create missing collections and settings on either object.
 */
using System;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// Request Model for calculating concentration.
    /// </summary>
    public class StandardRequestModel : IEquatable<StandardRequestModel>
    {
        /// <summary>
        /// A collection of parameters for carrier.
        /// </summary>
        private StandardInputCollectionModel mCarrierCollection;
        public StandardInputCollectionModel CarrierCollection
        {
            get
            {
                if (mCarrierCollection == null)
                    mCarrierCollection = new StandardInputCollectionModel();

                return mCarrierCollection;
            }
            set
            {
                mCarrierCollection = value;
            }
        }

        /// <summary>
        /// A collection of parameters for product
        /// </summary>
        private StandardInputCollectionModel mProductCollection;
        public StandardInputCollectionModel ProductCollection
        {
            get
            {
                if (mProductCollection == null)
                {
                    mProductCollection = new StandardInputCollectionModel();
                }
                return mProductCollection;
            }
            set
            {
                mProductCollection = value;
            }
        }

        /// <summary>
        /// Settings of concentration calculation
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
            set
            {
                mConcentrationSettings = value;                
            }
        }

        /// <summary>
        /// Compare the details with the input for complete equality
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(StandardRequestModel other)
        {
            // A null argument is never equal.
            if (other == null)
                return false;

            // The same instance is equal without reading any property.
            if (ReferenceEquals(this, other))
                return true;

            // Both collection comparisons run before the unit checks, so each collection's Equals
            // is called even when the other result is already false.
            bool CarrierCollectionEquality = this.CarrierCollection.Equals(other.CarrierCollection);
            bool ProductCollectionEquality = this.ProductCollection.Equals(other.ProductCollection);
            // Starts true, and the else-if chain sets it false at the first mismatch, so later
            // settings are not checked once one differs.
            bool isUnitMatch = true;

            if (this.ConcentrationSettings.DensitySettings.Unit.UnitKey != other.ConcentrationSettings.DensitySettings.Unit.UnitKey)
            {
                isUnitMatch = false;
            }
            else if (this.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey != other.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey)
            {
                isUnitMatch = false;
            }
            else if (this.ConcentrationSettings.TemperatureSettings.ReferenceTemperature != other.ConcentrationSettings.TemperatureSettings.ReferenceTemperature)
            {
                isUnitMatch = false;
            }

            // All three results must be true; TemperatureRange and ConcentrationUnitSettings play
            // no part.
            return ProductCollectionEquality && CarrierCollectionEquality && isUnitMatch;
        }
    }
}
