/*
 * Answers a request for the initial data of the fluid physical-property setup. It asks
 * FcwCalculations for the stored setup information and the molecular weight, then copies them into
 * a FluidPhysicalPropertySetupInitInfo response. ProcessDtmMessage is one link in a chain of
 * handlers, and any request of another type goes on to Successor. The builders must run in order:
 * fluid type and category are set before the density builder reads them. The density point count
 * from GetTotalDensity then decides how many rows are read and how the source arrays are indexed.
 * Rows are always emitted in fixed standard units, while the display units are copied from the
 * stored setup.
 */
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.Resource.Properties;

using FcwCalculations = Welbetor.IA.Fcw.Calculations.Interfaces.IFcwCalculations;

using PhysicalPropertySetupInformation = Welbetor.IA.Fcw.Calculations.Datatypes.PhysicalPropertySetupInformation;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;


namespace Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler
{
    public class GetFluidPhysicalPropertyInitInfoHandler : RequestHandler
    {
        #region Constructor
        public GetFluidPhysicalPropertyInitInfoHandler(FcwCalculations fcwCalculations,
            IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {

        }

        #endregion
        #region Methods Of RequestHandler

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // A failed cast means the request is for another handler, so it is passed down the
            // chain. Null is returned when this handler is the last link.
            var fluidPhysicalPropertySetupInformationRequestMessage = requestMessage as GetFluidPhysicalPropertyInitInfoRequestMessage;
            if (fluidPhysicalPropertySetupInformationRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }
            // CalculateMolecularWeight fills molWeight through the ref argument. Its return value
            // and this number are used together below.
            double molWeight = 0;
            var calculatedpPhysicalPropertySetupInfo = FcwCalculations.CalculateMolecularWeight(ref molWeight);          
            GetFluidPhysicalPropertyInitInfoResponseMessage getFluidPhysicalPropertyInitInfoResponseMessage = null;
            // When the calculation returns no setup information, the method returns null instead
            // of a response. Callers must therefore handle a null reply even for a request of this
            // type.
            if (calculatedpPhysicalPropertySetupInfo != null)
            {
                 getFluidPhysicalPropertyInitInfoResponseMessage = GetFluidPhysicalPropertyInitInfoResponseMessage(
                    calculatedpPhysicalPropertySetupInfo, molWeight);
            }
            return getFluidPhysicalPropertyInitInfoResponseMessage;
        }
        /// <summary>
        /// Copies the scalar values first, then builds the density and viscosity parts from the
        /// same setup information.
        /// </summary>
        private GetFluidPhysicalPropertyInitInfoResponseMessage GetFluidPhysicalPropertyInitInfoResponseMessage(
            PhysicalPropertySetupInformation physicalPropertySetupInfo, double molecularWeight)
        {
            var physicalPropertySetupResponseMessage = new GetFluidPhysicalPropertyInitInfoResponseMessage();
            var fluidPhysicalPropertySetupInitInfo = new FluidPhysicalPropertySetupInitInfo();
            // Stored integers are cast straight to the enums with no range check, so a number
            // outside the enum's members passes through as is.
            fluidPhysicalPropertySetupInitInfo.FluidCategory =
                                (CategoryType)physicalPropertySetupInfo.UI_FluidCat;
            fluidPhysicalPropertySetupInitInfo.FluidType = (FluidType)physicalPropertySetupInfo.UI_FluidType;
            // A value equal to InitialValues.InitialValueForNumber is reported as 0, and any other
            // value passes through unchanged. The isentropic exponent on the next line follows the
            // same rule.
            fluidPhysicalPropertySetupInitInfo.MolecularWeight = (molecularWeight == InitialValues.InitialValueForNumber) ? 0 : molecularWeight;
            fluidPhysicalPropertySetupInitInfo.IsentropicExponent = (physicalPropertySetupInfo.UI_IsenExpValue == InitialValues.InitialValueForNumber) ? 0 : physicalPropertySetupInfo.UI_IsenExpValue;

            // FluidType and FluidCategory are read back from the object filled just above, so
            // those assignments must stay before this call.
            fluidPhysicalPropertySetupInitInfo.FluidDensityInitInfo = GetFluidDensityInitInfo(physicalPropertySetupInfo,
                fluidPhysicalPropertySetupInitInfo.FluidType, fluidPhysicalPropertySetupInitInfo.FluidCategory);
            fluidPhysicalPropertySetupInitInfo.FluidViscosityInitInfo = GetFluidViscosityInitInfo(physicalPropertySetupInfo);
            physicalPropertySetupResponseMessage.FluidPhysicalPropertySetupInitInfo = fluidPhysicalPropertySetupInitInfo;
            return physicalPropertySetupResponseMessage;
        }

