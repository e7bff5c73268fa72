/*
 * Writes an execute option for a built-in verification to a named device parameter.
 * WriteExecuteNoExecuteType maps the EnumExecuteNoExecuteType value to a one-byte code and wraps
 * it as a BinaryByteArrayValue. It sends that value through the base class's ParameterAccessor and
 * returns the accessor's success flag and response in a WriteExecuteNoExecuteResponseMessage.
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
    public class
        HartWriteExecuteNoExecuteRequestHandler : WriteExecuteNoExecuteRequestHandler
    {
        public HartWriteExecuteNoExecuteRequestHandler(IFunctionComponentAdaptor parameterAccessor) : base(
            parameterAccessor)
        {
        }

        public override WriteExecuteNoExecuteResponseMessage WriteExecuteNoExecuteType(string name,
            EnumExecuteNoExecuteType clearOutputTestType)
        {
            // Defaults to failure with no response, and these defaults are returned as they are
            // when name is null.
            var resMessage = new WriteExecuteNoExecuteResponseMessage
            {
                IsSucceed = false,
                Reponse = null
            };

            if (name != null)
            {
                WriteParameterResponseInfo response = null;
                var dataValue = ConverterSendataEnmuToValue(clearOutputTestType);
                if (dataValue != null)
                {
                    // Both the return value and the out response of WriteParameter are copied, so
                    // a failed write still passes on the accessor's response.
                    resMessage.IsSucceed = ParameterAccessor.WriteParameter(name, dataValue, out response);
                    resMessage.Reponse = response;
                }
            }
            return resMessage;
        }

        /// <summary>
        /// Produces a one-element payload, so ExecutePO gives {2}. If the conversion throws, the
        /// payload is an empty array rather than null, and that empty value is still written.
        /// </summary>
        private BinaryByteArrayValue ConverterSendataEnmuToValue(EnumExecuteNoExecuteType clearOutputTestType)
        {
            var output = new List<byte>();
            try
            {
                output.Add(ConverterBuiltinVerificationOption(clearOutputTestType));
            }
            catch
            {
            }


            return new BinaryByteArrayValue(output.ToArray());
        }

        /// <summary>
        /// The codes are 1, 2 and 4, not consecutive: ExecuteAO 1, ExecutePO 2, ExecuteSO 4; any other
        /// value sends 0.
        /// </summary>
        private byte ConverterBuiltinVerificationOption(EnumExecuteNoExecuteType clearOutputTestType)
        {
            byte enmu = 0;

            if (clearOutputTestType == EnumExecuteNoExecuteType.ExecuteAO)
            {
                enmu = 1;
            }
            else if (clearOutputTestType == EnumExecuteNoExecuteType.ExecutePO)
            {
                enmu = 2;
            }
            else if (clearOutputTestType == EnumExecuteNoExecuteType.ExecuteSO)
            {
                enmu = 4;
            }
            return enmu;
        }

    }
}
