/*
 * Applies edited physical-property setup values from a request. It fetches the stored setup
 * information from FcwCalculations and overwrites the reference density, density rows, viscosity
 * rows, molecular weight and isentropic exponent. Both the display values and values converted to
 * standard units are written. The updated setup is then run through GetXmtrParam, and only a zero
 * error code leads to SetPhysicalPropertySetupInfo with the calculated result. The response
 * reports success, or failure with a localized description. Requests of other types are passed to
 * Successor.
 */
using System;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.Resource.Properties;


using FcwCalculations = Welbetor.IA.Fcw.Calculations.Interfaces.IFcwCalculations;

namespace Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler
{
    public class SetPhysicalPropertySetupInfoHandler : RequestHandler
    {
        #region Constructor
        public SetPhysicalPropertySetupInfoHandler(FcwCalculations fcwCalculations,
            IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {

        }

        #endregion
        #region Methods Of RequestHandler

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var setPhysicalPropertySetupInfoMessage = requestMessage as SetPhysicalPropertySetupInfoRequestMessage;
            if (setPhysicalPropertySetupInfoMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }
            // A request of the right type without setup info is treated as a caller error and
            // throws, instead of returning a failed result.
            if (setPhysicalPropertySetupInfoMessage.PhysicalPropertySetupInfo == null) 
                throw new ArgumentException("setPhysicalPropertyInfoRequest.PhysicalPropertySetupInfo");

            var updatedInitInfo = setPhysicalPropertySetupInfoMessage.PhysicalPropertySetupInfo;

            // When no stored setup exists, the reply is Fail with no description and nothing is
            // updated.
            var setupInfo = FcwCalculations.GetPhysicalPropertySetupInfo();
            if(setupInfo==null)
            {
                return new SetPhysicalPropertySetupInfoResponseMessage{ResultInfo = new FcwResultInfo{Result = FcwResult.Fail}};
            }
            // All updates must finish before GetXmtrParamResultInfo, because that call computes
            // from this same setupInfo object.
            setupInfo.UI_IsenExpValue = updatedInitInfo.IsentropicExponent;
            setupInfo.UI_MolWeight = updatedInitInfo.MolecularWeight;
            UpdateReferenceInfo(setupInfo, updatedInitInfo);
            UpdateDensityInfoItems(setupInfo, updatedInitInfo);
            UpdateViscosityInfoItems(setupInfo, updatedInitInfo);

            return new SetPhysicalPropertySetupInfoResponseMessage{ResultInfo = GetXmtrParamResultInfo(setupInfo, setPhysicalPropertySetupInfoMessage.CultureID)};
        }

        /// <summary>
        /// Stores a result only when errorCode stays 0, and then passes GetXmtrParam's returned
        /// object, not setupInfo, to SetPhysicalPropertySetupInfo. On any other code nothing is
        /// stored. The description is looked up as a resource in the request's culture.
        /// </summary>
        private FcwResultInfo GetXmtrParamResultInfo(PhysicalPropertySetupInformation setupInfo, int cultureID)
        {
            var fcwResultInfo = new FcwResultInfo();
            int errorCode = 0;
            var xmtrParamInfo = FcwCalculations.GetXmtrParam(setupInfo, ref errorCode);
            if(errorCode == 0)
            {
                FcwCalculations.SetPhysicalPropertySetupInfo(xmtrParamInfo);
                fcwResultInfo.Result = FcwResult.Succeed;
            }
            else
            {
                fcwResultInfo.Result = FcwResult.Fail;
                // Sub-code 8 selects the pressure-or-temperature-range message, and every other
                // sub-code gets the general calculation-error message. Both branches read
                // xmtrParamInfo, so a non-zero code assumes a non-null result.
                if(xmtrParamInfo.Gbl_ErrorSubCode == 8)
                {
                    fcwResultInfo.Description = ResourceUtil.GetResource(typeof(Resources), "FluidPhysicalPropertySetup_PressureOrTemperatureRangeTooNarrow", cultureID) as string;
                }
                else
                {
                    fcwResultInfo.Description = ResourceUtil.GetResource(typeof(Resources), "FluidPhysicalPropertySetup_TransmitterParameterCalculationError", cultureID) as string;
                }
            }
            return fcwResultInfo;
        }

        /// <summary>
        /// Each row writes the raw temperature and viscosity plus a standard value converted from
        /// the display unit. The target arrays must hold at least as many entries as the
        /// collection. A null request part or a null setup leaves everything unchanged.
        /// </summary>
        private void UpdateViscosityInfoItems(PhysicalPropertySetupInformation setupInfo,
            FluidPhysicalPropertySetupInitInfo updatedSetupInfo)
        {
            if (updatedSetupInfo == null || updatedSetupInfo.FluidViscosityInitInfo == null ||
                updatedSetupInfo.FluidViscosityInitInfo.ViscosityItemCollection == null)
            {
                return;
            }
            if (setupInfo == null)
            {
                return;
            }
            for (int counter = 0, length = updatedSetupInfo.FluidViscosityInitInfo.ViscosityItemCollection.Count;
                 counter < length; counter++)
            {
                setupInfo.UI_ViscTemp[counter] = updatedSetupInfo.FluidViscosityInitInfo.ViscosityItemCollection[counter].Temperature.Value;
                double uiViscValue = updatedSetupInfo.FluidViscosityInitInfo.ViscosityItemCollection[counter].Viscosity.Value;
                setupInfo.UI_Visc[counter] = uiViscValue;
                setupInfo.UI_ViscStandard[counter] = ConvertUIViscosityValueToStandard(uiViscValue,updatedSetupInfo.FluidViscosityInitInfo.ViscosityDisplayUnit);
            }
            // The display unit is stored after the rows, so a missing collection leaves the old
            // unit in place.
            setupInfo.UI_ViscUnit = (int)(short)updatedSetupInfo.FluidViscosityInitInfo.ViscosityDisplayUnit;
        }