        #region Viscosity
        /// <summary>
        /// The display units come from the stored setup, while the rows themselves are built in
        /// standard units by GetStandardFluidViscosityInfoCollection.
        /// </summary>
        private FluidViscosityInitInfo GetFluidViscosityInitInfo(
            PhysicalPropertySetupInformation physicalPropertySetupInfo)
        {
            var fluidViscosityInitInfo = new FluidViscosityInitInfo();
            fluidViscosityInitInfo.TemperatureDisplayUnit = (TemperatureUnits)physicalPropertySetupInfo.UI_RangeTUnit;
            fluidViscosityInitInfo.ViscosityDisplayUnit = (ViscosityUnits)physicalPropertySetupInfo.UI_ViscUnit;
            fluidViscosityInitInfo.SetViscosityItemCollection(GetStandardFluidViscosityInfoCollection(physicalPropertySetupInfo));
            return fluidViscosityInitInfo;
        }

        private ViscosityItemCollection GetStandardFluidViscosityInfoCollection(
            PhysicalPropertySetupInformation physicalPropertySetupInfo)
        {
            // Rows are always in degrees Celsius and pascal-seconds, whatever display units
            // GetFluidViscosityInitInfo copied.
            const TemperatureUnits STANDARDTEMPUNIT = TemperatureUnits.Celsius;

            var viscosityInfoCollection = new ViscosityItemCollection(ViscosityUnits.PascalSecond,
                STANDARDTEMPUNIT);
            // Mgt_GasVisTempDiv gives the row count, and UI_ViscTempStandard and UI_ViscStandard
            // are read at the same index. Both arrays must therefore hold at least that many
            // entries. A count of zero or less yields an empty collection.
            for (int i = 0; i < physicalPropertySetupInfo.Mgt_GasVisTempDiv; i++)
            {
                viscosityInfoCollection.Add(new FluidViscosityInfoItem
                 {
                     Temperature = new TemperatureDataValue(physicalPropertySetupInfo.UI_ViscTempStandard[i],STANDARDTEMPUNIT),
                     Viscosity = new ViscosityDataValue(physicalPropertySetupInfo.UI_ViscStandard[i],ViscosityUnits.PascalSecond)
                 });
            }
            return viscosityInfoCollection;
        }

        #endregion

        #region Density
        /// <summary>
        /// Fills units, the atmospheric pressure and the method fields first. It then derives the
        /// point count, which GetStandardFluidDensityInfoCollection needs to size and index the
        /// rows.
        /// </summary>
        private FluidDensityInitInfo GetFluidDensityInitInfo(
            PhysicalPropertySetupInformation physicalPropertySetupInfo,
            FluidType fluidType, CategoryType fluidCategoryType)
        {
            var fluidDensityInitInfo = new FluidDensityInitInfo();
            fluidDensityInitInfo.DisplayDensityUnit = (DensityUnits)physicalPropertySetupInfo.UI_DensUnit;
            fluidDensityInitInfo.DisplayFluidStaticPressureUnit = (FluidStaticPressureUnits)physicalPropertySetupInfo.UI_RangePUnit;
            fluidDensityInitInfo.DisplayTemperatureUnit = (TemperatureUnits)physicalPropertySetupInfo.UI_RangeTUnit;
            // The stored atmospheric pressure goes through ConvertPascalToKpa so that it matches
            // the KPaAbsolute unit set here.
            fluidDensityInitInfo.StandardAtmosphericPressure = new AtmosphericPressureDataValue()
            {
                Unit = AtmosphericPressureUnits.KPaAbsolute,
                Value = PressureConversion.ConvertPascalToKpa(physicalPropertySetupInfo.UI_AtmPressStandard)
            };
            fluidDensityInitInfo.FluidSetupCategory = fluidCategoryType;
            fluidDensityInitInfo.MethodName = physicalPropertySetupInfo.Gbl_PhysicalPropertyName;
            fluidDensityInitInfo.MethodCode = physicalPropertySetupInfo.UI_FluidNameMethodCode;

            // TotalDensity is set before the collection is built, because the collection builder
            // takes it as its row count.
            fluidDensityInitInfo.TotalDensity = GetTotalDensity(fluidType, 
                physicalPropertySetupInfo.Mgt_GasDensPressDiv, physicalPropertySetupInfo.Mgt_GasDensTempDiv, physicalPropertySetupInfo.Mgt_LqdDensTempDiv);

            // The stored standard reference density is labelled kilograms per cubic meter with no
            // conversion.
            fluidDensityInitInfo.ReferenceDensity = new DensityDataValue(physicalPropertySetupInfo.UI_RefDensValueStandard, DensityUnits.KilogramsPerCubicMeter);
            fluidDensityInitInfo.SetFluidDensityInfoCollection(GetStandardFluidDensityInfoCollection(physicalPropertySetupInfo, 
                fluidDensityInitInfo.TotalDensity));
            return fluidDensityInitInfo;
        }

        /// <summary>
        /// Gas uses a pressure-by-temperature grid, so its count is the product of both divisions.
        /// For example, 4 pressures and 3 temperatures give 12. Every other fluid type uses only
        /// the liquid temperature division, so 5 gives 5.
        /// </summary>
        private int GetTotalDensity(FluidType fluidType,int mgt_GasDensPressDiv, 
            int mgt_GasDensTempDiv, int mgt_LqdDensTempDiv)
        {
            int TotalDensity;
            if (fluidType == FluidType.Gas)
            {
                TotalDensity = mgt_GasDensPressDiv * mgt_GasDensTempDiv ;
            }
            else
            {
                TotalDensity = mgt_LqdDensTempDiv;
            }
            return TotalDensity;
        }

