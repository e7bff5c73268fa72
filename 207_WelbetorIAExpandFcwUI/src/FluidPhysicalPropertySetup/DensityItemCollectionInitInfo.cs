using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Units;
using System;
using System.Collections.Generic;

namespace Welbetor.IA.ExpandFcw.UI.FluidPhysicalPropertySetup
{
    /// <summary>
    /// Value object that encapsulates the DensityItemCollectionInfo initialization context.
    /// </summary>
    public class DensityItemCollectionInitInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DensityItemCollectionInitInfo"/> class.
        /// </summary>
        /// <param name="densityItems">The density items.</param>
        public DensityItemCollectionInitInfo(IList<FluidPhysicalSetupDensityItemModel> densityItems)
        {
            // This constructor accepts null density items and leaves StandardAtmosphericPressure
            // unset.
            this.DensityItems = densityItems;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DensityItemCollectionInitInfo"/> class.
        /// </summary>
        /// <param name="densityItems">The density items.</param>
        /// <param name="standardAtmoshpericPressure">The standard atmosperhic pressure.</param>
        /// <exception cref="System.ArgumentNullException">densityItems</exception>
        internal DensityItemCollectionInitInfo(IList<FluidPhysicalSetupDensityItemModel> densityItems, AtmosphericPressureDataValue standardAtmoshpericPressure)
        {
            // The internal constructor rejects null density items and, unlike the public one, also
            // stores the standard atmospheric pressure.
            if (densityItems == null) { throw new ArgumentNullException("densityItems");}
            this.DensityItems = densityItems;
            this.StandardAtmosphericPressure = standardAtmoshpericPressure;
        }

        /// <summary>
        /// Gets or sets the fluid static pressure unit.
        /// </summary>
        /// <value>The fluid static pressure unit.</value>
        public FluidStaticPressureUnits FluidStaticPressureUnit { get;  set; }

        /// <summary>
        /// Gets or sets the temperature unit.
        /// </summary>
        /// <value>The temperature unit.</value>
        public TemperatureUnits TemperatureUnit { get;  set; }

        /// <summary>
        /// Gets or sets the density unit.
        /// </summary>
        /// <value>The density unit.</value>
        public DensityUnits DensityUnit { get;  set; }

        /// <summary>
        /// Gets the density items.
        /// </summary>
        /// <value>The density items.</value>
        public IList<FluidPhysicalSetupDensityItemModel> DensityItems { get; private set; }

        /// <summary>
        /// Gets the standard atmospheric pressure.
        /// </summary>
        /// <value>The standard atmospheric pressure.</value>
        public AtmosphericPressureDataValue StandardAtmosphericPressure { get; private set; }
    }
}
