/*
 * Takes a save-verification-result request off the handler chain and writes its byte payload to
 * the instance dataset through VFResultDatasetAccess; other messages go to the successor, or yield
 * null when there is none.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.Common;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// SaveVFResultToDataset Response Handler
    /// </summary>
    public class SaveVFResultToDatasetResponseHandler : DtmRequestHandler
    {
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            SaveVFResultToDatasetRequestMessage message = requestMessage as SaveVFResultToDatasetRequestMessage;
            if (null == message)
            {
                return null == Successor ? null : Successor.ProcessDtmMessage(requestMessage);
            }

            // Write to Dataset
            return SaveToDataset(message.VFResultData);
        }

        private SaveVFResultToDatasetResponseMessage SaveToDataset(byte[] vfResultData)
        {
            bool responseSuccess = false;

            try
            {
                VFResultDatasetAccess datasetAccess =
                    new VFResultDatasetAccess(this.Adaptor.InstanceDataAccess);
                // The response reports whatever Write returns. Any exception is logged and
                // reported as failure, including the one the access class's constructor throws for
                // a null InstanceDataAccess.
                responseSuccess = datasetAccess.Write(vfResultData);
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
            }

            return new SaveVFResultToDatasetResponseMessage { IsSuccessed = responseSuccess };
        }
    }
}
