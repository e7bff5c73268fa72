/*
 * Stores a trend-data object from a TrendDataToDataset request in the instance dataset and reports
 * whether the write succeeded; other request types go to the successor, or raise
 * FdtOperationFailedException when there is none. The handler builds a TrendDataDatasetAccess over
 * the adaptor's instance data access. Its base class BaseDataAccess runs a blocking write: the
 * subclass turns the object into request entries, and the base sends them and judges the responses
 * with ResponseExtentsions. The same base supports reading back, where one binary value under the
 * trend-data symbol is deserialized into TrendData. Error flags live on the access instance and
 * are reset at the start of each Write or Read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// The handler for <see cref="TrendDataToDatasetReuqestMessage"/>.
    /// </summary>
    public sealed class TrendDataToDatasetReuqestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process the request message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>The response message.</returns>
        /// <exception cref="FdtOperationFailedException">Failed to processthe request.</exception>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            TrendDataToDatasetReuqestMessage request = requestMessage as TrendDataToDatasetReuqestMessage;
            TrendDataToDatasetResponseMessage response = null;

            if (request == null)
            {
                if (Successor == null)
                {
                    throw new Fdt.FdtOperationFailedException("Failed to process request");
                }

                return Successor.ProcessDtmMessage(requestMessage);
            }

            response = SaveToDataset(request.Data);

            return response;
        }

        private TrendDataToDatasetResponseMessage SaveToDataset(TrendData trendData)
        {
            bool hasError = false; ;
            try
            {
                // A new access object is created per call, so its error flags never carry over
                // between requests. A null instance data access makes the constructor throw, and
                // the catch below logs that.
                var dataAccess = new TrendDataDatasetAccess(Adaptor.InstanceDataAccess);
                // Write returns true when every response is free of error info, so a true value
                // here means the write succeeded, and that value becomes IsSuccessed.
                hasError = dataAccess.Write(trendData);
                
            }
            catch (Exception ex)
            {
                // After an exception hasError keeps its initial false, so the response reports
                // IsSuccessed false.
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

            return new TrendDataToDatasetResponseMessage() { IsSuccessed = hasError };
        }
    }

    /// <summary>
    /// Subclasses supply the request lists and the parsing. This class performs the blocking
    /// Begin/End call and records the outcome in the two flags.
    /// </summary>
    internal abstract class BaseDataAccess<T>
    {

        protected bool hasCommunicationError = false;
        protected bool hasError = false;

        /// <summary>
        /// Gets data access interface.
        /// </summary>
        /// <value>The data access instance.</value>
        public abstract IDataAccess DataAccess { get; }

        /// <summary>
        /// Gets a value indicating whether has communication error.
        /// </summary>
        /// <value><c>true</c> if has communication error; otherwise, <c>false</c>.</value>
        public bool HasCommunicationError
        {
            get { return this.hasCommunicationError; }
        }

        /// <summary>
        /// Gets a value indicating whether has error.
        /// </summary>
        /// <value><c>true</c> if has error; otherwise, <c>false</c>.</value>
        public bool HasError
        {
            get { return this.hasError; }
        }

        /// <summary>
        /// Write the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>true if write the device succsessfully; otherwise false.</returns>
        public bool Write(T data)
        {
            this.hasError = false;
            this.hasCommunicationError = false;

            var requests = CreateWriteRequests(data);

            var asyncResult = this.DataAccess.BeginWrite(requests, null, null, null);
            var responses = this.DataAccess.EndWrite(asyncResult);

            // CheckResponseErrorInfo returns true when no response carries error info, and
            // negating it gives hasError. The out argument sets hasCommunicationError directly.
            this.hasError = !ResponseExtentsions.CheckResponseErrorInfo(responses.Cast<TransactionResponseInfo>().ToList(), out this.hasCommunicationError);

            return !this.hasError;
        }

        /// <summary>
        /// Read the data from the device.
        /// </summary>
        /// <returns>The data.</returns>
        public T Read()
        {
            this.hasError = false;
            this.hasCommunicationError = false;

            var requests = CreateReadRequests();

            var asyncResult = this.DataAccess.BeginRead(requests, null, null, null);
            var responses = this.DataAccess.EndRead(asyncResult);

            this.hasError = !ResponseExtentsions.CheckResponseErrorInfo(responses.Cast<TransactionResponseInfo>().ToList(), out this.hasCommunicationError);

            if (!this.hasError)
            {
                // Parsing runs only when all responses were error-free. Otherwise default(T), null
                // for a reference type, is returned, and callers must check HasError.
                return ParseReadResponse(responses.Cast<ReadResponseInfo>().ToList());
            }

            return default(T);
        }

        protected abstract List<ReadRequestInfo> CreateReadRequests();

        protected abstract List<WriteRequestInfo> CreateWriteRequests(T data);

        protected abstract T ParseReadResponse(List<ReadResponseInfo> list);
    }

    internal class TrendDataDatasetAccess : BaseDataAccess<TrendData>
    {
        private IInstanceDataAccess instanceDataAccess;

        public override IDataAccess DataAccess
        {
            get { return this.instanceDataAccess;}
        }

        public TrendDataDatasetAccess(IInstanceDataAccess  access)
        {
            if (access == null)
            {
                throw new ArgumentNullException("access");
            }

            this.instanceDataAccess = access;
        }

        protected override List<ReadRequestInfo> CreateReadRequests()
        {
            var readRequestId = Guid.NewGuid();
            // This is the same symbol and empty name that CreateWriteRequests uses, so a later
            // read addresses the item that was written.
            return new List<ReadRequestInfo>() 
            {
                new ReadRequestInfo(readRequestId, new Parameter(Welbetor.IA.Rcct.Common.DataTypes.Verification.VerificationConstants.TrendData_SymbolId,string.Empty), 0, DataAttributeType.Value)
            };
            
        }

        protected override List<WriteRequestInfo> CreateWriteRequests(TrendData data)
        {
            var writeRequestId = Guid.NewGuid();
            // The object is serialized to bytes and sent as a single binary value.
            var inputData = Welbetor.IA.Rcct.Common.Utilities.SerializationHelper.SericalizeObject(data);
            var request = new WriteRequestInfo(writeRequestId, new  Parameter(Welbetor.IA.Rcct.Common.DataTypes.Verification.VerificationConstants.TrendData_SymbolId,string.Empty))
            {
                Value = new BinaryByteArrayValue(inputData)
            };
            return new List<WriteRequestInfo>(){request};
        }

        protected override TrendData ParseReadResponse(List<ReadResponseInfo> list)
        {
            // This expects the first response to hold a BinaryByteArrayValue. An empty list or
            // another value type makes the next lines throw NullReferenceException.
            var value = list.FirstOrDefault().DataValue as BinaryByteArrayValue;
            return Welbetor.IA.Rcct.Common.Utilities.SerializationHelper.DesericalizeObject<TrendData>(value.Value);
        }
    }

    internal static class ResponseExtentsions
    {
        /// <summary>
        /// Walks the responses in order and returns false at the first one with error info; an
        /// empty list returns true. The communication flag reflects only responses up to and
        /// including that first error. Example: [ok, communication error, later entries] returns
        /// false with hasCommunicationError true.
        /// </summary>
        public static bool  CheckResponseErrorInfo(this List<TransactionResponseInfo> responses, out bool hasCommunicationError)
        {
            hasCommunicationError = false;
            bool res = true;
            hasCommunicationError = false;

            foreach (var response in responses)
            {
                if (response.ErrorInfo != null && response.ErrorInfo.ErrorType == DataAccessError.CommunicationError)
                {
                    hasCommunicationError = true;
                }

                res = response.ErrorInfo == null;

                if (!res)
                {
                    break;
                }
            }

            return res;
        }
    }
}
