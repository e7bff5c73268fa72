/*
 * Takes a trend-data request off the handler chain, reads the stored trend data from the instance
 * dataset with TrendDataDatasetAccess, and returns it with a success flag; other messages go to
 * the successor, or yield null when there is none.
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
    /// TrendDataFromDataset Request Handler
    /// </summary>
    public sealed class TrendDataFromDatasetReuqestHandler : DtmRequestHandler
    {
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            TrendDataFromDatasetReuqestMessage message = requestMessage as TrendDataFromDatasetReuqestMessage;
            if (null == message)
            {
                return null == Successor ? null : Successor.ProcessDtmMessage(requestMessage);
            }

            // No field of the request is read; each call reads the dataset afresh.
            return LoadFromDataset();
        }

        private TrendDataFromDatasetResponseMessage LoadFromDataset()
        {
            bool responseSuccess = false;
            TrendData data = null;

            try
            {
                TrendDataDatasetAccess datasetAccess =
                            new TrendDataDatasetAccess(this.Adaptor.InstanceDataAccess);
                data = datasetAccess.Read();

                // Success means a non-null result came back; a thrown exception leaves the flag
                // false and Data null.
                responseSuccess = null != data;
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
            }

            return new TrendDataFromDatasetResponseMessage { IsSuccessed = responseSuccess, Data = data };
        }
    }
}
