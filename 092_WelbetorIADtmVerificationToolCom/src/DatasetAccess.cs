/*
 * Reads and writes device parameters by ID through the data-access object of the supplied function
 * adaptor, and reduces each batch outcome to one boolean. Each public Read or Write turns its IDs
 * or ParameterData into request objects, each with a new Guid, and sends them as one batch. It
 * then waits for the batch to finish and walks the responses. A batch fails as soon as one
 * response is null, carries ErrorInfo, or (for reads) is not a ReadResponseInfo. A null or empty
 * response set counts as success. The single-item overloads wrap the list overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.Common
{
    public class DatasetAccess
    {
        /// <summary>
        /// Must be set before any Read or Write, because its InstanceDataAccess carries out every
        /// request.
        /// </summary>
        public IFunctionAdaptor FunctionAdaptor { get; set; }

        public DatasetAccess(IFunctionAdaptor functionAdaptor)
        {
            this.FunctionAdaptor = functionAdaptor;
        }

        public bool Write(ParameterData data)
        {
            List<WriteRequestInfo> writeRequests = new List<WriteRequestInfo>();
            writeRequests.Add( CreateWriteRequest(data));
            var responseInfos = this.WriteParameter(writeRequests);
            return this.ParseWriteResponseInfos(responseInfos);

        }

        public bool Write(List<ParameterData> values)
        {
            List<WriteRequestInfo> writeRequests = this.CreateWriteRequests(values);
            var responseInfos = this.WriteParameter(writeRequests);
            return this.ParseWriteResponseInfos(responseInfos);
        }

        public bool Read(string id, out ParameterData readedData)
        {
            readedData = null;
            List<string> ids = new List<string>();
            ids.Add(id);

            List<ParameterData> datas = new List<ParameterData>();
            
            var result = Read(ids, out datas);

            if (result)
            {
                // If the response set was empty, the list is empty and readedData stays null even
                // though result is true, so callers should check both.
                readedData = datas.FirstOrDefault();
            }

            return result;
        }

        /// <summary>
        /// On success readedDatas holds one entry per response, in the order the responses are
        /// enumerated. If any response fails, it is null.
        /// </summary>
        public bool Read(List<string> ids, out List<ParameterData> readedDatas)
        {
            List<ReadRequestInfo> readRequestInfos = this.CreateReadRequests(ids);
            var responseInfos = this.ReadParameter(readRequestInfos);
            return this.ParseReadResponseInfos(responseInfos, out readedDatas);
        }

        private bool ParseReadResponseInfos(IEnumerable<TransactionResponseInfo> responseInfos, out List<ParameterData> readedDatas)
        {
            readedDatas = new List<ParameterData>();

            bool isSucceed = true;

            // A null or empty response set leaves isSucceed true and the list empty.
            if (responseInfos != null && responseInfos.Count() > 0)
            {
                foreach (var responseInfo in responseInfos)
                {
                    ParameterData pValue = null;

                    if (!this.ParseReadResponseInfo(responseInfo, out pValue))
                    {
                        // Partial results are dropped. For IDs A, B and C with B failing, the
                        // caller gets null rather than A alone.
                        readedDatas = null;
                        isSucceed = false;
                        break;
                    }

                    readedDatas.Add(pValue);
                }
            }

            return isSucceed;
        }

        private List<ReadRequestInfo> CreateReadRequests(List<string> ids)
        {
            List<ReadRequestInfo> result = new List<ReadRequestInfo>();

            foreach (var id in ids)
            {
               
                result.Add(this.CreatReadRequest(id));
            }

            return result;
        }

        private ReadRequestInfo CreatReadRequest(string id)
        {
            // Each request gets its own Guid. The parameter carries only the ID, with an empty
            // second argument, and the attribute asks for the value.
            ReadRequestInfo result = new ReadRequestInfo(Guid.NewGuid(), new Parameter(id, ""), 0, DataAttributeType.Value);
            result.DataAttributeType = DataAttributeType.Value;
            return result;
        }

        private bool ParseWriteResponseInfos(IEnumerable<TransactionResponseInfo> responseInfos)
        {
            bool isSucceed = true;
            //解析结果
            if (responseInfos != null && responseInfos.Count() > 0)
            {
                // Stops at the first failing response, so later responses are not examined.
                foreach (var responseInfo in responseInfos)
                {
                    if (!ParseWriteResponseInfo(responseInfo))
                    {
                        isSucceed = false;
                        break;
                    }
                }
            }

            return isSucceed;
        }

        private List<WriteRequestInfo> CreateWriteRequests(List<ParameterData> datas)
        {
            List<WriteRequestInfo> result = new List<WriteRequestInfo>();

            foreach (var data in datas)
            {
                result.Add(this.CreateWriteRequest(data));
            }

            return result;
        }

        private bool ParseWriteResponseInfo(TransactionResponseInfo responseInfo)
        {
            bool isSucceed = true;
            // A null response counts as a failed write, as does any ErrorInfo.
            if (responseInfo == null || responseInfo.ErrorInfo != null)
            {
                isSucceed = false;
            }

            return isSucceed;
        }

        private bool ParseReadResponseInfo(TransactionResponseInfo responseInfo, out ParameterData pData)
        {
            pData = null;
            bool isSucceed = false;
            // A response of any other TransactionResponseInfo type fails the read, just as
            // ErrorInfo does.
            var readResponseInfo = responseInfo as ReadResponseInfo;
            if (readResponseInfo != null
                && readResponseInfo.ErrorInfo == null)
            {
                ParameterData pValue = new ParameterData();
                // Only the ID is copied from the response parameter, and the Parameter is rebuilt
                // with an empty second argument.
                pValue.Parameter = new Parameter(readResponseInfo.Parameter.ID, "");
                pValue.Value = readResponseInfo.DataValue;
                pData = pValue;
                isSucceed = true;
            }

            return isSucceed;
        }

        private IEnumerable<TransactionResponseInfo> WriteParameter(List<WriteRequestInfo> writeRequests)
        {
            // EndWrite is called straight after BeginWrite, so the caller blocks until the whole
            // batch completes.
            var asyncResult = this.FunctionAdaptor.InstanceDataAccess.BeginWrite(writeRequests, null, null, null);
            return this.FunctionAdaptor.InstanceDataAccess.EndWrite(asyncResult);
        }

        private IEnumerable<TransactionResponseInfo> ReadParameter(List<ReadRequestInfo> readRequests)
        {
            // Same blocking Begin/End pairing as the write path, applied to reads.
            var asyncResult = this.FunctionAdaptor.InstanceDataAccess.BeginRead(readRequests, null, null, null);
            return this.FunctionAdaptor.InstanceDataAccess.EndRead(asyncResult);
        }


        private WriteRequestInfo CreateWriteRequest(ParameterData data)
        {
            // data and data.Parameter must not be null. Only the ID and Value are carried into the
            // request.
            WriteRequestInfo result = new WriteRequestInfo(Guid.NewGuid(), new Parameter(data.Parameter.ID, ""));
            result.Value = data.Value;
            return result;
        }
    }


}
