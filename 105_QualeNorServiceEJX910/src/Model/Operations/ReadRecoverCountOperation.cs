/*
 * Enters factory mode, then writes two preset UInt16 values under the shared lock and reads the
 * recover_count parameter into a buffer. A failed write makes it return false without reading. A
 * negative read result throws VariableCommException, and a buffer shorter than 32 bytes throws
 * VariableInvalidDataException. Byte 31 of the returned data becomes the value of RecoverCount.
 * The protected fields and the virtual Excute let the reset operation reuse the same setup.
 */
using System;
using System.Linq;
using QualeNor.Model;
using QualeNor.Model.Variables;
using QualeNor.Service.Operations;
using System.Diagnostics;

namespace QualeNor.Service.EJX910.Model.Operations
{
    public class ReadRecoverCountOperation : IOperation 
    {
        public VariableByte RecoverCount 
        {
            get { return recoverCount; }
        }
        public ReadRecoverCountOperation()
        {
            // RecoverCount is a one-byte variable and gets its value only from byte 31 of the
            // read.
            recoverCount = new VariableByte() { ParameterInfo = new ParameterInfo(-1, "recover_count", "STB", "TEST_KEY3", "", TValueType.VALTYPE_BYTE, 1, true, ":s", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE) };
            sendVariable1 = new VariableUInt16() { ParameterInfo = new ParameterInfo(-1, "", "STB", "TEST_KEY1", "1", TValueType.VALTYPE_UINT16, 2, false, "", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE) };
            // The two send variables share block and parameter and differ only in sub-parameter
            // and preset value. Both are written in this order before each read.
            sendVariable1.DisplayValue = "0";
            sendVariable2 = new VariableUInt16() { ParameterInfo = new ParameterInfo(-1, "", "STB", "TEST_KEY1", "2", TValueType.VALTYPE_UINT16, 2, false, "", "", ParameterAccessibility.READ | ParameterAccessibility.WRITE, TDisplayType.DISPLAYTYPE_VALUE) };
            sendVariable2.DisplayValue = "7";
        }
        protected void EnterFactoryMode()
        {
            // This is called outside the lock, so the mode change is not held under it.
            EJX910Device.EnterFactoryMode();
        }

        public virtual bool Excute()
        {
            EnterFactoryMode();
            lock (OperationLockObject.LockObject)
            {
                Trace.WriteLine("5    Start Read Recover Count ***************");
                bool isSucceed = sendVariable1.Write();
                if (isSucceed)
                {
                    isSucceed = sendVariable2.Write();
                }
                byte[] paraBytes = new byte[100];
                // The read asks for 32 bytes even though the buffer holds 100, and both arrays are
                // passed by ref to the call.
                short[] bytesSize = new short[1] { 32 };
                if (isSucceed)
                {
                    isSucceed = CommInterface.CommExReadFF(RecoverCount.BlockTag, RecoverCount.ParameterName,
                    RecoverCount.SubParameterName, ref paraBytes, ref bytesSize) >= 0;
                    if (!isSucceed)
                    {
                        throw new VariableCommException(string.Format(Resource.Strings.Error_FailedToReadParameter,
                            Variable.FormatParamSymbol(RecoverCount.BlockTag, RecoverCount.ParameterName, RecoverCount.SubParameterName)));
                    }
                }
                if (isSucceed)
                {
                    // The length is checked again after the read because the read takes the buffer
                    // by ref.
                    if (paraBytes == null || paraBytes.Count() < 32)
                    {
                        throw new VariableInvalidDataException(Resource.Strings.Error_BytesNotEnough);
                    }
                    // Index 31 is the last byte of the requested 32.
                    RecoverCount.OnReadResponse(new byte[] { paraBytes[31] });
                }

                Trace.WriteLine("6    End Read Recover Count ***************");
                return isSucceed;
            }
        }

        /// <summary>
        /// Protected so the reset operation can reuse the same variables and the same write
        /// sequence.
        /// </summary>
        protected VariableByte recoverCount;
        protected Variable sendVariable1;
        protected Variable sendVariable2;
    }
}
