namespace Welbetor.IA.Fcw.UI.FluidPhysicalPropertySetup
{
    using System.Collections.Generic;
    using Welbetor.IA.Fcw.Datatypes.Data;
    using Welbetor.IA.Fcw.Datatypes.Units;

    /// <summary>
    /// The class to save all values that need to be converted when the units broken 
    /// down and this class sent as parameter to 
    /// FluidPhysicalPropertySetupViewModel.InitializeInfluidDensityFluidDensitySetupVM() method.
    /// </summary>
    public class DensityItemCollectionInitInfo
    {
        /// <summary>
        /// Gets or sets FluidStaticPressureUnit
        /// </summary>
        public FluidStaticPressureUnits FluidStaticPressureUnit { get; set; }

        /// <summary>
        /// Gets or sets Temperature Unit.
        /// </summary>
        public TemperatureUnits TemperatureUnit { get; set; }

        /// <summary>
        /// Gets or sets DensityUnit
        /// </summary>
        public DensityUnits DensityUnit { get; set; }

        /// <summary>
        /// Gets a collection of density.
        /// </summary>
        public IList<FluidPhysicalSetupDensityItemModel> DensityItems { get; private set; }

        /// <summary>
        /// Gets StandardAtmosphericPressure.
        /// </summary>
        public AtmosphericPressureDataValue StandardAtmosphericPressure { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DensityItemCollectionInitInfo" /> class.
        /// </summary>
        /// <param name="densityItems">The initial collection of density items.</param>
        public DensityItemCollectionInitInfo(IList<FluidPhysicalSetupDensityItemModel> densityItems)
        {
            // No null check on this public constructor, unlike the internal one;
            // StandardAtmosphericPressure stays null here.
            this.DensityItems = densityItems;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DensityItemCollectionInitInfo" /> class.
        /// </summary>
        /// <param name="densityItems">The initial collection of density items.</param>
        /// <param name="standardAtmoshpericPressure">The standard atmospheric pressure.</param>
        internal DensityItemCollectionInitInfo(IList<FluidPhysicalSetupDensityItemModel> densityItems, AtmosphericPressureDataValue standardAtmoshpericPressure)
        {
            if (densityItems == null)
            {
                // This overload refuses a null list, so DensityItems is never null when built this
                // way.
                throw new System.ArgumentNullException("densityItems");
            }

            this.DensityItems = densityItems;
            // The pressure may be null; only the list is checked.
            this.StandardAtmosphericPressure = standardAtmoshpericPressure;
        }
    }
}
