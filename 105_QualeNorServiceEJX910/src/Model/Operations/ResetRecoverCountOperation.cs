/*
 * Repeats the read operation's factory-mode entry, preset writes and 32-byte read. It then sets
 * byte 31 of the buffer to 1 and writes the whole buffer back. A negative read or write result
 * throws VariableCommException. RecoverCount is not updated from the data here.
 */
using QualeNor.Model;
using QualeNor.Model.Variables;
using QualeNor.Service.Operations;
using System.Diagnostics;

namespace QualeNor.Service.EJX910.Model.Operations
{
    public class ResetRecoverCountOperation : ReadRecoverCountOperation
    {
        public override bool Excute()
        {
            EnterFactoryMode();
            lock (OperationLockObject.LockObject)
            {
                Trace.WriteLine("7    Start Reset Recover Count ***************");
                bool isSucceed = sendVariable1.Write();
                if (isSucceed)
                {
                    isSucceed = sendVariable2.Write();
                }
                byte[] paraBytes = new byte[100];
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
                    // Only byte 31 is changed, so the other bytes just read are written back as
                    // they were.
                    paraBytes[31] = 1;
                    // The write length is bytesSize[0] as it stands after the read, which took
                    // that array by ref.
                    isSucceed = CommInterface.CommExWriteFF(RecoverCount.BlockTag, RecoverCount.ParameterName,
                        RecoverCount.SubParameterName, paraBytes, bytesSize[0]) >= 0;
                    if (!isSucceed)
                    {
                        throw new VariableCommException(string.Format(Resource.Strings.Error_FailedToWriteParameter,
                            Variable.FormatParamSymbol(RecoverCount.BlockTag, RecoverCount.ParameterName, RecoverCount.SubParameterName)));
                    }
                }

                Trace.WriteLine("8    End Reset Recover Count ***************");
                return isSucceed;
            }
        }
    }
}
