/*
 * Serves get-data-from-dataset requests in the DTM handler chain. A request whose inner FCW
 * message is of that type becomes one read of the function adaptor's instance data, and any other
 * request goes to the successor handler, or gets null when there is none. Each named variable is
 * read for its Value attribute, each read result is converted to an FCW parameter, and the list is
 * wrapped in a response message. Failures during the read or the conversion come out as
 * FdtOperationFailedException, which DtmExternalMessageHandler turns into a null result.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Calculations = Welbetor.IA.Fcw.Calculations;

namespace Welbetor.IA.Dtm.Fcw.Functions.DtmMessageHandlers
{
    /// <summary>
    /// Handles 'Get Data' request message
    /// </summary>
    public class GetDataHandler : DtmRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDataHandler"/> class.
        /// </summary>
        /// <param name="iFunctionAdaptor">Instance of function adaptor [IN].</param>
        public GetDataHandler(IFunctionAdaptor iFunctionAdaptor)
            : base(iFunctionAdaptor)
        {

        }

        /// <summary>
        /// Process the request message and returns the corresponding data.
        /// </summary>
        /// <param name="requestMessage">Request message [IN]</param>
        /// <returns>Response message</returns>
        public override FcwDtmResponseMessage ProcessDtmMessage(FcwDtmRequestMessage requestMessage)
        {
            // A null message is rejected before the type test, so it never reaches a successor.
            if (requestMessage == null)
            {
                throw new ArgumentNullException("requestMessage");
            }

            var getDataFromDatasetRequestMessage = requestMessage.FcwRequestMessage as GetDataFromDatasetRequestMessage;

            FcwDtmResponseMessage getDataFromDatasetResponseMessage = null;

            // Only this handler's message type is processed here; everything else goes down the
            // chain unchanged.
            if (getDataFromDatasetRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                else
                {
                    return null;
                }
            }

            // A matching request without a parameter list ends the chain with null rather than an
            // empty response.
            if (getDataFromDatasetRequestMessage.Parameters == null)
            {
                return null;
            }

            var readRequestInfos = new List<ReadRequestInfo>();
            foreach (var param in getDataFromDatasetRequestMessage.Parameters)
            {
                // Null entries are dropped, so three parameters with one null produce two read
                // requests.
                if (param != null)
                {
                    readRequestInfos.Add(new ReadRequestInfo(Guid.NewGuid(),
                                                             new Parameter(param.VarName, string.Empty), 0,DataAttributeType.Value));
                }

            }

            try
            {
                // The read is started and awaited at once, so this method blocks until the
                // instance data answers.
                var asyncReadResult = FunctionAdaptor.InstanceDataAccess.BeginRead(readRequestInfos, null, null, null);
                var transactionResponseInfos = FunctionAdaptor.InstanceDataAccess.EndRead(asyncReadResult) as List<TransactionResponseInfo>;

                // If the read result is not a List of TransactionResponseInfo, the cast yields
                // null and the method returns null.
                if (transactionResponseInfos != null)
                {
                    var parameters = new List<Calculations.Datatypes.Parameter.Parameter>();
                    foreach (var transactionResponseInfo in transactionResponseInfos)
                    {
                        var info = transactionResponseInfo as ReadResponseInfo;
                        // A response that is not a ReadResponseInfo, or has no Parameter, still
                        // adds a null entry, so the output list stays one-to-one with the read
                        // responses.
                        Calculations.Datatypes.Parameter.Parameter parameter = null;
                        if (info != null && info.Parameter != null)
                        {
                            Calculations.Datatypes.Parameter.ParameterDataValue parameterDataValue = DataConverter.ConvertToFcwData(info.DataValue);
                            parameter = new Calculations.Datatypes.Parameter.Parameter(info.Parameter.ID, parameterDataValue);
                        }

                        parameters.Add(parameter);
                    }

                    getDataFromDatasetResponseMessage =  new FcwDtmResponseMessage(
                                                         new GetDataFromDatasetResponseMessage(parameters));
                }
            }
            catch (Exception exception)
            {
                // Any failure, including one from DataConverter, is rethrown as this one type,
                // with the cause kept as the inner exception.
                throw new FdtOperationFailedException("Reading from instance data failed.",
                                                      exception);
            }

            return getDataFromDatasetResponseMessage;
        }
    }
}
