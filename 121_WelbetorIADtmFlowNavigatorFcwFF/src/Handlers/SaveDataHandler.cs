using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Messages;
using System;
using Parameter = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter;

namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.Handlers
{
    /// <summary>
    /// Save data Handler class
    /// </summary>
    public class SaveDataHandler : RequestHandler
    {         
        /// <summary>
        /// The device is reached only through the shared function adaptor held by the base class.
        /// </summary>
        public SaveDataHandler(Dtm.AdvanceFunction.Interface.IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        {
          
        }

        /// <summary>
        /// Process the message to the device dynamically.
        /// </summary>
        /// <param name="requestMessage">FCW request message</param>
        /// <returns>FCW response message</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SaveDataToDatasetRequestMessage saveDataToDatasetRequestMessage = requestMessage as SaveDataToDatasetRequestMessage;

            // A request of any other type goes to the successor; as the last link of the chain
            // this handler normally has none and answers null.
            if (null == saveDataToDatasetRequestMessage)
            {
                if (null != Successor)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // A save request without a parameter list gets no response and nothing is written.
            if (null == saveDataToDatasetRequestMessage.Parameters)
                return null;

            List<WriteRequestInfo> writeRequests = new List<WriteRequestInfo>();

            // Null entries are skipped, and every other parameter becomes exactly one write
            // request.
            foreach (Parameter parameter in saveDataToDatasetRequestMessage.Parameters)
            {
                if (null != parameter)
                {
                    writeRequests.Add(GetWriteRequestInfo(parameter));
                }
            }

            // The write is awaited at once; any exception from EndWrite is not caught here and
            // reaches the caller.
            IAsyncResult asyncResult = functionAdaptor.InstanceDataAccess.BeginWrite(writeRequests, null, null, null);
            IEnumerable<TransactionResponseInfo> writeResponses = functionAdaptor.InstanceDataAccess.EndWrite(asyncResult);
            
            // The response carries no per-parameter result: a write that failed or got no answer
            // leaves the save without a response, which the caller takes for a failed save.
            if (writeResponses.Any(response => null == response || null != response.ErrorInfo))
                return null;
            return new SaveDataToDatasetResponseMessage();
        }

        #region PrivateMethods
        /// <summary>
        /// Gets WriteRequestInfo for the given parameter
        /// </summary>
        /// <param name="param">Parameter object</param>
        /// <returns>WriteRequestInfo</returns>
        private WriteRequestInfo GetWriteRequestInfo(Parameter param)
        {
            // The write addresses the parameter by its name with an empty second field and
            // converts the value from FCW data to FDT data.
            return new WriteRequestInfo(Guid.NewGuid(), new AdvanceFunction.DataTypes.Parameter(param.VarName, string.Empty)) { Value = DataConverter.ConvertToFdtData(param.Value) };
        }
        #endregion
         
    }
}
