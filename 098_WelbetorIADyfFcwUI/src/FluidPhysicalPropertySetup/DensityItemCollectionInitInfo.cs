using System;
using System.Collections.Generic;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidPhysicalPropertySetup
{
    /// <summary>
    /// The initialization info of the density item collection.
    /// </summary>
    public class DensityItemCollectionInitInfo
    {
        #region Property

        /// <summary>
        /// Gets or sets the fluid static pressure unit.
        /// </summary>
        public FluidStaticPressureUnits FluidStaticPressureUnit { get; set; }

        /// <summary>
        /// Gets or sets the temperature unit.
        /// </summary>
        public TemperatureUnits TemperatureUnit { get; set; }

        /// <summary>
        /// Gets or sets the density unit.
        /// </summary>
        public DensityUnits DensityUnit { get; set; }

        /// <summary>
        /// Gets the density collection.
        /// </summary>
        public IList<FluidPhysicalSetupDensityItemModel> DensityItems { get; private set; }

        /// <summary>
        /// Gets standard atmospheric pressure.
        /// </summary>
        public AtmosphericPressureDataValue StandardAtmosphericPressure { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DensityItemCollectionInitInfo" /> class.
        /// </summary>
        /// <param name="densityItems">The density collection.</param>
        public DensityItemCollectionInitInfo(IList<FluidPhysicalSetupDensityItemModel> densityItems)
        {
            // No null check here, unlike the internal constructor, and StandardAtmosphericPressure
            // stays unset.
            this.DensityItems = densityItems;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DensityItemCollectionInitInfo" /> class.
        /// </summary>
        /// <param name="densityItems">Initial density list.</param>
        /// <param name="standardAtmoshpericPressure">The standard atmosphric pressure.</param>
        internal DensityItemCollectionInitInfo(IList<FluidPhysicalSetupDensityItemModel> densityItems, AtmosphericPressureDataValue standardAtmoshpericPressure)
        {
            // The internal constructor refuses a null list, so instances built through it always
            // have rows to bind to, though the list may be empty.
            if (densityItems == null)
            {
                throw new ArgumentNullException("densityItems");
            }

            this.DensityItems = densityItems;
            // The pressure value is stored as passed and may be null.
            this.StandardAtmosphericPressure = standardAtmoshpericPressure;
        }
        #endregion
    }
}
