/*
 * Reads the prognosis block, which is one coefficient plus ten numbered data parameters, in a
 * single batched ReadParameter call. The replies become a float coefficient and a uint list
 * through ResponseParser.ParseDataBlocks with the "Prognosis data" prefix. A parse failure is
 * reported as COMM_ERROR. A failed read reports the first per-response error it finds. The outputs
 * start as NaN and null, so the failed-read path leaves those markers in place without setting
 * them again.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using DataAccessError = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Read prognosis data request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public partial class HartReadPrognosisDataRequestHandler : ReadPrognosisDataRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadPrognosisDataRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartReadPrognosisDataRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        { }

        /// <summary>
        /// Reads the prognosis data.
        /// </summary>
        /// <param name="prognosisDataCoef">Prognosis data coef</param>
        /// <param name="prognosisDatas">Prognosis datas</param>
        /// <param name="error">Read parameter error</param>
        /// <returns>true, if read parameter successed.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        protected override bool ReadPrognosisData(out float prognosisDataCoef, out List<uint> prognosisDatas, out ParameterAccessError error)
        {
            // error stays null only when both the read and the parse succeed.
            error = null;
            // The NaN/null markers are set up front, so the failed-read branch below can return
            // without touching the outputs.
            prognosisDataCoef = float.NaN;
            prognosisDatas = null;
            // The order is the coefficient first, then data 1 to 10; the shared "Prognosis data"
            // prefix is also the one handed to the parser below.
            string[] ids = new string[]
                {
                    "Prognosis data coef",
                    "Prognosis data 1",
                    "Prognosis data 2",
                    "Prognosis data 3",
                    "Prognosis data 4",
                    "Prognosis data 5",
                    "Prognosis data 6",
                    "Prognosis data 7",
                    "Prognosis data 8",
                    "Prognosis data 9",
                    "Prognosis data 10"
                };

            List<ReadParameterResponseInfo> resps = null;
            // ret is false when the batch read fails, and in that case resps is searched for the
            // device's error.
            var ret = this.ComponentAdaptor.ReadParameter(ids.ToList(), out resps);

            if (ret)
            {
                // Reusing ret makes a parse failure also turn the method's result to false.
                ret = ResponseParser.ParseDataBlocks(resps, "Prognosis data", out prognosisDataCoef, out prognosisDatas);
                if (!ret)
                {
                    // The outputs are reset so that a parse failure looks the same to callers as a
                    // failed read.
                    prognosisDataCoef = float.NaN;
                    prognosisDatas = null;

                    // A parse failure has no device error of its own, so a generic COMM_ERROR with
                    // an empty code is reported.
                    error = new ParameterAccessError
                    {
                        Error = DataAccessError.COMM_ERROR,
                        ErrorCode = string.Empty
                    };
                }
            }
            else
            {
                foreach (var resp in resps)
                {
                    // The first response with a non-None error wins, and null entries and entries
                    // without error info are skipped; if none qualifies, error stays null even
                    // though false is returned.
                    if (resp != null && resp.ErrorInfo != null && resp.ErrorInfo.Error != DataAccessError.None)
                    {
                        error = resp.ErrorInfo;

                        break;
                    }
                }
            }

            // This is true only when both the read and the parse succeeded.
            return ret;
        }
    }
}