        /// <summary>
        /// Pascal-seconds pass through and pound per foot-second is converted to pascal-seconds.
        /// Any other unit yields 0, which then becomes the stored standard value.
        /// </summary>
        private double ConvertUIViscosityValueToStandard(double uiViscValue, ViscosityUnits viscosityUnits)
        {
            switch (viscosityUnits)
            {
                case ViscosityUnits.PascalSecond:
                    return uiViscValue;
                case ViscosityUnits.PoundPerFeetSecond:
                    return ViscosityDynamicConversion.ConvertLbFtsecToPaSec(uiViscValue);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The same pattern as viscosity: temperature and pressure are copied as given, density is
        /// stored raw and also converted to kg/m³ from the display unit, and the three display
        /// units are stored last.
        /// </summary>
        private void UpdateDensityInfoItems(PhysicalPropertySetupInformation setupInfo,
            FluidPhysicalPropertySetupInitInfo updatedSetupInfo)
        {
            if (updatedSetupInfo == null || updatedSetupInfo.FluidDensityInitInfo == null ||
                updatedSetupInfo.FluidDensityInitInfo.FluidDensityInfoCollection == null)
            {
                return;
            }
            if (setupInfo == null)
            {
                return;
            }
            for (int counter = 0, length = updatedSetupInfo.FluidDensityInitInfo.FluidDensityInfoCollection.Count;
                 counter < length; counter++)
            {
                setupInfo.UI_DensTemp[counter] = updatedSetupInfo.FluidDensityInitInfo.FluidDensityInfoCollection[counter].Temperature.Value;
                setupInfo.UI_DensAbsPress[counter] = updatedSetupInfo.FluidDensityInitInfo.FluidDensityInfoCollection[counter].FluidStaticPressure.Value;
                double densityUIValue = updatedSetupInfo.FluidDensityInitInfo.FluidDensityInfoCollection[counter].Density.Value;
                setupInfo.UI_Dens[counter] = densityUIValue;
                setupInfo.UI_DensStandard[counter] = ConvertToStandardDensity(densityUIValue, updatedSetupInfo.FluidDensityInitInfo.DisplayDensityUnit);
            }
            setupInfo.UI_RangeTUnit = (short)updatedSetupInfo.FluidDensityInitInfo.DisplayTemperatureUnit;
            setupInfo.UI_RangePUnit = (int)(short)updatedSetupInfo.FluidDensityInitInfo.DisplayFluidStaticPressureUnit;
            setupInfo.UI_DensUnit = (int)(short)updatedSetupInfo.FluidDensityInitInfo.DisplayDensityUnit;
        }

        /// <summary>
        /// For example, 1000 kg/m³ is returned as 1000, pounds per cubic foot is converted to
        /// kg/m³, and any other unit returns 0.
        /// </summary>
        private double ConvertToStandardDensity(double densityUIValue, DensityUnits densityUnits)
        {
            switch (densityUnits)
            {
                case DensityUnits.PoundsPerCubicFeet:
                    return DensityConversion.ConvertLbFt3ToKgM3(densityUIValue);
                case DensityUnits.KilogramsPerCubicMeter:
                    return densityUIValue;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Keeps the entered unit and value, and derives the standard value. Only pounds per cubic
        /// foot is converted, and every other unit is copied unchanged as if already kg/m³. This
        /// method reads FluidDensityInitInfo without a null check, so the request must supply it.
        /// </summary>
        private void UpdateReferenceInfo(PhysicalPropertySetupInformation setupInfo,
            FluidPhysicalPropertySetupInitInfo updatedSetupInfo)
        {
            setupInfo.UI_RefDensUnit = (int)updatedSetupInfo.FluidDensityInitInfo.ReferenceDensity.Unit;
            setupInfo.UI_RefDensValue = updatedSetupInfo.FluidDensityInitInfo.ReferenceDensity.Value;
            if (updatedSetupInfo.FluidDensityInitInfo.ReferenceDensity.Unit == DensityUnits.PoundsPerCubicFeet)
            {
                setupInfo.UI_RefDensValueStandard = DensityConversion.ConvertLbFt3ToKgM3(
                    updatedSetupInfo.FluidDensityInitInfo.ReferenceDensity.Value);

            }
            else
            {
                setupInfo.UI_RefDensValueStandard = updatedSetupInfo.FluidDensityInitInfo.ReferenceDensity.Value;
            }
        }

        #endregion
    }
}
