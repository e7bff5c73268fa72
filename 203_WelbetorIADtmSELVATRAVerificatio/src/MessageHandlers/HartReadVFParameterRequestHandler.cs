/*
 * Reads a list of parameters through the accessor and then turns each raw value into a typed
 * DataValue using metadata from the parameter provider. ReadParameters stores the accessor's
 * success flag and response list in the message. ConvertorByteArrayToParameterDataType then
 * rewrites each item.Value in place and passes enumerated values on to EnmuConvert. Ids the
 * provider does not know keep their raw value. Any exception during conversion marks the whole
 * response as failed with CONFIGURATION_ERROR, even when the read itself succeeded.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    #region Namespace Referances
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
    using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
    using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
    using Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Parameters;
    using Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers;
    #endregion
    
    /// <summary>
    /// Read VF parameter message handler for messageManager class.
    /// </summary>
    public partial class HartReadVFParameterRequestHandler : ReadVFParameterRequestHandler 
    {
        /// <summary>
        /// Gets or sets the Parameter provider
        /// </summary>
        public IHartParameterProvider ParameterProvider { get; private set; }

        /// <summary>
        /// Gets or sets the enum parameter convertor
        /// </summary>
        public IEnmuParameterConvertor EnmuConvertor{ get; set; }

        private HartParameters hartDeviceParameters = new HartParameters();
        /// <summary>
        /// Initializes a new instance of the HartReadVFParameterRequestHandler class
        /// </summary>
        public HartReadVFParameterRequestHandler(IFunctionComponentAdaptor parameterAccessor,IHartParameterProvider provider,IEnmuParameterConvertor enmuConvertor)
            : base(parameterAccessor)
        {
            this.ParameterProvider = provider;
            // This may be null; the manager constructs this handler with null here.
            EnmuConvertor = enmuConvertor;
        }

        /// <summary>
        /// Reads the requested parameters of hart device.
        /// </summary>
        /// <returns>Encapsulated message containing the parameter values.</returns>
        public override ReadVFParameterResponseMessage ReadParameters(List<string> ids)
        {
            ReadVFParameterResponseMessage responseMessage = new ReadVFParameterResponseMessage();
            
            List<ReadParameterResponseInfo> responses = null;
           
            // Conversion below runs whatever this flag is, so a failed read still goes through the
            // conversion step.
            responseMessage.IsSucceed = this.ParameterAccessor.ReadParameter(ids, out responses);
            responseMessage.Responses = responses;

             //Convertor ByteArray ToParameterDataType
             ConvertorByteArrayToParameterDataType(responseMessage);
            return responseMessage;
        }

        /// <summary>
        /// Convertor ByteArray ToParameterDataType
        /// </summary>
        private void ConvertorByteArrayToParameterDataType(ReadVFParameterResponseMessage response)
        {
            DataValue dataValue;

            bool isHasEnmuType = false;
            try
            {
                // If the accessor left Responses null, the foreach throws and the catch reports
                // CONFIGURATION_ERROR.
                foreach (var item in response.Responses)
                {

                    var parameterEntry = ParameterProvider.GetParameter(item.Id);
                
                    if (parameterEntry != null)
                    {
                        Datatype dataType = parameterEntry.ValueType;

                        // The entry's value type, data size and packed-ASCII flag decide how the
                        // raw value is decoded.
                        dataValue = DataValueConverter.ConvertToDataValue(item.Value, parameterEntry.ValueType, parameterEntry.DataSize, parameterEntry.IsPacedASCIIString);
                        item.Value = dataValue;
                       
                        if (dataType == Datatype.ENUMERATE)
                        {
                            isHasEnmuType = true;
                            // EnmuConvert receives the already converted value, not the raw one.
                            EnmuConvert(item.Id, dataValue, response);
                        }

                    }
                }
                // Set only when every item converts; if an exception occurs, this flag keeps its
                // earlier value.
                response.IsHasEnmuType = isHasEnmuType;
            }
            catch (Exception)
            {
                // A single failing item fails the whole response, and items converted before it
                // keep their new values.
                response.IsSucceed = false;
                response.ErrorInfo = new ParameterAccessError() { Error = DataAccessError.CONFIGURATION_ERROR, };
            }
        }
    }
}
