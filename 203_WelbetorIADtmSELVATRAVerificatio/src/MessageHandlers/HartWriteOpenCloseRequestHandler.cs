/*
 * Writes an open or close command as a one-byte code to a named device parameter, through the base
 * class's ParameterAccessor. The returned message begins as failed with no response. It takes both
 * the success flag and the out response from WriteParameter only when name is non-null.
 */
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    public class HartWriteOpenCloseRequestHandler : WriteOpenCloseRequestHandler
    {
        public HartWriteOpenCloseRequestHandler(IFunctionComponentAdaptor parameterAccessor) : base(parameterAccessor)
        {
        }

        public override WriteOpenCloseResponseMessage WriteOpenCloseType(string name,
            EnumOpenCloseType openCloseType)
        {
            var resMessage = new WriteOpenCloseResponseMessage { IsSucceed = false,Reponse=null};

            if (name != null)
            {
                WriteParameterResponseInfo response = null;
                var dataValue = ConverterSendataEnmuToValue(openCloseType);
                if (dataValue != null)
                {
                    resMessage.IsSucceed = ParameterAccessor.WriteParameter(name, dataValue, out response);
                    resMessage.Reponse = response;
                }
            }
            return resMessage;
        }

        /// <summary>
        /// Wraps the single code byte, so Close becomes the payload {1}. An exception during
        /// conversion leaves an empty array, which is still returned and written.
        /// </summary>
        private BinaryByteArrayValue ConverterSendataEnmuToValue(EnumOpenCloseType openCloseType)
        {
            var output = new List<byte>();
            try
            {
                output.Add(ConverterOpenCloseType(openCloseType));
            }
            catch
            {
            }


            return new BinaryByteArrayValue(output.ToArray());
        }

        /// <summary>
        /// Open maps to 0 and Close to 1. Any other value keeps the initial 0, the same code as
        /// Open, so it cannot be told apart from Open on the device side.
        /// </summary>
        private byte ConverterOpenCloseType(EnumOpenCloseType displayTestType)
        {
            byte enmu = 0;
            switch (displayTestType)
            {
                case EnumOpenCloseType.Open:
                    enmu = 0;
                    break;
                case EnumOpenCloseType.Close:
                    enmu = 1;
                    break;
            }
            return enmu;
        }
    }
}