        private FluidDensityInfoCollection GetStandardFluidDensityInfoCollection(
            PhysicalPropertySetupInformation physicalPropertySetupInfo, int totalDensity)
        {
            FluidDensityInfoCollection densityInfoCollection = null;
            // Saturated steam with more than four points uses grid indexing. All other cases,
            // including liquids, use the parallel-array builder below.
            if (totalDensity>4 && physicalPropertySetupInfo.UI_FluidNameMethodCode == (int)SteamMethod.SaturatedSteam)
            {
                densityInfoCollection = GetStandardFluidDensityInfoCollectionForGasSaturatedSteam(physicalPropertySetupInfo,
                                    totalDensity);
            }
            else
            {
                densityInfoCollection = GetStandardFluidDensityInfoCollectionForGas(physicalPropertySetupInfo,
                                    totalDensity);
            }
            return densityInfoCollection;
        }

        /// <summary>
        /// Rows walk a grid: the pressure index repeats every four rows and the temperature index
        /// moves up once per four rows. For example, with totalDensity 8, row 5 reads pressure [1]
        /// and temperature [1], and row 7 reads pressure [3] and temperature [1].
        /// </summary>
        private FluidDensityInfoCollection GetStandardFluidDensityInfoCollectionForGasSaturatedSteam(
            PhysicalPropertySetupInformation physicalPropertySetupInfo,int totalDensity)
        {
            const DensityUnits STANDARDDENSITYUNIT = DensityUnits.KilogramsPerCubicMeter;
            const TemperatureUnits STANDARDTEMPUNIT = TemperatureUnits.Celsius;
            const FluidStaticPressureUnits STANDARDFLUIDSTATICPRESSUREUNITS = FluidStaticPressureUnits.KPaAbsolute;

            var densityInfoCollection = new FluidDensityInfoCollection(STANDARDDENSITYUNIT, STANDARDTEMPUNIT, STANDARDFLUIDSTATICPRESSUREUNITS);
            // UI_DensStandard must hold totalDensity entries. UI_DensAbsPressStandard needs four
            // entries and UI_DensTempStandard needs ceil(totalDensity / 4) entries.
            for (int i = 0; i < totalDensity; i++)
            {
                FluidDensityInfoItem item = new FluidDensityInfoItem
                {
                    Density = new DensityDataValue(physicalPropertySetupInfo.UI_DensStandard[i],
                                                          densityInfoCollection.DensityUnit),
                    FluidStaticPressure = new FluidStaticPressureDataValue(
                    PressureConversion.ConvertPascalToKpa(physicalPropertySetupInfo.UI_DensAbsPressStandard[i % 4]),
                                                          STANDARDFLUIDSTATICPRESSUREUNITS),
                    Temperature = new TemperatureDataValue(physicalPropertySetupInfo.UI_DensTempStandard[i / 4], densityInfoCollection.TemperatureUnit)
                };
                densityInfoCollection.Add(item);
            }
            return densityInfoCollection;

        }

        /// <summary>
        /// Density, pressure and temperature arrays are read at the same index i, so each array
        /// must hold at least totalDensity entries. Pressure is converted from pascal to kPa to
        /// match the collection's unit.
        /// </summary>
        private FluidDensityInfoCollection GetStandardFluidDensityInfoCollectionForGas(
            PhysicalPropertySetupInformation physicalPropertySetupInfo, int totalDensity)
        {
            const DensityUnits STANDARDDENSITYUNIT = DensityUnits.KilogramsPerCubicMeter;
            const TemperatureUnits STANDARDTEMPUNIT = TemperatureUnits.Celsius;
            const FluidStaticPressureUnits STANDARDFLUIDSTATICPRESSUREUNITS = FluidStaticPressureUnits.KPaAbsolute;

            var densityInfoCollection = new FluidDensityInfoCollection(STANDARDDENSITYUNIT, STANDARDTEMPUNIT, STANDARDFLUIDSTATICPRESSUREUNITS);
            for (int i = 0; i < totalDensity; i++)
            {
                FluidDensityInfoItem item = new FluidDensityInfoItem
                {
                    Density = new DensityDataValue(physicalPropertySetupInfo.UI_DensStandard[i],
                                                          densityInfoCollection.DensityUnit),
                    FluidStaticPressure = new FluidStaticPressureDataValue(
                    PressureConversion.ConvertPascalToKpa(physicalPropertySetupInfo.UI_DensAbsPressStandard[i]),
                                                          STANDARDFLUIDSTATICPRESSUREUNITS),
                    Temperature = new TemperatureDataValue(physicalPropertySetupInfo.UI_DensTempStandard[i], densityInfoCollection.TemperatureUnit)
                };
                densityInfoCollection.Add(item);
            }
            return densityInfoCollection;

        }
        #endregion
        #endregion
    }
}
