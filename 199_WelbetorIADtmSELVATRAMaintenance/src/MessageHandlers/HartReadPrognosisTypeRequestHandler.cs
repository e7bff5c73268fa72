/*
 * Reads the single "Prognosis type" parameter and decodes its first byte into a PrognosisTypeTypes
 * value. A failed adaptor read returns NOT_Selected, with the error taken from the first response
 * entry that reports one. A successful read with an unknown code returns false with a
 * MalformedResponse error.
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
    /// Handler for read prognosis type request 
    /// </summary>
    public class HartReadPrognosisTypeRequestHandler : ReadPrognosisTypeRequestHandler
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadPrognosisTypeRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public HartReadPrognosisTypeRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }
        #endregion
        /// <summary>
        /// Reads the type of the prognosis.
        /// </summary>
        /// <param name="prognosisTypeType">Type of the prognosis.</param>
        /// <param name="error">The error.</param>
        /// <returns>Read result</returns>
        protected override bool ReadPrognosisType(out PrognosisTypeTypes prognosisTypeType, out ParameterAccessError error)
        {
            error = null;
            List<ReadParameterResponseInfo> readParameterResponse = null;
            // The adaptor's batch overload is used with a one-item list, so replies come back as a
            // list.
            if (ComponentAdaptor.ReadParameter(new List<string> { "Prognosis type" },out readParameterResponse))
            {
                error = null;
                // An unknown type code is treated as a malformed response, not passed on as NOT_Selected
                // with success.
                bool result = ParsePrognosisSelect(readParameterResponse, out prognosisTypeType);
                if (!result)
                {
                    error = new ParameterAccessError
                    {
                        Error = DataAccessError.MalformedResponse,
                        ErrorCode = string.Empty
                    };
                }

                return result;
            }

            // NOT_Selected is the failure default for the out value.
            prognosisTypeType = PrognosisTypeTypes.NOT_Selected;
            // The first entry with a set ErrorInfo other than NoError supplies error; otherwise
            // error stays null while false is returned.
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

        /// <summary>
        /// Builds an id-keyed dictionary from the replies and decodes byte 0 of "Prognosis type".
        /// Codes 0 to 2 give Type_1 to Type_3 with true; any other code gives NOT_Selected with
        /// false.
        /// </summary>
        private bool ParsePrognosisSelect(List<ReadParameterResponseInfo> resps, out PrognosisTypeTypes prognosisSelectType)
        {
            bool result = true;
            Dictionary<string, DataValue> values = new Dictionary<string, DataValue>();
            resps.ForEach(r =>
            {
                // Only the first reply for a given Id is kept, so a repeated id cannot throw from
                // Dictionary.Add.
                if (!values.ContainsKey(r.Id))
                {
                    values.Add(r.Id, r.Value);
                }
            });

            // A missing "Prognosis type" key throws KeyNotFoundException; nothing in this method
            // catches it.
            byte prognosisSelect = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(values["Prognosis type"], Datatype.BinaryByteArray) as BinaryByteArrayValue).Value[0];
            // For example, a byte of 2 yields Type_3 and true, while a byte of 5 yields
            // NOT_Selected and false.
            if (prognosisSelect == 0)
            {
                prognosisSelectType = PrognosisTypeTypes.Type_1;
            }
            else if (prognosisSelect == 1)
            {
                prognosisSelectType = PrognosisTypeTypes.Type_2;
            }
            else if (prognosisSelect == 2)
            {
                prognosisSelectType = PrognosisTypeTypes.Type_3;
            }
            else
            {
                prognosisSelectType = PrognosisTypeTypes.NOT_Selected;
                result = false;
            }
            return result;
        }




    }
}
