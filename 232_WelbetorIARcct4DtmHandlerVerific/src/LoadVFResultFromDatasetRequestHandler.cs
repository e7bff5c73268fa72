/*
 * Serves a request to load stored verification result data. Requests of other types go to the
 * successor, while a matching one reads the raw bytes through VFResultDatasetAccess over the
 * adaptor's instance data access. The bytes and a success flag are returned together in one
 * response message.
 */
using System;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    public class LoadVFResultFromDatasetRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Returns null when the request type does not match and there is no successor.
        /// </summary>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            LoadVFResultFromDatasetResponseMessage responseMessage = null;
            var request = requestMessage as LoadVFResultFromDatasetRequestMessage;
            if (request == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                responseMessage = LoadFromDataset();
            }
            return responseMessage;
        }

        /// <summary>
        /// Success means only that the read returned a non-null array, even an empty one. A null
        /// result or an exception gives IsSuccessed false with null data, and exceptions are logged
        /// rather than passed on.
        /// </summary>
        private LoadVFResultFromDatasetResponseMessage LoadFromDataset()
        {
            bool isOK = false;
            byte[] result;
            try
            {
                VFResultDatasetAccess vfDs = new VFResultDatasetAccess(Adaptor.InstanceDataAccess);
                result = vfDs.Read();
                if (result != null)
                {
                    isOK = true;
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                result = null;
            }

            return new LoadVFResultFromDatasetResponseMessage() { IsSuccessed = isOK, VFResultData = result };
        }
    }
}
