/*
 * Reads "Prognosis start time", "Prognosis stop time" and "Prognosis period" in one batch and,
 * when the adaptor succeeds, lets ParsePrognosisTimeParamters fill the two DateTime values and the
 * unsigned period. On failure the times are DateTime.MinValue, the period is 0, and the error
 * comes from the first response entry that reports one.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Handler read prognosis time parameters
    /// </summary>
    public partial class HartReadPrognosisTimeParamtersRequestHandler : ReadPrognosisTimeParamtersRequestHandler
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadPrognosisTimeParamtersRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public HartReadPrognosisTimeParamtersRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }
        #endregion

        /// <summary>
        /// Reads the prognosis time parameters.
        /// </summary>
        /// <param name="prognosisStartTimeValue">The prognosis start time value.</param>
        /// <param name="prognosisStopTimeValue">The prognosis stop time value.</param>
        /// <param name="prognosisPeriodValue">The prognosis period value.</param>
        /// <param name="error">The error.</param>
        /// <returns>Read result</returns>
        protected override bool ReadPrognosisTimeParamters(out DateTime prognosisStartTimeValue, out DateTime prognosisStopTimeValue, out uint prognosisPeriodValue, out ParameterAccessError error)
        {
            error = null;
            // All three ids go into a single adaptor call, so they succeed or fail together.
            List<string> parameters = new List<string>();
            parameters.Add("Prognosis start time");
            parameters.Add("Prognosis stop time");
            parameters.Add("Prognosis period");


            List<ReadParameterResponseInfo> readParameterResponse = null;
            var readResult = ComponentAdaptor.ReadParameter(parameters, out readParameterResponse);
            // The adaptor's readResult is returned unchanged; parsing does not feed back into it.
            if (readResult)
            {
                ParsePrognosisTimeParamters(readParameterResponse, out prognosisStartTimeValue, out prognosisStopTimeValue, out prognosisPeriodValue);
            }
            else
            {
                // DateTime.MinValue marks unread times. Together with a period of 0 these are only
                // defaults, so the returned flag is what tells callers whether to use them.
                prognosisStartTimeValue = DateTime.MinValue;
                prognosisStopTimeValue = DateTime.MinValue;
                prognosisPeriodValue = 0;
                // Scans for the first entry whose ErrorInfo is set and not NoError; when none
                // matches, error remains null alongside a false return.
                foreach (var response in readParameterResponse)
                {
                    if (response != null
                        && response.ErrorInfo != null
                        && response.ErrorInfo.Error != DataAccessError.NoError)
                    {
                        error = response.ErrorInfo;
                        break;
                    }
                }
            }

            return readResult;
        }
    }
}
