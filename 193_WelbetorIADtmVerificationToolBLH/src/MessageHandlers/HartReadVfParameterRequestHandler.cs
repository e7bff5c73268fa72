/*
 * Reads HART parameters through the accessor and turns each returned raw value into a typed value.
 * The provider's definition for each id supplies the type, size and packed-ASCII flag used for
 * that conversion. Enum-set results are also passed to EnmuConvert along with the response. Any
 * exception during conversion flags the whole response as a device error.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.VerificationTool.BL.HART.MessageHandlers
{
    public partial class HartReadVFParameterRequestHandler : ReadVFParameterRequestHandler
    {
        /// <summary>
        /// Supplies the type, size and packing definition for each id, and is set only by the
        /// constructor.
        /// </summary>
        public IHartParameterProvider ParameterProvider { get; private set; }
        public IEnmuParameterConvertor EnmuParameterConvertor { get; set; }
        public HartReadVFParameterRequestHandler(IFunctionComponentAdaptor parameterAccessor,IHartParameterProvider provider,IEnmuParameterConvertor enmuConvertor)
            : base(parameterAccessor)
        {
            ParameterProvider = provider;
            EnmuParameterConvertor = enmuConvertor;
        }
        public override ReadVFParameterResponseMessage ReadParameters(List<string> ids)
        {
            ReadVFParameterResponseMessage response = new ReadVFParameterResponseMessage();
            List<ReadParameterResponseInfo> responses = null;
            // Success here reflects only the raw read; the conversion step below can still set it
            // to false.
            response.IsSucceed = ParameterAccessor.ReadParameter(ids, out responses);
            response.Responses = responses;
            // Replaces each entry's Value in place, so callers receive typed values rather than
            // the raw ones.
            ConvertorByteArrayToParameterDataType(response);
            return response;
        }

        private void ConvertorByteArrayToParameterDataType(ReadVFParameterResponseMessage response)
        {
            try
            {
                DataValue resultvalue;
                // If the read left Responses null, this loop throws, and the catch turns that into
                // a DeviceError.
                foreach (ReadParameterResponseInfo responseinfo in response.Responses)
                {
                    HartDeviceParameter parameterinfo = ParameterProvider.GetParameter(responseinfo.Id);
                    // Ids with no definition keep their raw value unchanged.
                    if (parameterinfo != null)
                    {
                        Datatype datatype = parameterinfo.ValueType;
                        resultvalue = DataValueConverter.ConvertToDataValue(responseinfo.Value, parameterinfo.ValueType, parameterinfo.DataSize, parameterinfo.IsPacedASCIIString);
                        responseinfo.Value = resultvalue;

                        //Convert EnumValue
                        if (datatype == Datatype.ENUMSET)
                        {
                            // Receives the already converted value, not the raw one.
                            EnmuConvert(responseinfo.Id, resultvalue, response);
                        }
                    }
                }                
            }
            catch (Exception)
            {
                // Entries converted before the failure keep their new values, but the response as
                // a whole is marked failed.
                response.IsSucceed = false;
                response.ErrorInfo = new ParameterAccessError() { Error = DataAccessError.DeviceError };
                return;
            }
        }
    }
}
