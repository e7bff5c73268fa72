using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using DataAccessError = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Read noise rato information request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public partial class HartReadNoiseRatioInfoRequestHandler : ReadNoiseRatioInfoRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadNoiseRatioInfoRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartReadNoiseRatioInfoRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Reads the noise ratio information.
        /// </summary>
        /// <param name="noiseBalanceMode">Noise balance mode</param>
        /// <param name="noiseRatioAuto">Noise ratio(auto)</param>
        /// <param name="noiseRaitoManual">Noise ratio(manual)</param>
        /// <param name="error">Read parameter response information</param>
        /// <returns>true, if read parameter successed.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        protected override bool ReadNoiseRatioInfo(out NoiseBalanceModes noiseBalanceMode, out float noiseRatioAuto, out float noiseRaitoManual, out ParameterAccessError error)
        {
            // Cleared first so the success path reports no error unless parsing fails.
            error = null;
            // These ids are sent in one request. The parse step looks values up from the
            // responses, so each string must match the device parameter name exactly.
            string[] ids = new string[]
                {
                    "Noise balance mode",
                    "Noise ratio (auto)",
                    "Noise ratio (manual)"
                };

            List<ReadParameterResponseInfo> resps = null;
            // resps is filled by the adaptor even when the read fails; the failure branch walks it
            // to find the device's own error.
            var ret = this.ComponentAdaptor.ReadParameter(ids.ToList(), out resps);

            if (ret)
            {
                error = null;

                // A successful transport read can still carry a value the parser rejects, such as
                // an unknown mode byte; that case is reported as a communication error.
                bool parsed = ParseNoiseRatioInfo(resps, out noiseBalanceMode, out noiseRatioAuto, out noiseRaitoManual);

                if (!parsed)
                {
                    // The device returned no specific code for a parse failure, so ErrorCode is
                    // left empty.
                    error = new ParameterAccessError
                    {
                        Error = DataAccessError.COMM_ERROR,
                        ErrorCode = string.Empty
                    };
                }

                return parsed;
            }
            else
            {
                // Sentinel outputs tell the screen that nothing valid was read: Unknown for the
                // mode and NaN for the ratios.
                noiseBalanceMode = NoiseBalanceModes.Unknown;
                noiseRatioAuto = float.NaN;
                noiseRaitoManual = float.NaN;

                // Only the first failing response is reported. If every response has Error None,
                // error stays null even though false is returned.
                foreach (var resp in resps)
                {
                    if (resp != null && resp.ErrorInfo != null && resp.ErrorInfo.Error != DataAccessError.None)
                    {
                        error = resp.ErrorInfo;
                        break;
                    }
                }
                return false;
            }
        }
    }
}
