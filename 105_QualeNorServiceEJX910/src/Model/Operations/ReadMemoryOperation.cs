using System;
using System.Diagnostics;
using QualeNor.Model;
using QualeNor.Model.Variables;
using QualeNor.Service.EJX910.Resource;
using QualeNor.Service.Operations;

namespace QualeNor.Service.EJX910.Model.Operations
{
    /// <summary>
    /// ReadMemoryOperation class.
    /// </summary>
    public class ReadMemoryOperation : IOperation
    {
        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        public uint Address { get; set; }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        public int Length { get; set; }

        /// <summary>
        ///  Gets or Sets the property of variable.
        /// </summary>
        public Variable Variable { get; set; }

        /// <summary>
        /// Enters the factory mode.
        /// </summary>
        private void EnterFactoryMode()
        {
            // Factory mode is entered before the shared lock is taken, so this step is not
            // serialized with other operations that use the same lock.
            EJX910Device.EnterFactoryMode();
        }

        /// <summary>
        /// This method waits specified time in milliseconds by sleeping repeatedly while it doesn't reach to the time.
        /// </summary>
        /// <param name="millisecondsTimeout">The timeout value of milliseconds.</param>
        private void SleepEx(int millisecondsTimeout)
        {
            // Polls in 10 ms steps until the stopwatch passes the timeout, so the wait can run up
            // to about one step longer than requested.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            while (stopwatch.ElapsedMilliseconds < millisecondsTimeout)
            {
                System.Threading.Thread.Sleep(10);
            }
            stopwatch.Stop();
        }

        /// <summary>
        /// Excute in work thread.
        /// </summary>
        /// <returns>True if excute successful; false if any communication error occurred or parameter contain wrong value.</returns>
        /// <exception cref="VariableCommException">Failed to write the parameter.<br />-or-<br />Failed to read the parameter.</exception>
        public bool Excute()
        {
            // Switches the device to factory mode before the memory request is written.
            EnterFactoryMode();

            // Holding the shared lock keeps the write, the wait and the read of one request
            // together, so other operations using the same lock cannot interleave.
            lock(OperationLockObject.LockObject)
            {
                Trace.WriteLine(string.Format("3    Start read memory variable: {0} ***************", Variable.Label));

                // The request frame holds the address in bytes 0 to 3, the length in byte 4 and
                // the permit code in bytes 5 and 6. The remaining bytes stay zero.
                byte[] writeBytes = new byte[39];

                //Set the address.
                DataUtility.CopyToByteArrayLocal(ref writeBytes, Address, 4, 0);

                // A Length of 0 means the variable's own byte size is read. The value is cast to
                // one byte, so only the low 8 bits are sent.
                byte lenth = (byte)(Length == 0 ? Variable.BytesSize : Length);
                DataUtility.CopyToByteArrayLocal(ref writeBytes, lenth, 1, 4);
                //Permit value to write.
                ushort unlockCode = Convert.ToUInt16("524c", 16);
                DataUtility.CopyToByteArrayLocal(ref writeBytes, unlockCode, 2, 5);                

                // A negative status means the request was not written, and the method throws
                // instead of returning false.
                int status = CommInterface.CommExWriteFF(Variable.BlockTag, Variable.ParameterName,
                    Variable.SubParameterName, writeBytes, 39);


                if (status < 0)
                {
                    throw new VariableCommException(string.Format(Strings.Error_FailedToWriteParameter,
                        Variable.FormatParamSymbol(Variable.BlockTag, Variable.ParameterName, Variable.SubParameterName)));
                }

                // Gives the device one second to prepare the data before the response parameter is
                // read.
                SleepEx(1000);

                byte[] responseBuffer = new byte[39];
                short[] buf_l = new short[1];
                // On input, buf_l holds the capacity of the response buffer.
                buf_l[0] = 39;

                status = CommInterface.CommExReadFF(Variable.BlockTag, Variable.ParameterName,
                    Variable.SubParameterName, ref responseBuffer, ref buf_l);
                if (status < 0)
                {
                    throw new VariableCommException(string.Format(Strings.Error_FailedToReadParameter,
                        Variable.FormatParamSymbol(Variable.BlockTag, Variable.ParameterName, Variable.SubParameterName)));
                }

                byte[] bytes = new byte[32];
                // The memory data starts at byte 7 of the response, after the echoed 7-byte
                // header. Exactly the requested length is handed on, and the rest of the 32-byte
                // array stays zero.
                Array.Copy(responseBuffer, 7, bytes, 0, lenth);
                // The result reflects whether the variable accepted the bytes. Communication
                // failures throw before this point.
                bool ret = Variable.OnReadResponse(bytes);
                Trace.WriteLine(string.Format("4    End read memory variable: {0} ***************", Variable.Label));

                return ret;
            } //end of lock
        }
    }
}
