/*
 * Wraps device writes for output tests so that each one reports back through the same callback
 * shape. Each public method builds a request and hands it to the context's read-write utility.
 * When the utility answers, the method turns its error information into an
 * ExecuteActionCallbackArgs that only flags whether a communication error occurred. It then passes
 * the utility's success flag and those args to the caller's callback. Setting values go out as one
 * named parameter holding a float's bytes, while status and test commands use the utility's
 * open/close and execute/no-execute writes under fixed names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.SELVATRA.Verification.Resources;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// Base sequence for output test writes
    /// </summary>
    public class EnhancedBaseSequence : CommonBaseSequence
    {
        /// <summary>
        /// Constructor EnhancedBaseSequence
        /// </summary>
        /// <param name="functionContext">Function context</param>
        public EnhancedBaseSequence(VerificationFunctionContext functionContext)
            : base(functionContext)
        {           
        }

        /// <summary>
        /// Fetched from the function context on every access rather than cached, so this class uses
        /// whatever utility the context currently holds.
        /// </summary>
        public ReadWriteUtility ReadWriteUtility
        {
            get { return FunctionContext.ReadWriteUtility; }
        }

        /// <summary>
        /// Writes one float parameter and reports the outcome asynchronously through onWriteResult,
        /// with the same request and error mapping as WritePOSetttingValue.
        /// </summary>
        public void WriteAOSetttingValue(String parameterName, float value, ExecuteActionCallback onWriteResult)
        {
            Dictionary<String, DataValue> dicData = new Dictionary<string, DataValue>();

            // BitConverter.GetBytes yields the float's four IEEE 754 bytes in the machine's byte
            // order; for example, 1.5f becomes 00 00 C0 3F on a little-endian host.
            dicData.Add(parameterName, new BinaryByteArrayValue(BitConverter.GetBytes(value)));

            ReadWriteUtility.WriteParameter(dicData, (retWrite, errorWrite) =>
            {
                var callbackArgs = new ExecuteActionCallbackArgs();

                bool isErrorCommunication = false;

                // A null error collection means no errors were reported, so the flag stays false;
                // a non-null one is scanned for a communication error.
                if (null != errorWrite)
                {
                    foreach (var eachError in errorWrite)
                    {
                        // The scan stops at the first communication error; other error kinds leave
                        // the flag false, so only retWrite shows that such a write failed.
                        if (eachError.ErrorInfo.Error == DataAccessError.CommunicationError)
                        {
                            isErrorCommunication = true;

                            break;
                        }
                    }

                    callbackArgs.HasCommunicatinError = isErrorCommunication;
                }
                else
                {
                    callbackArgs.HasCommunicatinError = false;
                }

                // Without a callback the write still happens, but its outcome is dropped.
                if (onWriteResult != null)
                {
                    onWriteResult(retWrite, callbackArgs);
                }
            });
        }
        public void WritePOSetttingValue(String parameterName, float value, ExecuteActionCallback onWriteResult)
        {
            Dictionary<String, DataValue> dicData = new Dictionary<string, DataValue>();

            dicData.Add(parameterName, new BinaryByteArrayValue(BitConverter.GetBytes(value)));

            ReadWriteUtility.WriteParameter(dicData, (retWrite, errorWrite) =>
            {
                var callbackArgs = new ExecuteActionCallbackArgs();

                bool isErrorCommunication = false;

                if (null != errorWrite)
                {
                    foreach (var eachError in errorWrite)
                    {
                        if (eachError.ErrorInfo.Error == DataAccessError.CommunicationError)
                        {
                            isErrorCommunication = true;

                            break;
                        }
                    }

                    callbackArgs.HasCommunicatinError = isErrorCommunication;
                }
                else
                {
                    callbackArgs.HasCommunicatinError = false;
                }

                if (onWriteResult != null)
                {
                    onWriteResult(retWrite, callbackArgs);
                }
            });
        }

        /// <summary>
        /// Here the utility reports at most one error object rather than a collection, so the flag
        /// comes straight from that object's error kind.
        /// </summary>
        public void WriteOutputStatus(EnumOpenCloseType openCloseType, ExecuteActionCallback onWriteResult)
        {
            ReadWriteUtility.WriteOpenClose("Status output test", openCloseType, (retResult, error) =>
            {
                var callbackArgs = new ExecuteActionCallbackArgs();

                if (null != error)
                {
                    callbackArgs.HasCommunicatinError = error.ErrorInfo.Error == DataAccessError.CommunicationError;
                }
                else
                {
                    callbackArgs.HasCommunicatinError = false;
                }

                if (onWriteResult != null)
                {
                    onWriteResult(retResult, callbackArgs);
                }
            });
        }

        /// <summary>
        /// Sends the "Test exe" command; PulseOutputSequence passes ExecutePO to start a pulse
        /// output test and ExecuteCancel to clear it.
        /// </summary>
        public void WriteClearOutputTest(EnumExecuteNoExecuteType executeNoExecuteType, ExecuteActionCallback onWriteResult)
        {
            ReadWriteUtility.WriteExecuteNoExecute("Test exe", executeNoExecuteType, (retResult, error) =>
            {
                var callbackArgs = new ExecuteActionCallbackArgs();

                if (null != error)
                {
                    callbackArgs.HasCommunicatinError = error.ErrorInfo.Error == DataAccessError.CommunicationError;
                }
                else
                {
                    callbackArgs.HasCommunicatinError = false;
                }

                if (onWriteResult != null)
                {
                    onWriteResult(retResult, callbackArgs);
                }
            });
        }
    }
}
