/*
 * Reads the device's automatic noise ratio as a one-entry batch and passes a successful reply to
 * ParseNoiseRatioAuto. A parse failure becomes a MalformedResponse error. On a failed read the
 * value is NaN and the error is copied from the first response entry that reports one.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Handler for read noise ratio  request 
    /// </summary>
    public partial class HartReadNoiseRatioAutoRequestHandler : ReadNoiseRatioAutoRequestHandler
    {

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadNoiseRatioAutoRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public HartReadNoiseRatioAutoRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }

        #endregion

        /// <summary>
        /// Reads the noise ratio auto.
        /// </summary>
        /// <param name="noiseRatioAuto">The noise ratio auto.</param>
        /// <param name="error">The error.</param>
        /// <returns>Read result</returns>
        protected override bool ReadNoiseRatioAuto(out float noiseRatioAuto, out ParameterAccessError error)
        {
            error = null;

            List<ReadParameterResponseInfo> readParameterResponse = null;
            if (ComponentAdaptor.ReadParameter(new List<string> { "Noise ratio (auto)" }, out readParameterResponse))
            {
                error = null;
                bool result = ParseNoiseRatioAuto(readParameterResponse, out noiseRatioAuto);
                if (!result)
                {
                    // The adaptor read itself succeeded, so a parse failure is reported as
                    // MalformedResponse with an empty ErrorCode.
                    error = new ParameterAccessError
                            {
                                Error = DataAccessError.MalformedResponse,
                                ErrorCode = string.Empty
                            };
                }
                return result;
            }

            // NaN marks the value as unread on the failure path.
            noiseRatioAuto = float.NaN;
            // Takes the first entry whose ErrorInfo is set and not NoError; if no entry qualifies,
            // error stays null even though false is returned.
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

            return false;
        }


    }
}
