using System;
using System.Collections.Generic;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.Properties;

namespace Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel
{
    /// <summary>
    /// Class used to Store request models for Standrad Chinese Algo input along
    /// with concentrationSrttings
    /// </summary>
    public class StandardRequestModel : IEquatable<StandardRequestModel>
    {
        /// <summary>
        /// Version number of the GUI/XML created
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Member variables and Properites classes for holding the Value List of Density,
        /// Temperature and Characteristic as well as Carrier and Product Data Object
        /// For getter used the default initialization
        /// Separate Getter-setter functons
        /// </summary>
        #region Variables
        private ConcentrationSettings mConcentrationSettings;

        /// <summary>
        /// concentration settings of Density, Temperature and Concentration unit
        /// </summary>

        public ConcentrationSettings ConcentrationSettings
        {
            // Created on first read. Assigning null resets it to new settings on the next read.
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
        /// Dymaic variable that hold the Product i.e Dilute Xy pair and 
        /// All its associated info lie label
        /// </summary>
        private StandardInputCollectionModel mProductCollection;

        /// <summary>
        /// Product and carrier collections are each created empty on first read.
        /// </summary>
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
            set { mProductCollection = value; }

        }

        /// <summary>
        /// Dymaic variable that hold the Carrier i.e Pure Concentration
        /// Xy pair and All its associated info lie label
        /// </summary>
        private StandardInputCollectionModel mCarrierCollection;

        public StandardInputCollectionModel CarrierCollection
        {
            get
            {
                if (mCarrierCollection == null)
                {
                    mCarrierCollection = new StandardInputCollectionModel();
                }
                return mCarrierCollection;
            }
            set { mCarrierCollection = value; }
        }

        #endregion

        /// <summary>
        /// Equal when carrier and product collections match and the density and temperature unit
        /// keys match. Reference temperatures must also match or both be NaN. Version and the
        /// concentration unit are not compared.
        /// </summary>
        public bool Equals(StandardRequestModel other)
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
            // Both collection checks always run, and each reads, and so creates, any collection
            // still unset on either side.
            bool bCarriageCollection = this.CarrierCollection.Equals(other.CarrierCollection);
            bool bProductCollection = this.ProductCollection.Equals(other.ProductCollection);
            
            // Compare density and temperature settings
            bool bCngSettings = true;
            // The unit and reference checks stop at the first difference found.
            if (this.ConcentrationSettings.DensitySettings.Unit.UnitKey != other.ConcentrationSettings.DensitySettings.Unit.UnitKey)
            {
                bCngSettings = false;
            }
            else if (this.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey !=
                      other.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey)
            {
                bCngSettings = false;
            }
            else if (!(Double.IsNaN(this.ConcentrationSettings.TemperatureSettings.ReferenceTemperature) && Double.IsNaN(other.ConcentrationSettings.TemperatureSettings.ReferenceTemperature)))
            {
                // Reached only when at least one side holds a number. NaN against a number, for
                // example NaN against 20, counts as a difference, because NaN never equals
                // anything.
                if (this.ConcentrationSettings.TemperatureSettings.ReferenceTemperature != other.ConcentrationSettings.TemperatureSettings.ReferenceTemperature)
                {
                    bCngSettings = false;
                }
            }
            // True only when both collections and all the settings checks matched.
            returnBool = bCarriageCollection == false ||
                        bProductCollection == false ||
                        bCngSettings == false ? false : true;
                       
            return returnBool;
        }
    }
}
