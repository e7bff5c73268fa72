/*
 * Answers a request for the fluid physical-property setup by reading the current setup and
 * molecular weight from the calculation layer and reshaping them into an init-info response for
 * display. Any other request type is handed to the successor handler, or yields null when there is
 * none. The response carries fluid category and type, molecular weight, isentropic exponent, a
 * density table and a viscosity table. Table rows always use fixed units (kg/m3, K, kPa for
 * density; kg/(m·s), K for viscosity), while separate fields carry the display units chosen in the
 * setup. The number of density rows depends on the fluid type, and the row layout depends on the
 * saturated-steam method code.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.PhysicalPropertySetupHandler
{
    public class GetFluidPhysicalPropertyInitInfoHandler : RequestHandler
    {
        /// <summary>
        /// Compared with UI_FluidNameMethodCode. When it matches and there are more than four
        /// density points, the density arrays are read as a grid of pressures per temperature
        /// instead of as paired arrays.
        /// </summary>
        private const int SaturatedSteamFluidMethodCode = -102;

        public GetFluidPhysicalPropertyInitInfoHandler(IFcwCalculations fcwCalculations, Interfaces.IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // The as-cast yields null for every other message type, which is how this link in the
            // chain decides whether the request is its own.
            GetFluidPhysicalPropertyInitInfoRequestMessage getFluidPhysicalPropertyInitInfoRequest = requestMessage as GetFluidPhysicalPropertyInitInfoRequestMessage;

            if (getFluidPhysicalPropertyInitInfoRequest == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // A ref argument must be definitely assigned before the call, hence the 0.
            // CalculateMolecularWeight may overwrite it, and the sentinel check in the response
            // builder handles an unset value.
            double MW = 0;
            Calculations.Datatypes.PhysicalPropertySetupInformation results = FcwCalculations.CalculateMolecularWeight(ref MW);

            return GetFluidPhysicalPropertyInitInfoResponseMessage(results, MW);
        }


        /// <summary>
        /// Builds the response from the setup. FluidType and FluidCategory are assigned first
        /// because the density builder takes them from dtmInfo as arguments.
        /// </summary>
        private GetFluidPhysicalPropertyInitInfoResponseMessage GetFluidPhysicalPropertyInitInfoResponseMessage(Calculations.Datatypes.PhysicalPropertySetupInformation physicalPropertySetupInfo, double molecularWeight)
        {
            GetFluidPhysicalPropertyInitInfoResponseMessage response = new GetFluidPhysicalPropertyInitInfoResponseMessage();
            FluidPhysicalPropertySetupInitInfo dtmInfo = new FluidPhysicalPropertySetupInitInfo();
            dtmInfo.FluidCategory = (CategoryType) physicalPropertySetupInfo.UI_FluidCat;
            dtmInfo.FluidType = (FluidType)physicalPropertySetupInfo.UI_FluidType;
            // InitialValueForNumber marks a value that was never set. It is sent as 0 so the UI
            // never shows the sentinel itself. The isentropic exponent below follows the same
            // rule.
            dtmInfo.MolecularWeight = molecularWeight == Datatypes.InitialValues.InitialValueForNumber ? 0 : molecularWeight;
            dtmInfo.IsentropicExponent = physicalPropertySetupInfo.UI_IsenExpValue == Datatypes.InitialValues.InitialValueForNumber ? 0 : physicalPropertySetupInfo.UI_IsenExpValue;

            dtmInfo.FluidDensityInitInfo = GetFluidDensityInitInfo(physicalPropertySetupInfo, dtmInfo.FluidType, dtmInfo.FluidCategory);
            dtmInfo.FluidViscosityInitInfo = GetFluidViscosityInitInfo(physicalPropertySetupInfo);
            response.FluidPhysicalPropertySetupInitInfo = dtmInfo;

            return response;
        }

        private FluidViscosityInitInfo GetFluidViscosityInitInfo(Calculations.Datatypes.PhysicalPropertySetupInformation physicalPropertySetupInfo)
        {
            FluidViscosityInitInfo fluidViscosityInitInfo = new FluidViscosityInitInfo();
            // The viscosity temperature display unit comes from UI_RangeTUnit, the same field the
            // density table uses for its temperature display unit.
            fluidViscosityInitInfo.TemperatureDisplayUnit = (TemperatureUnits)physicalPropertySetupInfo.UI_RangeTUnit;
            fluidViscosityInitInfo.ViscosityDisplayUnit = (Datatypes.Units.ViscosityUnits) physicalPropertySetupInfo.UI_ViscUnit;

            // The rows stay in K and kg/(m·s) whatever the display units are. Only the two unit
            // fields above tell the UI how to present them.
            fluidViscosityInitInfo.SetViscosityItemCollection(GetStandardFluidViscosityInfoCollection(physicalPropertySetupInfo));

            return fluidViscosityInitInfo;
        }

        private ViscosityItemCollection GetStandardFluidViscosityInfoCollection(Calculations.Datatypes.PhysicalPropertySetupInformation physicalPropertySetupInfo)
        {
            ViscosityItemCollection fluidViscosityInfoCollection = new ViscosityItemCollection(ViscosityUnits.KgMSec, TemperatureUnits.K);

            // Mgt_GasVisTempDiv sets the row count. UI_ViscTempStandard and UI_ViscStandard must
            // each hold at least that many entries, or indexing throws. A count of zero gives an
            // empty collection.
            for (int i = 0; i < physicalPropertySetupInfo.Mgt_GasVisTempDiv; i++)
            {
                FluidViscosityInfoItem infoItem = new FluidViscosityInfoItem()
                {
                    Temperature = new TemperatureDataValue(physicalPropertySetupInfo.UI_ViscTempStandard[i], TemperatureUnits.K),
                    Viscosity = new ViscosityDataValue(physicalPropertySetupInfo.UI_ViscStandard[i], ViscosityUnits.KgMSec)
                };

                fluidViscosityInfoCollection.Add(infoItem);
            }

            return fluidViscosityInfoCollection;
        }

        private FluidDensityInitInfo GetFluidDensityInitInfo(Calculations.Datatypes.PhysicalPropertySetupInformation physicalPropertySetupInfo, FluidType fluidType, CategoryType fluidCategoryType)
        {
            // UI_AtmPressStandard is held in Pa and is converted to kPa for display. TotalDensity
            // is computed inside the initializer, so the collection built afterwards can read it
            // back from fluidDensityInitInfo.
            FluidDensityInitInfo fluidDensityInitInfo = new FluidDensityInitInfo()
            {
                DisplayDensityUnit = (DensityUnits) physicalPropertySetupInfo.UI_DensUnit,
                DisplayFluidStaticPressureUnit = (FluidStaticPressureUnits) physicalPropertySetupInfo.UI_RangePUnit,
                DisplayTemperatureUnit = (TemperatureUnits)physicalPropertySetupInfo.UI_RangeTUnit,
                StandardAtmosphericPressure = new AtmosphericPressureDataValue{Unit = AtmosphericPressureUnits.kPa,
                    Value = Calculations.Commons.Conversion.PressureConversion.ConvertPascalToKpa(physicalPropertySetupInfo.UI_AtmPressStandard)},
                FluidSetupCategory = fluidCategoryType,
                MethodName = physicalPropertySetupInfo.Gbl_PhysicalPropertyName,
                TotalDensity = GetTotalDensity(fluidType, physicalPropertySetupInfo.Mgt_GasDensPressDiv, physicalPropertySetupInfo.Mgt_GasDensTempDiv, physicalPropertySetupInfo.Mgt_LqdDensTempDiv),
                ReferenceDensity = new DensityDataValue(physicalPropertySetupInfo.UI_RefDensValueStandard, DensityUnits.KgM3),
            };

            // Runs after the initializer because it needs the finished TotalDensity as its row
            // count.
            fluidDensityInitInfo.SetFluidDensityInfoCollection(GetStandardFluidDensityInfoCollection(physicalPropertySetupInfo, fluidDensityInitInfo.TotalDensity));

            return fluidDensityInitInfo;
        }

        /// <summary>
        /// For a gas, rows cover every pressure and temperature pair, e.g. 4 pressures × 3
        /// temperatures = 12 rows. For any other fluid type, only the liquid temperature count is
        /// used, e.g. 5 rows.
        /// </summary>
        private int GetTotalDensity(FluidType fluidType, int mgt_GasDensPressDiv, int mgt_GasDensTempDiv, int mgt_LqdDensTempDiv)
        {
            int totalDensity;

            if (fluidType == FluidType.Gas)
            {
                totalDensity = mgt_GasDensPressDiv * mgt_GasDensTempDiv;
            }
            else
            {
                totalDensity = mgt_LqdDensTempDiv;
            }

            return totalDensity;
        }

        private FluidDensityInfoCollection GetStandardFluidDensityInfoCollection(Calculations.Datatypes.PhysicalPropertySetupInformation physicalPropertySetupInfo, int totalDensity)
        {
            FluidDensityInfoCollection fluidDensityInfoCollection = null;

            // Both conditions are needed for the grid layout. Every other case, including non-gas
            // fluids, uses the paired-array builder despite its name.
            if (totalDensity > 4 && physicalPropertySetupInfo.UI_FluidNameMethodCode == SaturatedSteamFluidMethodCode)
            {
                fluidDensityInfoCollection = GetStandardFluidDensityInfoCollectionForGasSaturatedSteam(physicalPropertySetupInfo, totalDensity);
            }
            else
            {
                fluidDensityInfoCollection = GetStandardFluidDensityInfoCollectionForGas(physicalPropertySetupInfo, totalDensity);
            }
            return fluidDensityInfoCollection;
        }

        private FluidDensityInfoCollection GetStandardFluidDensityInfoCollectionForGasSaturatedSteam(Calculations.Datatypes.PhysicalPropertySetupInformation physicalPropertySetupInfo, int totalDensity)
        {
            FluidDensityInfoCollection fluidDensityInfoCollection = new FluidDensityInfoCollection(DensityUnits.KgM3, TemperatureUnits.K, FluidStaticPressureUnits.kPa);

            // The grid assumes four pressure points per temperature. i % 4 selects the pressure
            // and i / 4 the temperature, e.g. i = 6 gives pressure index 2 and temperature index
            // 1. UI_DensStandard needs totalDensity entries, and the temperature array needs
            // ceil(totalDensity / 4).
            for (int i = 0; i < totalDensity; i++)
            {
                FluidDensityInfoItem item = new FluidDensityInfoItem()
                {
                    Density = new DensityDataValue(physicalPropertySetupInfo.UI_DensStandard[i], fluidDensityInfoCollection.DensityUnit),
                    FluidStaticPressure =
                        new FluidStaticPressureDataValue(
                            Calculations.Commons.Conversion.PressureConversion.ConvertPascalToKpa(physicalPropertySetupInfo.UI_DensAbsPressStandard[i % 4]),
                            FluidStaticPressureUnits.kPa),
                    Temperature = new TemperatureDataValue(physicalPropertySetupInfo.UI_DensTempStandard[i / 4], fluidDensityInfoCollection.TemperatureUnit)
                };

                fluidDensityInfoCollection.Add(item);
            }
            return fluidDensityInfoCollection;
        }

        private FluidDensityInfoCollection GetStandardFluidDensityInfoCollectionForGas(Calculations.Datatypes.PhysicalPropertySetupInformation physicalPropertySetupInfo, int totalDensity)
        {
            FluidDensityInfoCollection fluidDensityInfoCollection = new FluidDensityInfoCollection(DensityUnits.KgM3, TemperatureUnits.K, FluidStaticPressureUnits.kPa);

            // The same index i is read from all three arrays, so each must hold at least
            // totalDensity entries. Pressures are converted from Pa to kPa, e.g. 101325 Pa becomes
            // 101.325 kPa.
            for (int i = 0; i < totalDensity; i++)
            {
                FluidDensityInfoItem item = new FluidDensityInfoItem()
                {
                    Density = new DensityDataValue(physicalPropertySetupInfo.UI_DensStandard[i], fluidDensityInfoCollection.DensityUnit),
                    FluidStaticPressure =
                        new FluidStaticPressureDataValue(
                            Calculations.Commons.Conversion.PressureConversion.ConvertPascalToKpa(physicalPropertySetupInfo.UI_DensAbsPressStandard[i]),
                            FluidStaticPressureUnits.kPa),
                    Temperature = new TemperatureDataValue(physicalPropertySetupInfo.UI_DensTempStandard[i], fluidDensityInfoCollection.TemperatureUnit)
                };

                fluidDensityInfoCollection.Add(item);
            }
            return fluidDensityInfoCollection;
        }

    }
}
