/*
 * Serves save-data-to-dataset requests in the DTM chain. Other request types are forwarded to a
 * successor if one is set, and otherwise answered with null. Each non-null parameter becomes a
 * write request: double values are narrowed to float, and other values are converted by
 * DataConverter. All requests go to the instance data in one blocking write. The response carries
 * no data; it only signals that the write returned at least one transaction response.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Messages;
using DataTypeParameter = Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Param = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Dtm.Fcw.Functions.DtmMessageHandlers
{
    /// <summary>
    /// Handles 'Save Data' request message.
    /// </summary>
    public class SaveDataHandler : DtmRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SaveDataHandler"/> class.
        /// </summary>
        /// <param name="iFunctionAdaptor">Instance of function adaptor [IN].</param>
        public SaveDataHandler(IFunctionAdaptor iFunctionAdaptor)
            : base(iFunctionAdaptor)
        {
        }

        /// <summary>
        /// Process the request message and saves the corresponding data.
        /// </summary>
        /// <param name="requestMessage">Request message [IN]</param>
        /// <returns>FDT DTM Response message</returns>
        public override FcwDtmResponseMessage ProcessDtmMessage(FcwDtmRequestMessage requestMessage)
        {
            if (requestMessage == null)
            {
                throw new ArgumentNullException("requestMessage");
            }

            var saveDataToDatasetRequestMessage = requestMessage.FcwRequestMessage as SaveDataToDatasetRequestMessage;

            FcwDtmResponseMessage saveDataToDatasetResponseMessage = null;

            // DtmHandlerCreator sets no successor for this handler, so a request that is not a
            // save request normally ends here with null.
            if (saveDataToDatasetRequestMessage == null)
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

            // A save request without a parameter list returns null and writes nothing.
            if (saveDataToDatasetRequestMessage.Parameters == null)
            {
                return null;
            }

            var writeRequestInfos = new List<WriteRequestInfo>();
            foreach (var param in saveDataToDatasetRequestMessage.Parameters)
            {
                if (param != null)
                {
                    // Only the parameter itself is null-checked here; its value is examined inside
                    // GetWriteRequestInfo.
                    writeRequestInfos.Add(GetWriteRequestInfo(param));
                }
            }
            try
            {
                var asyncWriteResult = FunctionAdaptor.InstanceDataAccess.BeginWrite(writeRequestInfos, null, null, null);
                var transactionResponseInfos = FunctionAdaptor.InstanceDataAccess.EndWrite(asyncWriteResult) as List<TransactionResponseInfo>;

                // An empty write result, or one of another collection type, leaves the response
                // null.
                if (transactionResponseInfos != null && transactionResponseInfos.Count > 0)
                {
                    saveDataToDatasetResponseMessage =
                        new FcwDtmResponseMessage(new SaveDataToDatasetResponseMessage());
                }
            }
            catch (Exception exception)
            {
                throw new FdtOperationFailedException("Writing to instance data failed.",
                                                      exception);
            }

            return saveDataToDatasetResponseMessage;
        }

        /// <summary>
        /// Builds one write request keyed by the parameter's VarName with a new Guid, and returns
        /// null when the parameter has no value.
        /// </summary>
        private WriteRequestInfo GetWriteRequestInfo(Param.Parameter param)
        {

           Type type = typeof(Param.DoubleValue);
           WriteRequestInfo writeRequestInfo = new WriteRequestInfo(Guid.NewGuid(),
                   new DataTypeParameter.Parameter(param.VarName, string.Empty));
           
            if(param.Value == null)
            {
                return null;
            }

            // This is an exact type match, so only DoubleValue itself is narrowed to a FloatValue.
            // For example, 2.5 becomes 2.5f, while values needing more precision are rounded to
            // the nearest float.
            if (param.Value.GetType() == type)
            {
                float floatValue = Convert.ToSingle(param.Value.Value);
                writeRequestInfo.Value =
                           new DataTypeParameter.FloatValue(floatValue);
            }
            else

            {
                writeRequestInfo.Value = DataConverter.ConvertToFdtData(param.Value);
            }
            return writeRequestInfo;
        }
    }
}
