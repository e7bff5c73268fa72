/*
 * Wraps the data access of an IFunctionAdaptor so callers can write and read parameter values by
 * symbol ID, one at a time or in batches. Each public method builds one request per input and
 * sends them as one batch through InstanceDataAccess, calling Begin and then the matching End
 * straight away. It then turns each transaction response into a SaveDatasetResponseInfo or a
 * LoadDatasetResponseInfo. The single-item overloads wrap their argument in a one-element list,
 * take the batch path and pick the first result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm
{
    #region Response Info
    /// <summary>
    /// Shared part of a per-symbol result: the symbol ID the response refers to and its data access
    /// error, which stays null when the response carried none.
    /// </summary>
    public class DatasetResponseInfo
    {
        public string SymbolId { get; set; }
        public Fdt.Dtm.DataAccess.DataAccessErrorInfo ErrorInfo { get; set; }
    }

    public class SaveDatasetResponseInfo : DatasetResponseInfo
    {
        public bool IsSucceed { get; set; }
    }

    /// <summary>
    /// On success Value holds the read value wrapped as ParameterData under the same ID; on failure
    /// Value stays null and ErrorInfo is set.
    /// </summary>
    public class LoadDatasetResponseInfo : DatasetResponseInfo
    {
        public bool IsSucceed { get; set; }
        public ParameterData Value { get; set; }
    }
    #endregion Response Info

    public class DatasetAccess
    {
        public IFunctionAdaptor FunctionAdaptor { get; set; }

        public DatasetAccess(IFunctionAdaptor functionAdaptor)
        {
            FunctionAdaptor = functionAdaptor;
        }

        /// <summary>
        /// errorInfo gets the first response, or null when the data access returned none; the
        /// result is false only if that response carries an error.
        /// </summary>
        public bool Write(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterData data, out SaveDatasetResponseInfo errorInfo)
        {
            List<WriteRequestInfo> writeRequests = new List<WriteRequestInfo>()
            { CreateWriteRequest(data) };

            IEnumerable<TransactionResponseInfo> responseInfos = WriteParameter(writeRequests);

            List<SaveDatasetResponseInfo> responses = null;

            bool ret = ParseWriteResponseInfos(responseInfos, out responses);

            errorInfo = (responses != null && responses.Count > 0) ? responses.FirstOrDefault() : null;

            return ret;
        }

        /// <summary>
        /// errorInfos gets one entry per response, in response order. Example: three values whose
        /// second response has ErrorInfo set give three entries, the second with IsSucceed false,
        /// and a return of false.
        /// </summary>
        public bool Write(List<ParameterData> values, out List<SaveDatasetResponseInfo> errorInfos)
        {
            List<WriteRequestInfo> writeRequests = CreateWriteRequests(values);

            IEnumerable<TransactionResponseInfo> responseInfos = WriteParameter(writeRequests);

            return ParseWriteResponseInfos(responseInfos, out errorInfos);
        }

        /// <summary>
        /// readedData stays null when the batch read returns false, and also when it yields no
        /// responses, since FirstOrDefault then gives null.
        /// </summary>
        public bool Read(string id, out LoadDatasetResponseInfo readedData)
        {
            readedData = null;

            List<string> ids = new List<string>() { id };

            List<LoadDatasetResponseInfo> readedDatas = new List<LoadDatasetResponseInfo>();


            bool ret = Read(ids, out readedDatas);
            if (ret)
            {
                readedData = readedDatas.FirstOrDefault();
            }
            return ret;
        }

        public bool Read(List<string> ids, out List<LoadDatasetResponseInfo> readedDatas)
        {
            List<ReadRequestInfo> readRequests = CreateReadRequests(ids);

            IEnumerable<TransactionResponseInfo> responseInfos = ReadParameter(readRequests);

            return ParseReadResponseInfos(responseInfos, out readedDatas);
        }

        private bool ParseReadResponseInfos(IEnumerable<TransactionResponseInfo> responseInfos, out List<LoadDatasetResponseInfo> readedDatas)
        {
            readedDatas = new List<LoadDatasetResponseInfo>();
            // ret starts true and this method never changes it, so per-item failures show only in
            // each entry's IsSucceed.
            bool ret = true;
            if (responseInfos != null && responseInfos.Count() > 0)
            {
                foreach (TransactionResponseInfo responseInfo in responseInfos)
                {
                    LoadDatasetResponseInfo loadResp = null;
                    // Both outcomes add the entry, so readedDatas holds one item per response,
                    // failed ones included, in response order.
                    if (!ParseReadResponseInfo(responseInfo, out loadResp))
                    {
                        readedDatas.Add(loadResp);
                    }
                    else
                    {
                        readedDatas.Add(loadResp);
                    }
                }
            }
            return ret;
        }

        private List<ReadRequestInfo> CreateReadRequests(List<string> ids)
        {
            List<ReadRequestInfo> requests = new List<ReadRequestInfo>();

            foreach (string id in ids)
            {
                requests.Add(CreatReadRequest(id));
            }

            return requests;
        }

        private ReadRequestInfo CreatReadRequest(string id)
        {
            // Each request gets its own Guid and asks for the parameter's present value.
            ReadRequestInfo request = new ReadRequestInfo(Guid.NewGuid()
                , new Parameter(id, "")
                , 0
                , DataAttributeType.PresentValue)
            {
                DataAttributeType = DataAttributeType.PresentValue
            };

            return request;
        }

        private bool ParseWriteResponseInfos(IEnumerable<TransactionResponseInfo> responseInfos, out List<SaveDatasetResponseInfo> errorInfos)
        {
            bool ret = true;

            errorInfos = new List<SaveDatasetResponseInfo>();

            if (responseInfos != null && responseInfos.Count() > 0)
            {
                foreach (TransactionResponseInfo responseInfo in responseInfos)
                {
                    SaveDatasetResponseInfo errorInfo = new SaveDatasetResponseInfo();

                    errorInfo.SymbolId = responseInfo.Parameter.ID;
                    errorInfo.ErrorInfo = responseInfo.ErrorInfo;
                    errorInfo.IsSucceed = ParseWriteResponseInfo(responseInfo);

                    // ret only ever moves from true to false, so it ends as the AND of all
                    // IsSucceed flags; a null or empty response sequence leaves it true with an
                    // empty list.
                    ret = errorInfo.IsSucceed ? ret : false;

                    errorInfos.Add(errorInfo);
                }
            }

            return ret;
        }

        private List<WriteRequestInfo> CreateWriteRequests(List<ParameterData> datas)
        {
            List<WriteRequestInfo> requests = new List<WriteRequestInfo>();

            foreach (ParameterData data in datas)
            {
                requests.Add(CreateWriteRequest(data));
            }

            return requests;
        }

        private bool ParseWriteResponseInfo(TransactionResponseInfo responseInfo)
        {
            bool ret = true;
            // A response counts as failed when it is missing or carries any ErrorInfo.
            if (responseInfo == null || responseInfo.ErrorInfo != null)
            {
                ret = false;
            }
            return ret;
        }

        private bool ParseReadResponseInfo(TransactionResponseInfo responseInfo, out LoadDatasetResponseInfo loadResp)
        {
            loadResp = new LoadDatasetResponseInfo();
            bool ret = false;

            var readResponse = responseInfo as ReadResponseInfo;


            // Success depends only on ErrorInfo being null; the ID is copied in both branches so
            // callers can match entries to the IDs they asked for.
            if (readResponse.ErrorInfo == null)
            {
                loadResp.IsSucceed = true;
                loadResp.SymbolId = readResponse.Parameter.ID;
                loadResp.Value = new ParameterData() { Parameter = new Parameter(readResponse.Parameter.ID, ""), Value = readResponse.DataValue };

                ret = true;
            }
            else
            {
                loadResp.IsSucceed = false;
                loadResp.SymbolId = readResponse.Parameter.ID;
                loadResp.ErrorInfo = readResponse.ErrorInfo;
                ret = false;
            }

            return ret;
        }

        private IEnumerable<TransactionResponseInfo> WriteParameter(List<WriteRequestInfo> writeRequests)
        {
            // With no callback or state passed, the method returns only what EndWrite gives back
            // for the whole batch.
            IAsyncResult result = FunctionAdaptor.InstanceDataAccess.BeginWrite(writeRequests, null, null, null);
            return FunctionAdaptor.InstanceDataAccess.EndWrite(result);
        }

        private IEnumerable<TransactionResponseInfo> ReadParameter(List<ReadRequestInfo> readRequests)
        {
            IAsyncResult result = FunctionAdaptor.InstanceDataAccess.BeginRead(readRequests, null, null, null);
            return FunctionAdaptor.InstanceDataAccess.EndRead(result);
        }

        private WriteRequestInfo CreateWriteRequest(ParameterData data)
        {
            // Any exception while building the trace text is swallowed, so logging alone cannot
            // stop the write.
            try
            {
                System.Diagnostics.Debug.WriteLine(string.Format("Save to dataset: Id={0}, dataType={1}",
                    data.Parameter.ID, data.Value != null ? data.Value.GetType().ToString() : "null"));
            }
            catch { }

            WriteRequestInfo request = new WriteRequestInfo(Guid.NewGuid()
                , new Parameter(data.Parameter.ID, ""))
            {
                Value = data.Value,
            };
            return request;
        }
    }
}
