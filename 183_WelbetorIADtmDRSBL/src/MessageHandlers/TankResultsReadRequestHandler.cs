/*
 * Reads a stored tank result set from the device or from the instance dataset, as the request
 * chooses, and returns it as a tank results read response. ProcessDtmMessage builds one value-read
 * request per parameter id that DRSParameters gives for the maximum number of points. It sends the
 * batch through the matching data access with a Begin/End pair and parses the replies into a memo,
 * a point count and that many points. Device replies hold typed values and dataset replies hold
 * raw bytes; the To helpers accept both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.DRS.BL.MessageHandlers
{
    using DRS = Welbetor.IA.DRS.Datatypes.DataTypes.DRSParameters;

    /// <summary>
    /// Tank Result Request Handler
    /// </summary>
    partial class TankResultsReadRequestHandler : DtmParameterAccessRequestHandler
    {
        #region Constructor

        public TankResultsReadRequestHandler(IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        {
        }
        #endregion Constructor

        #region Method
        #region Public Method

        /// <summary>
        /// Processes the request message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>Returns the response message.</returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // Without an adaptor there is no data access to use, so null is returned rather than a
            // failed response.
            if (functionAdaptor == null)
            {
                return null;
            }

            var message = requestMessage as TankResultsReadRequestMessage;

            // A request of any other type also gets null.
            if (message == null)
            {
                return null;
            }
            
            // Built outside the try, so an exception from the parameter factory reaches the caller
            // instead of becoming a failed response.
            var requests = PrepareRequestInfos(message.IsFromDevice);
            try
            {
                // Any exception while reading or parsing, such as a parameter id missing from the
                // reply, ends in IsSucceed = false.
                var responseInfo = ProcessMessage(requests, message.IsFromDevice);
                return ParseResponceInfos(responseInfo);
            }
            catch
            {
                var response = new TankResultsReadResponseMessage() { IsSucceed = false };
                return response;
            }
        }
        #endregion Public Method

        #region Protected Method
        /// <summary>
        /// Processes the message.
        /// </summary>
        /// <param name="requests">The read requests.</param>
        /// <param name="isFromDevice">Whether to read from the device.</param>
        /// <returns>Returns the response infos.</returns>
        protected virtual List<TransactionResponseInfo> ProcessMessage(List<ReadRequestInfo> requests, bool isFromDevice)
        {
            List<TransactionResponseInfo> responseInfo = null;
            // The branches differ only in the data access used; the as cast gives null for any
            // other result type, which ParseResponceInfos treats as a failed read.
            if (isFromDevice)
            {
                var ar = this.functionAdaptor.DeviceDataAccess.BeginRead(requests, null, null, null);
                responseInfo = this.functionAdaptor.DeviceDataAccess.EndRead(ar) as List<TransactionResponseInfo>;
            }
            else
            {
                var ar = this.functionAdaptor.InstanceDataAccess.BeginRead(requests, null, null, null);
                responseInfo = this.functionAdaptor.InstanceDataAccess.EndRead(ar) as List<TransactionResponseInfo>;
            }
            
            return responseInfo;
        }

        /// <summary>
        /// Prepares the request infos.
        /// </summary>
        /// <returns>Returns the request infos.</returns>
        protected virtual List<ReadRequestInfo> PrepareRequestInfos(bool isFromDevice)
        {
            IEnumerable<ParameterData> parameters;
            if (isFromDevice)
            {
                // Only the parameter ids of these descriptors are used below, so the empty memo
                // and null results matter just to the factory; MaxNumOfPoints is asked for because
                // the stored count is not known until the read returns.
                parameters = DRS.CreateTankResultsDeviceParameterDatas(
                    String.Empty, DRS.MaxNumOfPoints, null);
            }
            else
            {
                parameters = DRS.CreateTankResultsDatasetParameterDatas(
                    String.Empty, DRS.MaxNumOfPoints, null);
            }
            
            var requests = new List<ReadRequestInfo>();
            foreach (var parameter in parameters)
            {
                if (parameter == null)
                {
                    continue;
                }

                // Each request has a new Guid and the descriptor's id with an empty second
                // argument, and asks for the Value attribute.
                var request = new ReadRequestInfo(
                    Guid.NewGuid(),
                    new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Parameter(parameter.Parameter.ID, ""),
                    0,
                    DataAttributeType.Value);

                request.DataAttributeType = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataAttributeType.Value;
                requests.Add(request);
            }
            return requests;
        }

        /// <summary>
        /// Parse Response Infos
        /// </summary>
        /// <param name="responseInfos">Response Infos</param>
        /// <returns>The tank results read, or a failed response</returns>
        protected virtual AdvanceFunctionResponseMessage ParseResponceInfos(List<TransactionResponseInfo> responseInfos)
        {
            // A null or empty response list, or any response with ErrorInfo, is a failed read.
            var response = new TankResultsReadResponseMessage() { IsSucceed = false };
            if (responseInfos == null || responseInfos.Count() == 0 || responseInfos.Count(p => p.ErrorInfo != null) > 0)
            {
                return response;
            }

            // Replies are keyed by parameter id. OfType drops non-read replies, a repeated id
            // makes ToDictionary throw, and an id missing from the dictionary makes the lookups
            // below throw; each of these ends in the caller's failed response.
            var values = responseInfos.OfType<ReadResponseInfo>().ToDictionary(p => p.Parameter.ID, p => p.DataValue);
            response.TankMemo = ToMemo(values[DRS.tank_memo]);
            response.NumOfPoints = ToNumOfPoints(values[DRS.num_of_points]);
            // x holds the pressure and y the volume of each point, as they were written.
            var results = new List<TankCalculationResult>();
            // The loop bound is the count read from the data, so a stored 3 looks up x[0..2] and
            // y[0..2].
            for (int i = 0; i < response.NumOfPoints; ++i)
            {
                // y is passed first and x second, so the result receives volume before pressure.
                results.Add(new TankCalculationResult(ToPoint(values[DRS.y[i]]), ToPoint(values[DRS.x[i]])));
            }
            response.Results = results;
            response.IsSucceed = true;
            return response;
        }

        // The device gives typed values; the instance dataset gives the raw bytes that
        // CreateTankResultsDatasetParameterDatas stored (ASCII, Int32 and Single in machine order).
        private static string ToMemo(DataValue value)
        {
            var bytes = value as BinaryByteArrayValue;
            // The cast needs a device value that is a string; any other type throws and the read
            // fails.
            return bytes != null ? System.Text.Encoding.ASCII.GetString(bytes.Value) : (string)value.Value;
        }

        private static int ToNumOfPoints(DataValue value)
        {
            var bytes = value as BinaryByteArrayValue;
            // Dataset bytes are read as an Int32 from offset 0, so 03 00 00 00 gives 3 on a
            // little-endian machine.
            return bytes != null ? BitConverter.ToInt32(bytes.Value, 0) : Convert.ToInt32(value.Value);
        }

        private static double ToPoint(DataValue value)
        {
            var bytes = value as BinaryByteArrayValue;
            // Both forms pass through Single before widening to double, so a stored 1.1 comes back
            // as about 1.10000002384.
            return bytes != null ? BitConverter.ToSingle(bytes.Value, 0) : Convert.ToSingle(value.Value);
        }

        #endregion Protected Method
        #endregion Method
    }
}
