/*
 * Packs five verification option flags into one bit-mask byte and writes it to a named device
 * parameter. WriteBuiltinVerificationOptionType builds the value through
 * ConverterSendataEnmuToValue, which calls ConverterBuiltinVerificationOption. It then writes with
 * the accessor and copies the accessor's success flag and response into the reply. A null name
 * returns a failed message without any write. Each flag sets its own bit, so the options can be
 * combined freely.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    #region Namepaces
    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers;
    #endregion

    /// <summary>
    /// HartWriteBuiltinVerificationOptionRequestHandler
    /// </summary>
    public class HartWriteBuiltinVerificationOptionRequestHandler : WriteBuiltinVerificationOptionRequestHandler
    {
        #region Construct
        /// <summary>
        /// Initializes a new instance of the HartWriteBuiltinVerificationOptionRequestHandler class
        /// </summary>
        public HartWriteBuiltinVerificationOptionRequestHandler(IFunctionComponentAdaptor parameterAccessor)
            : base(parameterAccessor)
        {

        }
        #endregion
        #region Overrides

        /// <summary>
        /// The five booleans map to bits 0 to 4 in the order they are listed; name is the target
        /// parameter and only null is rejected.
        /// </summary>
        public override WriteBuiltinVerificationOptionResponseMessage WriteBuiltinVerificationOptionType(string name,
            bool sensor_Circuit_Selected,
            bool signal_Processing_Circuit_Selected, 
            bool calculation_Circuit_Selected, 
            bool alarm_Check_Selected, 
            bool alarm_History_Check_Selected)
        {
            // result is the same object as invalidResult, so its fields are overwritten in place
            // after a write.
            var invalidResult = new WriteBuiltinVerificationOptionResponseMessage() { IsSucceed = false, Reponse = null };
            var result = invalidResult;

            if (name != null )
            {
                WriteParameterResponseInfo response = null;
                BinaryByteArrayValue writeValue = ConverterSendataEnmuToValue(sensor_Circuit_Selected, signal_Processing_Circuit_Selected, calculation_Circuit_Selected, alarm_Check_Selected, alarm_History_Check_Selected);
                // The converter always returns a new object, so this check passes whenever the
                // name is non-null.
                if (writeValue != null)
                {
                    result.IsSucceed = this.ParameterAccessor.WriteParameter(name, writeValue, out response);
                    result.Reponse = response;
                }
            }

            return result;
        }

        private BinaryByteArrayValue ConverterSendataEnmuToValue(
            bool sensor_Circuit_Selected,
            bool signal_Processing_Circuit_Selected,
            bool calculation_Circuit_Selected,
            bool alarm_Check_Selected,
            bool alarm_History_Check_Selected
            )
        {
            List<Byte> dataBufLst = new List<byte>();
            try
            {
                // If this threw, the buffer would stay empty and a zero-length array would be
                // written.
                dataBufLst.Add(ConverterBuiltinVerificationOption(sensor_Circuit_Selected, signal_Processing_Circuit_Selected, calculation_Circuit_Selected, alarm_Check_Selected, alarm_History_Check_Selected));
            }
            catch
            {
            }

            return new BinaryByteArrayValue(dataBufLst.ToArray());
        }

        /// <summary>
        /// The flags are ORed into the byte: sensor 0x01, signal processing 0x02, calculation 0x04,
        /// alarm check 0x08, alarm history 0x10; bits 5 to 7 stay clear.
        /// </summary>
        private byte ConverterBuiltinVerificationOption(bool sensor_Circuit_Selected, bool signal_Processing_Circuit_Selected, bool calculation_Circuit_Selected, bool alarm_Check_Selected, bool alarm_History_Check_Selected)
        {
            byte returnValue = 0x00;

            // Each test is independent, so the order of these checks does not change the result.
            if (sensor_Circuit_Selected)
            {
                returnValue = (byte)(returnValue | 0x01);
            }
            if (signal_Processing_Circuit_Selected)
            {
                returnValue = (byte)(returnValue | 0x02);
            }
            if (calculation_Circuit_Selected)
            {
                returnValue = (byte)(returnValue | 0x04);
            }
            if (alarm_Check_Selected)
            {
                returnValue = (byte)(returnValue | 0x08);
            }
            if (alarm_History_Check_Selected)
            {
                returnValue = (byte)(returnValue | 0x10);
            }

            // Example: sensor and alarm check selected give 0x01 | 0x08 = 0x09; all five give
            // 0x1F; none give 0x00.
            return returnValue;
        }
        #endregion
    }
}
