/*
 * Reads the "Prognosis estimate time" and "Prognosis result" parameters in one batch and, when the
 * adaptor reports success, lets ParsePrognosisResultParamters fill both unsigned values. On
 * failure both values are 0 and the error comes from the first response entry that reports one.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Handler read prognosis result parameters
    /// </summary>
    public partial class HartReadPrognosisResultParamtersRequestHandler : ReadPrognosisResultParamtersRequestHandler
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadPrognosisResultParamtersRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public HartReadPrognosisResultParamtersRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }
        #endregion

        /// <summary>
        /// Reads the prognosis result parameters.
        /// </summary>
        /// <param name="prognosisEstimateTimeValue">The prognosis estimate time value.</param>
        /// <param name="prognosisResultValue">The prognosis result value.</param>
        /// <param name="error">The error.</param>
        /// <returns>Read result</returns>
        protected override bool ReadPrognosisResultParamters(out uint prognosisEstimateTimeValue, out uint prognosisResultValue, out ParameterAccessError error)
        {
            error = null;
            // Both parameters go through one adaptor call, so a failed call leaves both values at
            // their defaults together.
            List<string> parameters = new List<string>();
            parameters.Add("Prognosis estimate time");
            parameters.Add("Prognosis result");


            List<ReadParameterResponseInfo> readParameterResponse = null;
            var readResult = ComponentAdaptor.ReadParameter(parameters, out readParameterResponse);
            // Only the adaptor's result decides the return value; the parse call does not alter
            // readResult.
            if (readResult)
            {
                ParsePrognosisResultParamters(readParameterResponse, out prognosisEstimateTimeValue, out prognosisResultValue);
            }
            else
            {
                // Zero is the failure default for both values, so callers must check the returned
                // flag rather than the numbers.
                prognosisEstimateTimeValue = 0;
                prognosisResultValue = 0;
                // The first entry with a set ErrorInfo other than NoError becomes error; if none
                // qualifies, error stays null while false is returned.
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
