/*
 * Handles the validated variant of the physical-property set request. It rewraps the message's
 * property info and culture as the base handler's plain set request and copies the base result
 * into its own reply. Unless that result is Fail, it then scans the calculations object's offline
 * parameters for viscosity or density coefficients of type DoubleValue that do not convert to a
 * finite float. Any such value, or any exception during the scan, sets ValidationResult to Fail;
 * otherwise ValidationResult keeps whatever the response constructor gave it. Other messages go to
 * the successor.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler;
using System.Globalization;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.PhysicalPropertySetupHandler
{
    public class SetPhysicalPropertySetupInfoWithValidationHandler : SetPhysicalPropertySetupInfoHandler
    {
        /// <summary>
        /// Both prefixes are matched at the start of VarName, so "density_coef_1" is checked while
        /// "coef_density" is not.
        /// </summary>
        private const string viscosityCoefParameterId = "viscosity_coef_";
        private const string densityCoefParameterId = "density_coef_";

        public SetPhysicalPropertySetupInfoWithValidationHandler(IFcwCalculations iFcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(iFcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SetPhysicalPropertySetupInfoWithValidationRequestMessage message = requestMessage as SetPhysicalPropertySetupInfoWithValidationRequestMessage;
            if (message != null)
            {
                SetPhysicalPropertySetupInfoWithValidationResponseMessage responseMessage = new SetPhysicalPropertySetupInfoWithValidationResponseMessage();

                // The base handler does the actual set; this class only adds the coefficient check
                // on top of its result.
                SetPhysicalPropertySetupInfoResponseMessage setPhysicalPropertySetupInfoResponseMessage = base.ProcessDtmMessage(new SetPhysicalPropertySetupInfoRequestMessage(message.PhysicalPropertySetupInfo, message.CultureID)) as SetPhysicalPropertySetupInfoResponseMessage;
                // A null reply or one of another type leaves ResultInfo null, which does not count
                // as Fail below, so validation still runs.
                responseMessage.ResultInfo = setPhysicalPropertySetupInfoResponseMessage == null ? null : setPhysicalPropertySetupInfoResponseMessage.ResultInfo;

                // When the base step already reports Fail, the coefficients are
                // not checked.
                if (responseMessage.ResultInfo != null && responseMessage.ResultInfo.Result == FcwResult.Fail)
                {
                    return responseMessage;
                }

                // The comparison below uses exact type equality, so a subclass of DoubleValue is
                // not checked.
                Type expectedType = typeof(DoubleValue);

                try
                {
                    // If the list is null, empty, or not a List<Parameter>, nothing is scanned and
                    // ValidationResult is left untouched.
                    List<Parameter> parameterList = this.FcwCalculations.GetOfflineParameters(false) as List<Parameter>;
                    if (parameterList != null && parameterList.Count > 0)
                    {
                        foreach (Parameter param in parameterList)
                        {
                            if (param.Value != null && param.Value.GetType() == expectedType)
                            {
                                if (param.VarName.StartsWith(viscosityCoefParameterId) || param.VarName.StartsWith(densityCoefParameterId))
                                {
                                    // Invariant culture makes a string value such as "1.5" parse
                                    // the same under any thread culture; a double such as 1e39
                                    // narrows to float infinity and fails the check below.
                                    float castedParamValue = Convert.ToSingle(param.Value.Value, CultureInfo.InvariantCulture);
                                    // IsInfinity already covers both signs, so together with IsNaN
                                    // any non-finite coefficient fails.
                                    if (float.IsInfinity(castedParamValue) || float.IsNegativeInfinity(castedParamValue) || float.IsPositiveInfinity(castedParamValue) || float.IsNaN(castedParamValue))
                                    {
                                        responseMessage.ValidationResult = FcwResult.Fail;
                                        // The first bad coefficient ends the scan, because one
                                        // failure decides the result.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // An exception while fetching, casting, matching names or converting counts as
                    // a validation failure instead of propagating; the ResultInfo from the base
                    // step is kept.
                    responseMessage.ValidationResult = FcwResult.Fail;
                }

                return responseMessage;
            }
            else
            {
                return base.Successor == null ? null : base.Successor.ProcessDtmMessage(requestMessage);
            }
        }
    }
}
