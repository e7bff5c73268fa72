/*
 * Answers a request for the current fluid setup by reading it from the calculation layer and
 * converting it into the DYF fluid-type setup object sent back in the response. ProcessDtmMessage
 * is one link in a chain of handlers. Any request that is not a GetFluidSetupInfoRequestMessage
 * goes to the successor, and null comes back when there is no successor. For base temperature,
 * pressure and density, the value is copied and a unit is chosen from the supplied unit list by
 * its stored index. When the stored index is not in the list, a fixed fallback index is used.
 */
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler
{
    public class GetFluidSetupInfoHandler : RequestHandler
    {
        public GetFluidSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetFluidSetupInfoRequestMessage fluidSetupMessage = requestMessage as GetFluidSetupInfoRequestMessage;

            if (fluidSetupMessage == null)
            {
                return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            // The setup is read from the calculation layer on every request; the handler keeps no
            // copy between calls.
            Fcw.Calculations.Datatypes.FluidSetupInformation fluidSetupInfo = FcwCalculations.GetFluidSetupInfo();

            return GetFluidSetupInfoResponseMessage(fluidSetupInfo);
        }

        private GetFluidSetupInfoResponseMessage GetFluidSetupInfoResponseMessage(Fcw.Calculations.Datatypes.FluidSetupInformation fluidSetupInfo)
        {
            GetFluidSetupInfoResponseMessage getFluidSetupInfoResponseMessage = new GetFluidSetupInfoResponseMessage();

            DyfFluidTypeSetupInfo dyfFluidTypeSetupInfo = new DyfFluidTypeSetupInfo();
            dyfFluidTypeSetupInfo.ArithType = fluidSetupInfo.DYF_ArithType;
            dyfFluidTypeSetupInfo.OutRangeUnit = fluidSetupInfo.DYF_OutRangeUnit;
            // UI_FluidCat is cast straight to CategoryType. C# does not check that the integer
            // matches a defined member, so an unknown code passes through as an unnamed enum
            // value.
            dyfFluidTypeSetupInfo.CategoryType = (CategoryType)fluidSetupInfo.UI_FluidCat;
            dyfFluidTypeSetupInfo.NameInfo = new NameInfo(fluidSetupInfo.UI_FluidNameMethodCode, fluidSetupInfo.UI_FluidName);
            dyfFluidTypeSetupInfo.BaseTemperatureData = new EnumInfo(fluidSetupInfo.BaseTemperatureUnits);
            dyfFluidTypeSetupInfo.BaseTemperatureData.Value = fluidSetupInfo.DYF_BaseTemperature;

            // With a null unit list no unit is selected here, so this method never assigns
            // SelectedUnit.
            if (fluidSetupInfo.BaseTemperatureUnits != null)
            {
                // Picks the first unit whose Index equals the stored unit index; later entries
                // with the same index are ignored.
                dyfFluidTypeSetupInfo.BaseTemperatureData.SelectedUnit = fluidSetupInfo.BaseTemperatureUnits.Where(x => x.Index == fluidSetupInfo.DYF_BaseTemperatureUnit).FirstOrDefault();

                // When the stored index is not in the list, the unit with Index 1001 is used
                // instead, and SelectedUnit stays null if that is absent too. For example, a
                // stored index of 5 with units {1000, 1001} selects 1001.
                if (dyfFluidTypeSetupInfo.BaseTemperatureData.SelectedUnit == null)
                {
                    dyfFluidTypeSetupInfo.BaseTemperatureData.SelectedUnit = fluidSetupInfo.BaseTemperatureUnits.Where(x => x.Index == 1001u).FirstOrDefault();
                }
            }

            dyfFluidTypeSetupInfo.BasePressureData = new EnumInfo(fluidSetupInfo.BasePressureUnits);
            dyfFluidTypeSetupInfo.BasePressureData.Value = fluidSetupInfo.DYF_BasePressureAbs;

            if (fluidSetupInfo.BasePressureUnits != null)
            {
                dyfFluidTypeSetupInfo.BasePressureData.SelectedUnit = fluidSetupInfo.BasePressureUnits.Where(x => x.Index == fluidSetupInfo.DYF_BasePressureUnit).FirstOrDefault();

                // Same fallback rule as for temperature, with 1132 as the default pressure unit
                // index.
                if (dyfFluidTypeSetupInfo.BasePressureData.SelectedUnit == null)
                {
                    dyfFluidTypeSetupInfo.BasePressureData.SelectedUnit = fluidSetupInfo.BasePressureUnits.Where(x => x.Index == 1132u).FirstOrDefault();
                }
            }

            dyfFluidTypeSetupInfo.Deviation = fluidSetupInfo.DYF_Deviation;
            dyfFluidTypeSetupInfo.BaseDensityData = new EnumInfo(fluidSetupInfo.BaseDensityUnits);
            dyfFluidTypeSetupInfo.BaseDensityData.Value = fluidSetupInfo.DYF_BaseDensity;

            if (fluidSetupInfo.BaseDensityUnits != null)
            {
                dyfFluidTypeSetupInfo.BaseDensityData.SelectedUnit = fluidSetupInfo.BaseDensityUnits.Where(x => x.Index == fluidSetupInfo.DYF_BaseDensityUnit).FirstOrDefault();

                // Same fallback rule, with 1097 as the default density unit index.
                if (dyfFluidTypeSetupInfo.BaseDensityData.SelectedUnit == null)
                {
                    dyfFluidTypeSetupInfo.BaseDensityData.SelectedUnit = fluidSetupInfo.BaseDensityUnits.Where(x => x.Index == 1097u).FirstOrDefault();
                }
            }

            dyfFluidTypeSetupInfo.FirstTemperatureCoefficient = fluidSetupInfo.DYF_FirstTempCoef;
            dyfFluidTypeSetupInfo.SecondTemperatureCoefficient = fluidSetupInfo.DYF_SecondTempCoef;            
            dyfFluidTypeSetupInfo.SetGasDipprList(fluidSetupInfo.GasDipprList);
            dyfFluidTypeSetupInfo.SetLiquidDipprList(fluidSetupInfo.LiquidDipprList);

            getFluidSetupInfoResponseMessage.FluidSetupInfo = dyfFluidTypeSetupInfo;

            return getFluidSetupInfoResponseMessage;
        }
    }
}
