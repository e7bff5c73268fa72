/*
 * Applies UI-edited physical-property data to the calculation layer's current setup and returns
 * the outcome. It fetches the current setup, then overwrites the isentropic exponent, molecular
 * weight, reference density, density table and viscosity table. Densities and viscosities keep the
 * UI value alongside a standard value in kg/m3 or kg/(m·s). The transmitter-parameter calculation
 * then runs on the edited setup. Its output is stored back with SetPhysicalPropertySetupInfo only
 * when the error code is 0; otherwise a localized failure text is returned. Other message types go
 * to the successor handler.
 */
using System;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Dyf.Fcw.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.PhysicalPropertySetupHandler
{
    public class SetPhysicalPropertySetupInfoHandler : RequestHandler
    {
        public SetPhysicalPropertySetupInfoHandler(IFcwCalculations fcwCalculations, Interfaces.IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SetPhysicalPropertySetupInfoRequestMessage setPhysicalPropertyInfoRequest = requestMessage as SetPhysicalPropertySetupInfoRequestMessage;

            if (setPhysicalPropertyInfoRequest == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // A matching request without its payload throws instead of being passed on, since no
            // other handler would accept it.
            if (setPhysicalPropertyInfoRequest.PhysicalPropertySetupInfo == null)
                throw new ArgumentException("setPhysicalPropertyInfoRequest.PhysicalPropertySetupInfo");

            FluidPhysicalPropertySetupInitInfo updatedSetupInfo = setPhysicalPropertyInfoRequest.PhysicalPropertySetupInfo;

            // Edits start from the current setup, so fields not touched below, such as fluid
            // category and type, keep their values.
            Calculations.Datatypes.PhysicalPropertySetupInformation setupInfo =
                FcwCalculations.GetPhysicalPropertySetupInfo();

            setupInfo.UI_IsenExpValue = updatedSetupInfo.IsentropicExponent;
            setupInfo.UI_MolWeight = updatedSetupInfo.MolecularWeight;
            UpdateReferenceInfo(setupInfo, updatedSetupInfo);
            UpdateDensityInfoItems(setupInfo, updatedSetupInfo);
            UpdateViscosityInfoItems(setupInfo, updatedSetupInfo);

            return new SetPhysicalPropertySetupInfoResponseMessage()
                {ResultInfo = GetXmtrParamResultInfo(setupInfo, setPhysicalPropertyInfoRequest.CultureID)};
        }

        /// <summary>
        /// Any nonzero error code makes the result Fail. Only error code 0 triggers
        /// SetPhysicalPropertySetupInfo with the calculated output.
        /// </summary>
        private FcwResultInfo GetXmtrParamResultInfo(Calculations.Datatypes.PhysicalPropertySetupInformation setupInfo, int cultureID)
        {
            FcwResultInfo fcwResultInfo = new FcwResultInfo();
            int errorCode = 0;

            Calculations.Datatypes.PhysicalPropertySetupInformation outputInfo = FcwCalculations.GetXmtrParam(setupInfo, out errorCode);

            if (errorCode == 0)
            {
                FcwCalculations.SetPhysicalPropertySetupInfo(outputInfo);
                fcwResultInfo.Result = FcwResult.Success;
            }
            else
            {
                fcwResultInfo.Result = FcwResult.Fail;

                // The range-too-small sub-code gets its own message. Any other failure gets the
                // generic calculation-error text. Both are looked up for the request's culture,
                // and "as string" yields null if the resource is not a string.
                if (outputInfo.Gbl_ErrorSubCode == Calculations.Commons.TransmitterParameterConstant.ErrorCode.gTMTR_R_ARG31_RANGE_TOO_SMALL)
                {
                    // Specific error output when range is too small.
                    fcwResultInfo.Description = ResourceUtil.GetResource(typeof(Resources), "FluidPhysicalPropertySetup_PressureOrTemperatureRangeTooNarrow", cultureID) as string;
                }
                else
                {
                    fcwResultInfo.Description = ResourceUtil.GetResource(typeof(Resources), "FluidPhysicalPropertySetup_TransmitterParameterCalculationError", cultureID) as string;
                }
                
            }
            return fcwResultInfo;
        }

        private void UpdateViscosityInfoItems(Calculations.Datatypes.PhysicalPropertySetupInformation setupInfo, FluidPhysicalPropertySetupInitInfo updatedSetupInfo)
        {
            // The row count comes from the incoming collection. The setupInfo arrays must be at
            // least that long, and entries beyond the count keep their earlier values.
            int viscosityItemCount = updatedSetupInfo.FluidViscosityInitInfo.ViscosityItemCollection.Count;

            for (int i = 0; i < viscosityItemCount; i++)
            {
                // Temperature goes only into UI_ViscTemp, unconverted. UI_ViscTempStandard, which
                // the init-info handler reads back, is not changed here.
                setupInfo.UI_ViscTemp[i] = updatedSetupInfo.FluidViscosityInitInfo.ViscosityItemCollection[i].Temperature.Value;

                double viscosityUiValue = updatedSetupInfo.FluidViscosityInitInfo.ViscosityItemCollection[i].Viscosity.Value;

                setupInfo.UI_Visc[i] = viscosityUiValue;
                // The standard value uses the display unit sent with the table. For example, a
                // value in lbFtSec is converted, and a unit not listed in the switch stores 0.
                setupInfo.UI_ViscStandard[i] = ConvertUIViscosityValueToStandard(viscosityUiValue, updatedSetupInfo.FluidViscosityInitInfo.ViscosityDisplayUnit);
            }

            setupInfo.UI_ViscUnit = (int) updatedSetupInfo.FluidViscosityInitInfo.ViscosityDisplayUnit;
        }

        #region Viscosity Unit Conversion

        /// <summary>
        /// Pa·s and kg/(m·s) are the same unit, so KgMSec passes through unchanged and lb/(ft·s) is
        /// converted to Pa·s. Any other unit yields 0.
        /// </summary>
        private double ConvertUIViscosityValueToStandard(double uiViscValue,Datatypes.Units.ViscosityUnits viscosityUnits)
        {
            switch (viscosityUnits)
            {
                case ViscosityUnits.KgMSec:
                    return uiViscValue;
                case ViscosityUnits.lbFtSec:
                    return ViscosityDynamicConversion.ConvertLbFtsecToPaSec(uiViscValue);
                default:
                    return 0;
            }
        }

        #endregion

        private void UpdateDensityInfoItems(Calculations.Datatypes.PhysicalPropertySetupInformation setupInfo, FluidPhysicalPropertySetupInitInfo updatedSetupInfo)
        {
            // The same length rule as for viscosity applies: the UI_Dens, UI_DensStandard,
            // UI_DensTemp and UI_DensAbsPress arrays must cover every incoming row.
            int densityInfoCount = updatedSetupInfo.FluidDensityInitInfo.FluidDensityInfoCollection.Count;

            for (int i = 0; i < densityInfoCount; i++)
            {
                // Temperature and pressure are copied as entered into the non-standard arrays.
                // UI_DensTempStandard and UI_DensAbsPressStandard are left as they were.
                setupInfo.UI_DensTemp[i] = updatedSetupInfo.FluidDensityInitInfo.FluidDensityInfoCollection[i].Temperature.Value;
                setupInfo.UI_DensAbsPress[i] = updatedSetupInfo.FluidDensityInitInfo.FluidDensityInfoCollection[i].FluidStaticPressure.Value;

                double densityUiValue = updatedSetupInfo.FluidDensityInitInfo.FluidDensityInfoCollection[i].Density.Value;

                setupInfo.UI_Dens[i] = densityUiValue;
                setupInfo.UI_DensStandard[i] = ConvertToStandardDensity(densityUiValue,updatedSetupInfo.FluidDensityInitInfo.DisplayDensityUnit);
            }

            // Display units are written after the loop. The temperature unit is cast to short
            // while the others are cast to int, to match the setup's field types.
            setupInfo.UI_RangeTUnit = (short)updatedSetupInfo.FluidDensityInitInfo.DisplayTemperatureUnit;
            setupInfo.UI_RangePUnit = (int)updatedSetupInfo.FluidDensityInitInfo.DisplayFluidStaticPressureUnit;
            setupInfo.UI_DensUnit = (int) updatedSetupInfo.FluidDensityInitInfo.DisplayDensityUnit;
        }

        #region Density Unit Conversion

        private double ConvertToStandardDensity(double densityUIValue,DensityUnits densityUnits)
        {
            // Any unlisted unit falls through to 0. lb/ft3 and g/cc are converted to kg/m3.
            switch (densityUnits)
            {
                case DensityUnits.lbFt3:
                    return DensityConversion.ConvertLbFt3ToKgM3(densityUIValue);
                case DensityUnits.KgM3:
                    return densityUIValue;
                case DensityUnits.gCc:
                    // For example, 0.998 g/cc becomes 998 kg/m3.
                    return densityUIValue * 1000;
                default:
                    return 0;
            }
        }

        #endregion


        private void UpdateReferenceInfo(Calculations.Datatypes.PhysicalPropertySetupInformation setupInfo, FluidPhysicalPropertySetupInitInfo updatedSetupInfo)
        {
            // The unit and value are stored exactly as entered. Only the standard value below may
            // be converted.
            setupInfo.UI_RefDensUnit = (int) updatedSetupInfo.FluidDensityInitInfo.ReferenceDensity.Unit;
            setupInfo.UI_RefDensValue = updatedSetupInfo.FluidDensityInitInfo.ReferenceDensity.Value;

            // The reference density is converted to kg/m3 only from lb/ft3. Every other unit is
            // stored unchanged as the base value, unlike ConvertToStandardDensity, which returns 0
            // for unlisted units.
            if (updatedSetupInfo.FluidDensityInitInfo.ReferenceDensity.Unit == DensityUnits.lbFt3)
            {
                setupInfo.UI_RefDensValueStandard = DensityConversion.ConvertLbFt3ToKgM3(updatedSetupInfo.FluidDensityInitInfo.ReferenceDensity.Value);
            }
            else
            {
                setupInfo.UI_RefDensValueStandard = updatedSetupInfo.FluidDensityInitInfo.ReferenceDensity.Value;
            }
        }
    }
}
