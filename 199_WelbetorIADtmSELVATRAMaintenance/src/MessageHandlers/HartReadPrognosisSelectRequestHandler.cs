using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using DataAccessError = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Read prognosis select request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE</Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public class HartReadPrognosisSelectRequestHandler : ReadPrognosisSelectRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadPrognosisSelectRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartReadPrognosisSelectRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        { }

        /// <summary>
        /// Reads the prognosis select.
        /// </summary>
        /// <param name="prognosisSelectType">Prognosis select type</param>
        /// <param name="error">Read prognosis select error</param>
        /// <returns>true, if read parameter successed. Else false</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        protected override bool ReadPrognosisSelect(out PrognosisSelectTypes prognosisSelectType, out ParameterAccessError error)
        {
            // Null on success; it is set only by a failed read or an unknown select value.
            error = null;

            string[] ids = new string[]
                {
                    "Prognosis select"
                };

            List<ReadParameterResponseInfo> resps = null;
            var ret = this.ComponentAdaptor.ReadParameter(new List<string>(ids), out resps);

            if (ret)
            {
                error = null;

                // A transport success with an unmapped select byte still returns false, with a
                // communication error.
                bool parsed = ParsePrognosisSelect(resps, out prognosisSelectType);

                if (!parsed)
                {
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
                // NOT_Selected marks the selection as unread.
                prognosisSelectType = PrognosisSelectTypes.NOT_Selected;

                // Reports the first response carrying a device error; error stays null if none is
                // marked.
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

        /// <summary>
        /// Parses the prognosis select.
        /// </summary>
        /// <param name="resps">Responses</param>
        /// <param name="prognosisSelectType">Prognosis select type</param>
        /// <returns>True, if parse parameter value successed. Else false</returns>
        private bool ParsePrognosisSelect(List<ReadParameterResponseInfo> resps, out PrognosisSelectTypes prognosisSelectType)
        {
            bool ret = true;
            // Responses are keyed by id, and duplicate ids keep their first value.
            Dictionary<string, DataValue> values = new Dictionary<string, DataValue>();

            resps.ForEach(r =>
                {
                    if (!values.ContainsKey(r.Id))
                    {
                        values.Add(r.Id, r.Value);
                    }
                });

            // Takes the first byte of the value read as a one-byte binary array. A missing
            // "Prognosis select" response makes the dictionary lookup throw.
            byte typeValue = (DataValueConverter.ConvertToDataValue(values["Prognosis select"], AdvanceFunction.DataTypes.Datatype.BinaryByteArray, 1, false) as BinaryByteArrayValue).Value[0];

            // Device codes 0x00 to 0x04 map to the selectable types. These codes are one lower
            // than the latch switch codes for the same names, because the select has no Reset
            // entry.
            if (typeValue == 0x00)
            {
                prognosisSelectType = PrognosisSelectTypes.X1;
            }
            else if (typeValue == 0x01)
            {
                prognosisSelectType = PrognosisSelectTypes.X2;
            }
            else if (typeValue == 0x02)
            {
                prognosisSelectType = PrognosisSelectTypes.SIGNAL_A;
            }
            else if (typeValue == 0x03)
            {
                prognosisSelectType = PrognosisSelectTypes.SIGNAL_B;
            }
            else if (typeValue == 0x04)
            {
                prognosisSelectType = PrognosisSelectTypes.SIGNAL_C;
            }
            else
            {
                // Any other byte gives NOT_Selected and a false result, so the caller can flag it.
                prognosisSelectType = PrognosisSelectTypes.NOT_Selected;
                ret = false;
            }

            return ret;
        }
    }
}
