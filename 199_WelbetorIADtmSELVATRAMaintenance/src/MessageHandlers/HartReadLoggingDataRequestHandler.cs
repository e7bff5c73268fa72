/*
 * Reads the device's logging block, which is one coefficient plus ten numbered data parameters, in
 * a single batched ReadParameter call. The replies become a float coefficient and a list of uint
 * values. After a successful read, ResponseParser.ParseDataBlocks does the parsing, and a parse
 * failure is reported as COMM_ERROR. After a failed read, the outputs are NaN and null, and the
 * reported error is taken from the first response that carries one.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using DataAccessError = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Read logging data request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public partial class HartReadLoggingDataRequestHandler : ReadLoggingDataRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadLoggingDataRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartReadLoggingDataRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        { }

        /// <summary>
        /// Reads the logging data.
        /// </summary>
        /// <param name="loggingDataCoef">Logging data coef</param>
        /// <param name="loggindDatas">Logging datas</param>
        /// <param name="error">Read parameter error</param>
        /// <returns>true, if read parameter successed.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        protected override bool ReadLoggingData(out float loggingDataCoef, out List<uint> loggindDatas, out ParameterAccessError error)
        {
            // error starts as null and stays null only when both the read and the parse succeed;
            // each failure path below overwrites it.
            error = null;

            // The coefficient id comes first, and the ten data ids share the "Logging data" prefix
            // that is passed to ParseDataBlocks below, so the names and that prefix must stay in
            // step.
            string[] ids = new string[]
                {
                    "Logging data coef",
                    "Logging data 1",
                    "Logging data 2",
                    "Logging data 3",
                    "Logging data 4",
                    "Logging data 5",
                    "Logging data 6",
                    "Logging data 7",
                    "Logging data 8",
                    "Logging data 9",
                    "Logging data 10"
                };

            List<ReadParameterResponseInfo> resps = null;
            // ret tells whether the batch read as a whole succeeded; if it did not, resps is
            // scanned below for the error to report.
            var ret = this.ComponentAdaptor.ReadParameter(ids.ToList(), out resps);

            if (ret)
            {
                // ret is reused so that a parse failure also makes the method return false.
                ret = ResponseParser.ParseDataBlocks(resps, "Logging data", out loggingDataCoef, out loggindDatas);
                if (!ret)
                {
                    // The outputs are reset so that a parse failure gives callers the same
                    // NaN/null markers as a failed read.
                    loggingDataCoef = float.NaN;
                    loggindDatas = null;

                    // A parse failure carries no device error, so it is reported as COMM_ERROR
                    // with an empty code.
                    error = new ParameterAccessError
                    {
                        Error = DataAccessError.COMM_ERROR,
                        ErrorCode = string.Empty
                    };
                }
            }
            else
            {
                loggingDataCoef = float.NaN;
                loggindDatas = null;

                foreach (var resp in resps)
                {
                    // Only the first response with a non-None error is kept, and null entries and
                    // entries without error info are skipped; if no response qualifies, error
                    // stays null while false is returned.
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
