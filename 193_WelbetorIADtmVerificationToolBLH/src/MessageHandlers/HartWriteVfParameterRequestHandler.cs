/*
 * Turns each typed value into raw bytes using the provider's definition for its id, then writes
 * the whole batch through the accessor in a single call. Conversion finishes for every entry
 * before anything is written. As a result, an unknown id or a failed conversion stops the write
 * entirely and reports a FormatError with no per-parameter responses.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.BL.HART.MessageHandlers
{
    
    public class HartWriteVFParameterRequestHandler : WriteVFParameterRequestHandler
    {
        public IHartParameterProvider ParameterProvider { get; private set; }
        public IEnmuParameterConvertor EnmuParameterConvertor { get; set; }
        public HartWriteVFParameterRequestHandler(IFunctionComponentAdaptor parameterAccessor, IHartParameterProvider provider, IEnmuParameterConvertor enmuConvertor)
            : base(parameterAccessor)
        {
            ParameterProvider = provider;
            EnmuParameterConvertor = enmuConvertor;
        }
        public override WriteVFParameterResponseMessage WriteParameters(Dictionary<string, DataValue> parameters)
        {
            WriteVFParameterResponseMessage response = new WriteVFParameterResponseMessage();
            // Starts as true so that the catch block is the only place that clears it before the
            // write.
            response.IsSucceed = true;
            Dictionary<string, DataValue> byteParas = null; ;
            bool isHartOperateSucceed = true;
            try
            {
                byteParas = ConvertorParameterDataTypeToByteArray(parameters);
            }
            catch (Exception)
            {
                response.IsSucceed = false;
                response.ErrorInfo = new ParameterAccessError() { Error = DataAccessError.FormatError };
                // Skips the write, which leaves Responses unset.
                isHartOperateSucceed = false;
            }

            if (isHartOperateSucceed)
            {
                List<WriteParameterResponseInfo> responses = null;
                // byteParas is non-null here because the conversion returned normally.
                response.IsSucceed = ParameterAccessor.WriteParameter(byteParas, out responses);
                response.Responses = responses;
            }
      
            return response;
        }

        private Dictionary<string, DataValue> ConvertorParameterDataTypeToByteArray(Dictionary<string, DataValue> parameters)
        {
            // Builds a new dictionary and leaves the caller's dictionary unchanged. Keys come from
            // a dictionary, so Add never meets a duplicate.
            Dictionary<string, DataValue> byteParams = new Dictionary<string, DataValue>();
            foreach (KeyValuePair<string, DataValue> para in parameters)
            {
                Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters.HartDeviceParameter parameterinfo = ParameterProvider.GetParameter(para.Key);
                if (parameterinfo != null)
                {
                    byteParams.Add(para.Key, DataValueConverter.GetBytes(para.Value, parameterinfo.ValueType, parameterinfo.DataSize, parameterinfo.IsPacedASCIIString));
                }
                else
                {
                    // One undefined id aborts the whole batch, and WriteParameters reports this as
                    // a FormatError.
                    throw new NotSupportedException();
                }
            }
            return byteParams;
        }
    }
}
