/*
 * Writes a display test pattern to a named device parameter. WriteDisplayTest turns the requested
 * EnumDisplayTestType into a one-byte code and wraps it in a BinaryByteArrayValue. It hands that
 * value to the base class's ParameterAccessor, then copies the success flag and the write response
 * into the returned message. The message starts as failed with no response, so a null name returns
 * it unchanged.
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
    public class HartWriteDisplayTestRequestHandler : WriteDisplayTestRequestHandler
    {
        public HartWriteDisplayTestRequestHandler(IFunctionComponentAdaptor parameterAccessor) : base(parameterAccessor)
        {
        }

        public override WritDisplayTestResponseMessage WriteDisplayTest(string name, EnumDisplayTestType displayTestType)
        {
            var resMessage = new WritDisplayTestResponseMessage { IsSucceed = false, Reponse = null };

            if (name != null)
            {
                WriteParameterResponseInfo response = null;
                var dataValue = ConverterSendataEnmuToValue(displayTestType);
                if (dataValue != null)
                {
                    // WriteParameter reports its outcome both through its return value and through
                    // the out response. Both go into the message, so a failed write still carries
                    // whatever response the accessor produced.
                    resMessage.IsSucceed = ParameterAccessor.WriteParameter(name, dataValue, out response);
                    resMessage.Reponse = response;
                }
            }
            return resMessage;
        }

        /// <summary>
        /// Builds the payload as a single byte, so DisplayTestType_Only_Numeric yields the array
        /// {4}. If the conversion throws, the list stays empty and a zero-length value is returned,
        /// not null, so it is still passed to WriteParameter.
        /// </summary>
        private BinaryByteArrayValue ConverterSendataEnmuToValue(EnumDisplayTestType displayTestType)
        {
            var output = new List<byte>();
            try
            {
                output.Add(ConverterDisplayTest(displayTestType));
            }
            catch
            {
            }


            return new BinaryByteArrayValue(output.ToArray());
        }

        /// <summary>
        /// Maps each pattern to its device code, DisplayTestType_Not_Execute 0 through
        /// DisplayTestType_Only_Icon 6; an unlisted value falls through to 0.
        /// </summary>
        private byte ConverterDisplayTest(EnumDisplayTestType displayTestType)
        {
            byte enmu = 0;
            switch (displayTestType)
            {
                case EnumDisplayTestType.DisplayTestType_Not_Execute:
                    enmu = 0;
                    break;
                case EnumDisplayTestType.DisplayTestType_Execute:
                    enmu = 1;
                    break;
                case EnumDisplayTestType.DisplayTestType_All_On:
                    enmu = 2;
                    break;
                case EnumDisplayTestType.DisplayTestType_All_Off:
                    enmu = 3;
                    break;
                case EnumDisplayTestType.DisplayTestType_Only_Numeric:
                    enmu = 4;
                    break;
                case EnumDisplayTestType.DisplayTestType_Only_Unit:
                    enmu = 5;
                    break;
                case EnumDisplayTestType.DisplayTestType_Only_Icon:
                    enmu = 6;
                    break;
            }
            return enmu;
        }
    }
}
