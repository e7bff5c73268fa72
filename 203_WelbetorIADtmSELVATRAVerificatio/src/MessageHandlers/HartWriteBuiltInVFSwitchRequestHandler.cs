/*
 * Writes a built-in VF switch selection to a named device parameter as a single byte.
 * WriteBuiltInVFSwitchType turns the enum into a byte array through ConverterSendataEnmuToValue
 * and ConverterBuiltInVFSwitch, then writes it with the accessor. It copies the accessor's success
 * flag and response into the reply message. A null name returns a failed message without any
 * write.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    #region Namepaces
    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using Welbetor.IA.SELVATRA.Verification.Datatypes;
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers;
    #endregion

    public class HartWriteBuiltInVFSwitchRequestHandler : WriteBuiltInVFSwitchRequestHandler
    {
        #region Construct
        /// <summary>
        /// Initializes a new instance of the HartWriteBuiltinVFSwitchRequestHandler class
        /// </summary>
        public HartWriteBuiltInVFSwitchRequestHandler(IFunctionComponentAdaptor parameterAccessor)
            : base(parameterAccessor)
        {

        }
        #endregion

        #region Overrides
        /// <summary>
        /// The name is passed to the accessor as the target parameter name; only null is rejected.
        /// </summary>
        public override WriteBuiltInVFSwitchResponseMessage WriteBuiltInVFSwitchType(string name, 
            EnumBuiltInVFSwitchType builtInVFSwitchType)
        {
            // result and invalidResult are the same object, so filling in result also changes
            // invalidResult.
            var invalidResult = new WriteBuiltInVFSwitchResponseMessage() { IsSucceed = false, Reponse = null };
            var result = invalidResult;

            if (name != null)
            {
                WriteParameterResponseInfo response = null;
                BinaryByteArrayValue writeValue = ConverterSendataEnmuToValue(builtInVFSwitchType);
                // ConverterSendataEnmuToValue always returns a new object, so this branch is
                // always taken once the name is non-null.
                if (writeValue != null)
                {
                    result.IsSucceed = this.ParameterAccessor.WriteParameter(name, writeValue, out response);
                    result.Reponse = response;
                }
            }

            return result;
        }

        private BinaryByteArrayValue ConverterSendataEnmuToValue(
            EnumBuiltInVFSwitchType builtInVFSwitchType
            )
        {
            List<Byte> dataBufLst = new List<byte>();
            try
            {
                // If this add threw, the list would stay empty and a zero-length array would be
                // written.
                dataBufLst.Add(ConverterBuiltInVFSwitch(builtInVFSwitchType));
            }
            catch
            {
            }

            // With normal input the array holds exactly one byte, for example LatestResult gives {
            // 0x01 }.
            return new BinaryByteArrayValue(dataBufLst.ToArray());
        }

        /// <summary>
        /// BuiltInVFSwitch_NAN maps to 0x00, BuiltInVFSwitch_LatestResult to 0x01 and
        /// BuiltInVFSwitch_PreviousResult to 0x02; any other enum value falls through to 0x00.
        /// </summary>
        private byte ConverterBuiltInVFSwitch(EnumBuiltInVFSwitchType builtInVFSwitchType)
        {
            byte returnValue = 0x00;

            switch (builtInVFSwitchType)
            {
                case EnumBuiltInVFSwitchType.BuiltInVFSwitch_NAN:
                    returnValue = 0x00;
                    break;
                case EnumBuiltInVFSwitchType.BuiltInVFSwitch_LatestResult:
                    returnValue = 0x01;
                    break;
                case EnumBuiltInVFSwitchType.BuiltInVFSwitch_PreviousResult:
                    returnValue = 0x02;
                    break;
            }

            return returnValue;
        }
        #endregion
    }
}
