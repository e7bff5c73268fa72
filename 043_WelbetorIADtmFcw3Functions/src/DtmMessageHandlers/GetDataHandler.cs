/*
 * Answers dataset read requests by reading each named parameter's value from the instance data and
 * returning them in an FCW get-data response; any other message goes to the successor. The read is
 * started and ended within one call, and any failure inside it is rethrown as an
 * FdtOperationFailedException.
 */
namespace Welbetor.IA.Dtm.Fcw3.Functions.DtmMessageHandlers
{
    using Fdt;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
    using Welbetor.IA.Dtm.Fcw3.Functions.Datatypes;
    using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Parameter = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter;

    /// <summary>
    /// GetDataHandler.
    /// </summary>
    public class GetDataHandler : DtmRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDataHandler" /> class.
        /// </summary>
        /// <param name="iFunctionAdaptor">IFunctionAdaptor.</param>
        public GetDataHandler(IFunctionAdaptor iFunctionAdaptor) : base(iFunctionAdaptor)
        {
        }

        /// <summary>
        /// ProcessDtmMessage.
        /// </summary>
        /// <param name="requestMessage">requestMessage.</param>
        /// <returns>Returns DtmResponseMessage.</returns>
        public override Fcw3DtmResponseMessage ProcessDtmMessage(Fcw3DtmRequestMessage requestMessage)
        {
            if (requestMessage == null)
            {
                throw new ArgumentNullException("requestMessage");
            }

            // The as cast yields null for any other message type, including a null
            // FcwRequestMessage, which routes the message on down the chain.
            GetDataFromDatasetRequestMessage getDataFromDatasetRequest = requestMessage.FcwRequestMessage as GetDataFromDatasetRequestMessage;
            Fcw3DtmResponseMessage dtmResponse = null;
            // With no successor, an unmatched message falls through to the final return of null.
            if (getDataFromDatasetRequest == null)
            {
                // Proceed to the next handler in the chain
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                // A missing parameter list answers null, not an empty response.
                if (getDataFromDatasetRequest.Parameters == null)
                {
                    return null;
                }

                var readRequestInfoList = new List<ReadRequestInfo>();

                foreach (var fcwParameter in getDataFromDatasetRequest.Parameters)
                {
                    // Null entries are skipped, so the request list can be shorter than the input;
                    // an empty input still issues a read with an empty list.
                    if (fcwParameter != null)
                    {
                        // Each read uses a fresh Guid, the variable name with an empty second
                        // field, 0, and the Value attribute.
                        readRequestInfoList.Add(new ReadRequestInfo(
                            Guid.NewGuid(),
                            new AdvanceFunction.DataTypes.Parameter(fcwParameter.VarName,string.Empty),
                            0,
                            AdvanceFunction.DataTypes.DataAttributeType.Value));
                    }
                }

                try
                {
                    // Read from instance data.
                    IAsyncResult readResult = this.FunctionAdaptor.InstanceDataAccess.BeginRead(
                        readRequestInfoList,
                        null,
                        null,
                        null);
                    // EndRead is called right after BeginRead, so the handler waits for the read
                    // here; a result that is not a List of TransactionResponseInfo leaves the
                    // response null.
                    var readReponseInfoList = this.FunctionAdaptor.InstanceDataAccess.EndRead(readResult) as List<TransactionResponseInfo>;

                    if (readReponseInfoList != null)
                    {
                        List<Parameter> fcwParameterList = new List<Parameter>();

                        foreach (var param in readReponseInfoList)
                        {
                            ReadResponseInfo readResponseInfo = param as ReadResponseInfo;
                            // Entries that are not ReadResponseInfo or lack a Parameter become
                            // null but are still added, keeping positions in step with the read
                            // results; for example, results [read, other, read] give [p1, null,
                            // p3].
                            Parameter ddcParam = null;

                            if (readResponseInfo != null && readResponseInfo.Parameter != null)
                            {
                                ParameterDataValue data = DataConverter.ConvertToFcwData(readResponseInfo.DataValue);

                                ddcParam = new Parameter(
                                    readResponseInfo.Parameter.ID,
                                    data);
                            }

                            fcwParameterList.Add(ddcParam);
                        }

                        dtmResponse = new Fcw3DtmResponseMessage(new GetDataFromDatasetResponseMessage(fcwParameterList));
                    }
                }
                catch (Exception ex)
                {
                    // Conversion errors are wrapped too, because DataConverter runs inside the
                    // same try block.
                    throw new FdtOperationFailedException("Reading from instance data failed.", ex);
                }
            }

            return dtmResponse;
        }
    }
}
