/*
 * Takes a fluid setup sent in a SetFluidSetupInfoRequestMessage, converts it into the calculation
 * layer's FluidSetupInformation and stores it there. ProcessDtmMessage first saves the incoming
 * setup in a field, then SetFluidSetupInfo builds the converted object in a second field, and only
 * then is that object passed on. The two steps must run in that order. Category, name and
 * operating-range fields are filled only for the custom gas and custom liquid arithmetic types.
 * Other request types go to the successor handler.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler
{
    public class SetFluidSetupInfoHandler : RequestHandler
    {
        /// <summary>
        /// Holds the setup from the current request between ProcessDtmMessage and
        /// SetFluidSetupInfo; each request overwrites it.
        /// </summary>
        private DyfFluidTypeSetupInfo fluidSetupInformation;
        /// <summary>
        /// Converted result built by SetFluidSetupInfo; a new object replaces it on every call.
        /// </summary>
        private Fcw.Calculations.Datatypes.FluidSetupInformation info;

        public SetFluidSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SetFluidSetupInfoRequestMessage setFluidSetupInfoRequestMessage = requestMessage as SetFluidSetupInfoRequestMessage;

            if (setFluidSetupInfoRequestMessage == null)
            {
                return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            fluidSetupInformation = setFluidSetupInfoRequestMessage.FluidSetupInfo;

            SetFluidSetupInfo();

            FcwCalculations.SetFluidSetupInfo(info);

            return new SetFluidSetupInfoResponseMessage();
        }

        private void SetFluidSetupInfo()
        {
            // Category starts at 0 and is replaced only in the custom-type branch below.
            info = new Fcw.Calculations.Datatypes.FluidSetupInformation()
            {
                UI_FluidCat = 0
            };

            // Fluid type is 1 for LIQUID_CUSTOM and 2 for every other arithmetic type, including
            // GAS_CUSTOM.
            if (fluidSetupInformation.ArithType == (uint)FcwArithType.LIQUID_CUSTOM)
            {
                info.UI_FluidType = 1;
            }
            else
            {
                info.UI_FluidType = 2;
            }

            info.DYF_BaseTemperature = fluidSetupInformation.BaseTemperatureData.Value;

            // A unit index is copied only when a unit is selected; otherwise the field keeps the
            // value the new object starts with. The uint Index is cast to int.
            if (fluidSetupInformation.BaseTemperatureData.SelectedUnit != null)
            {
                info.DYF_BaseTemperatureUnit = (int)fluidSetupInformation.BaseTemperatureData.SelectedUnit.Index;
            }

            info.DYF_BasePressureAbs = fluidSetupInformation.BasePressureData.Value;

            if (fluidSetupInformation.BasePressureData.SelectedUnit != null)
            {
                info.DYF_BasePressureUnit = (int)fluidSetupInformation.BasePressureData.SelectedUnit.Index;
            }

            info.DYF_Deviation = fluidSetupInformation.Deviation;

            info.DYF_BaseDensity = fluidSetupInformation.BaseDensityData.Value;

            if (fluidSetupInformation.BaseDensityData.SelectedUnit != null)
            {
                info.DYF_BaseDensityUnit = (int)fluidSetupInformation.BaseDensityData.SelectedUnit.Index;
            }

            info.DYF_FirstTempCoef = fluidSetupInformation.FirstTemperatureCoefficient;
            info.DYF_SecondTempCoef = fluidSetupInformation.SecondTemperatureCoefficient;

            if (fluidSetupInformation.ArithType == (uint)FcwArithType.GAS_CUSTOM ||
                fluidSetupInformation.ArithType == (uint)FcwArithType.LIQUID_CUSTOM)
            {
                info.UI_FluidCat = (int)fluidSetupInformation.CategoryType;
                info.Gbl_PhysicalPropertyCategory = EnumUtil.ToEnumString(fluidSetupInformation.CategoryType, false);

                // ChemID gets the fluid name only for physical property tables and AGA8 detailed;
                // for other categories it is set to an empty string.
                if (fluidSetupInformation.CategoryType == CategoryType.PHYSICAL_PROPERTY_TABLE ||
                    fluidSetupInformation.CategoryType == CategoryType.AGA8_DETAILED)
                {
                    info.UI_ChemID = fluidSetupInformation.NameInfo.Name;
                }
                else
                {
                    info.UI_ChemID = string.Empty;
                }

                info.UI_FluidName = fluidSetupInformation.NameInfo.Name;
                info.Gbl_PhysicalPropertyName = fluidSetupInformation.NameInfo.Name;

                // Physical property table and DIPPR fill the liquid operating-range fields, and
                // every other category fills the general category and method fields instead, so
                // only one pair is set per request.
                if (fluidSetupInformation.CategoryType == CategoryType.PHYSICAL_PROPERTY_TABLE ||
                    fluidSetupInformation.CategoryType == CategoryType.DIPPR)
                {
                    info.Gbl_OperatingRangeSetupLiquidCategory = EnumUtil.ToEnumString(fluidSetupInformation.CategoryType, false);
                    info.Gbl_OperatingRangeSetupLiquid = fluidSetupInformation.NameInfo.Name;
                }
                else
                {
                    info.Gbl_OperatingRangeSetupCategory = EnumUtil.ToEnumString(fluidSetupInformation.CategoryType, false);
                    info.Gbl_OperatingRangeSetupMethod = fluidSetupInformation.NameInfo.Name;
                }

                // Name IDs -1 and -4 also copy the name into the AGA8 detail method name; for any
                // other ID that field keeps its initial value.
                if (fluidSetupInformation.NameInfo.ID == -1 || fluidSetupInformation.NameInfo.ID == -4)
                {
                    info.Gbl_Aga8DetailMethodName = fluidSetupInformation.NameInfo.Name;
                }
            }
        }
    }
}
