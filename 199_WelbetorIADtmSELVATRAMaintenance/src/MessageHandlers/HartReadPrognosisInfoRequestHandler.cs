/*
 * Reads ten prognosis parameters of the device in one batch and, on success, passes the replies to
 * ParsePrognosisInfoParamters to fill a PrognosisInfo. On failure it returns an empty
 * PrognosisInfo and takes the error from the first response entry that reports one. The two
 * private helpers decode the first byte of "Prognosis select" and "Prognosis type" from an
 * id-keyed value dictionary into enum values, and map unknown codes to NOT_Selected instead of
 * failing.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Handler for read prognosis info request 
    /// </summary>
    public partial class HartReadPrognosisInfoRequestHandler : ReadPrognosisInfoRequestHandler
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadPrognosisInfoRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public HartReadPrognosisInfoRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }
        #endregion
        /// <summary>
        /// Reads the prognosis info.
        /// </summary>
        /// <param name="infos">The infos.</param>
        /// <param name="error">The error.</param>
        /// <returns>Read result</returns>
        protected override bool ReadPrognosisInfo(out PrognosisInfo infos, out ParameterAccessError error)
        {
            error = null;
            // Each string is a parameter id for the single batched read; the helpers below look
            // values up by these same ids, so a renamed id here must be renamed there too.
            List<string> parameters = new List<string>();
            parameters.Add("Prognosis execution");
            parameters.Add("Prognosis select");
            parameters.Add("Prognosis period");
            parameters.Add("Prognosis start time");
            parameters.Add("Prognosis stop time");
            parameters.Add("Prognosis level");
            parameters.Add("Prognosis alarm time");
            parameters.Add("Prognosis estimate time");
            parameters.Add("Prognosis result");
            parameters.Add("Prognosis type");

            List<ReadParameterResponseInfo> readParameterResponse = null;
            // The adaptor's result is the method's result; the outcome of the parse call does not
            // change the returned value.
            var readResult = ComponentAdaptor.ReadParameter(parameters, out readParameterResponse);
            if (readResult)
            {
                ParsePrognosisInfoParamters(readParameterResponse, out infos);
            }
            else
            {
                // On failure a fresh PrognosisInfo, not null, is handed back, so callers get an
                // object with default fields.
                infos = new PrognosisInfo();
                // The first entry with a set ErrorInfo other than NoError supplies error; if none
                // qualifies, error stays null.
                foreach (var response in readParameterResponse)
                {
                    if (response!=null
                        && response.ErrorInfo!=null 
                        && response.ErrorInfo.Error!= DataAccessError.NoError)
                    {
                        error = response.ErrorInfo;
                        break;
                    }
                }
            }

            return readResult;
        }

        /// <summary>
        /// Maps the first byte of "Prognosis select" to its enum; any code above 4 becomes NOT_Selected
        /// rather than failing.
        /// </summary>
        private PrognosisSelectTypes GetPrognosisSelectValue(Dictionary<string, DataValue> values)
        {
            PrognosisSelectTypes prognosisResult = PrognosisSelectTypes.NOT_Selected;
            // Only byte 0 of the converted binary array is read; a missing "Prognosis select" key
            // throws KeyNotFoundException here, and this helper has no catch of its own.
            byte prognosisSelect = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(values["Prognosis select"], Datatype.BinaryByteArray) as BinaryByteArrayValue).Value[0];
            // Codes 0 to 4 map to X1, X2, SIGNAL_A, SIGNAL_B and SIGNAL_C in that order; for
            // example, a byte of 3 gives SIGNAL_B.
            if (prognosisSelect == 0)
            {
                prognosisResult = PrognosisSelectTypes.X1;
            }
            else if (prognosisSelect == 1)
            {
                prognosisResult = PrognosisSelectTypes.X2;
            }
            else if (prognosisSelect == 2)
            {
                prognosisResult = PrognosisSelectTypes.SIGNAL_A;
            }
            else if (prognosisSelect == 3)
            {
                prognosisResult = PrognosisSelectTypes.SIGNAL_B;
            }
            else if (prognosisSelect == 4)
            {
                prognosisResult = PrognosisSelectTypes.SIGNAL_C;
            }
            else
            {
                prognosisResult = PrognosisSelectTypes.NOT_Selected;
            }
            return prognosisResult;
        }

        /// <summary>
        /// Maps the first byte of "Prognosis type" to its enum; codes 0 to 2 are known and anything
        /// else becomes NOT_Selected.
        /// </summary>
        private PrognosisTypeTypes GetPrognosisTypeValue(Dictionary<string, DataValue> values)
        {
            PrognosisTypeTypes prognosisResult = PrognosisTypeTypes.NOT_Selected;
            // Uses the same one-byte conversion as above, read from the "Prognosis type" entry.
            byte prognosisSelect = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(values["Prognosis type"], Datatype.BinaryByteArray) as BinaryByteArrayValue).Value[0];
            // A byte of 1 gives Type_2; a byte of 7 falls to the else branch and yields
            // NOT_Selected.
            if (prognosisSelect == 0)
            {
                prognosisResult = PrognosisTypeTypes.Type_1;
            }
            else if (prognosisSelect == 1)
            {
                prognosisResult = PrognosisTypeTypes.Type_2;
            }
            else if (prognosisSelect == 2)
            {
                prognosisResult = PrognosisTypeTypes.Type_3;
            }
            else
            {
                prognosisResult = PrognosisTypeTypes.NOT_Selected;
            }
            return prognosisResult;
        }
    }
}
