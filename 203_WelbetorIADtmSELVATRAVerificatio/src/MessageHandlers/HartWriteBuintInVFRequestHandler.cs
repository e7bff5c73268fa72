/*
 * Writes a built-in VF execute command to a named device parameter as one byte. WriteBuintInVF
 * converts the enum through ConverterSendataEnmuToValue and ConverterBuintInExe, then writes with
 * the accessor. It copies the accessor's success flag and response into the reply message. A null
 * name returns a failed message without any write.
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

    public class HartWriteBuintInVFRequestHandler : WriteBuintInVFRequestHandler
    {
        #region Construct
        /// <summary>
        /// Initializes a new instance of the HartWriteBuintInVFRequestHandler class
        /// </summary>
        public HartWriteBuintInVFRequestHandler(IFunctionComponentAdaptor parameterAccessor)
            : base(parameterAccessor)
        {

        }
        #endregion 

        #region Overrides
        /// <summary>
        /// The name is the target parameter for the write; only null is rejected.
        /// </summary>
        public override WriteBuiltInVFResponseMessage WriteBuintInVF(string name, 
            EnumBuiltInVFExeType builtInVFExeType)
        {
            // result and invalidResult refer to one object, so a write fills in the object first
            // built as the failure reply.
            var invalidResult = new WriteBuiltInVFResponseMessage() { IsSucceed = false, Reponse = null };
            var result = invalidResult;

            if (name != null)
            {
                WriteParameterResponseInfo response = null;
                BinaryByteArrayValue writeValue = ConverterSendataEnmuToValue(builtInVFExeType);
                if (writeValue != null)
                {
                    // IsSucceed mirrors the accessor's return value, and Reponse carries the
                    // accessor's response details.
                    result.IsSucceed = this.ParameterAccessor.WriteParameter(name, writeValue, out response);
                    result.Reponse = response;
                }
            }

            return result;
        }

        private BinaryByteArrayValue ConverterSendataEnmuToValue(
            EnumBuiltInVFExeType builtInVFExeType
            )
        {
            List<Byte> dataBufLst = new List<byte>();
            try
            {
                // If this threw, the buffer would stay empty and a zero-length array would be
                // written.
                dataBufLst.Add(ConverterBuintInExe(builtInVFExeType));
            }
            catch
            {
            }

            // With normal input the array holds one byte, for example NotExecute gives { 0x01 }.
            return new BinaryByteArrayValue(dataBufLst.ToArray());
        }

        /// <summary>
        /// BuiltInVFExe_Execute and BuiltInVFExe_ContinueExecution both map to 0x00, so the device
        /// cannot tell them apart; BuiltInVFExe_NotExecute is 0x01, and unlisted values also give 0x00.
        /// </summary>
        private byte ConverterBuintInExe(EnumBuiltInVFExeType buintInExe)
        {
            byte returnValue = 0x00;

            switch (buintInExe)
            {
                case EnumBuiltInVFExeType.BuiltInVFExe_Execute:
                    returnValue = 0x00;
                    break;
                case EnumBuiltInVFExeType.BuiltInVFExe_NotExecute:
                    returnValue = 0x01;
                    break;
                case EnumBuiltInVFExeType.BuiltInVFExe_ContinueExecution:
                    returnValue = 0x00;
                    break;
            }

            return returnValue;
        }


        #endregion
    }
}
