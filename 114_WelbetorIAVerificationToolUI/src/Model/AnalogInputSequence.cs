/*
 * Runs an asynchronous analog input check: it reads the "AI function" parameter, sets it to 1 when
 * needed, then samples "AI value" three times and stores their average as the measured value.
 * BeforeTestOutputSetting starts the chain, and each later step runs inside the callback of the
 * previous read, write-protect release or write, so results travel through nested callbacks rather
 * than return values. One SequenceReadWriteResult instance is shared by every step and passed to
 * all three events. isWroteAIfunction records whether a write happened, so the final result can
 * tell a read-only run from one that changed the device.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// AI message sequence.
    /// </summary>
    public class AnalogInputSequence
    {
        /// <summary>
        /// Sequence completed event.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceReadWriteResult>> SequenceCompleted;

        /// <summary>
        /// AI function setting completed event.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<bool>> AIFunctionSettingCompleted;

        /// <summary>
        /// AI value read completed event.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceReadWriteResult>> AIValueReadCompleted;

        /// <summary>
        ///  Is AI function write completed ?
        /// </summary>
        private bool isWroteAIfunction = false;

        /// <summary>
        /// Read write Result.
        /// </summary>
        private SequenceReadWriteResult ReadWriteResult = new SequenceReadWriteResult();

        /// <summary>
        /// Method to rise sequence completed event.
        /// </summary>
        private void RaiseSequenceCompleted(SequenceReadWriteResult result)
        {
            // The event fields may have no subscribers, so each raise method checks for null first
            // and otherwise does nothing.
            if (SequenceCompleted != null)
            {
                SequenceCompleted(this, new SequenceCompletedEventArgs<SequenceReadWriteResult>(result));
            }
        }

        /// <summary>
        /// Method to rise AI function setting completed event.
        /// </summary>
        private void RaiseAIFunctionSettingCompleted(bool result)
        {
            if (AIFunctionSettingCompleted != null)
            {
                AIFunctionSettingCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }

        /// <summary>
        /// Method to rise AI value read completed event.
        /// </summary>
        private void RaiseAIValueReadCompleted(SequenceReadWriteResult result)
        {
            if (AIValueReadCompleted != null)
            {
                AIValueReadCompleted(this, new SequenceCompletedEventArgs<SequenceReadWriteResult>(result));
            }
        }

        /// <summary>
        /// Analog input before output setting.
        /// </summary>
        public void BeforeTestOutputSetting()
        {
            ReadParameterRequestMessage message = new ReadParameterRequestMessage
            {
                Parameters = new List<string> { "AI function" }
            };

            List<AdvanceFunctionRequestMessage> requests = new List<AdvanceFunctionRequestMessage> { message };

            // Reads the current "AI function" value; everything after this call happens in the
            // callback once the read finishes.
            ReadWriteUtility.ReadParameter(requests, (ret, error) =>
            {
                if (ret)
                {
                    // For a raw byte array, the converter reinterprets the first byte as a signed
                    // byte, so a stored 0x01 gives 1 here.
                    DataValue readValue = DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("AI function"), Datatype.SignedByte);
                    int value = ((readValue as SignedByteValue).Value);
                    // Only the value 1 skips the write; any other value, including 0 or negative
                    // values, goes through write-protect release and a write of 1 before the
                    // analog value is read.
                    if (value != 1)
                    {
                        WriteAIFunction();
                    }
                    else
                    {
                        ReadAIValue();
                    }
                }
                else
                {
                    // A failed first read ends the sequence without writing, so the result is
                    // marked as a read-only run.
                    ReadWriteResult.Result = SequenceResultType.False;
                    ReadWriteResult.IsOnlyReaded = true;
                    RaiseSequenceCompleted(ReadWriteResult);
                }
            }, 3);
        }

        /// <summary>
        /// Method to write AI function.
        /// </summary>
        private void WriteAIFunction()
        {
            // The parameter can only be written after write protection is released; the callback's
            // result decides whether to write, cancel or fail.
            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(retWP =>
            {
                if (retWP.Result == SequenceResultType.True)
                {
                    // Called before WriteParameter so the rollback file holds the "AI function"
                    // value that was cached before the new value is written.
                    this.WriteRollBackParameterToBinaryFile();
                    // Writes the single byte 0x01, which is the value the check in
                    // BeforeTestOutputSetting accepts as already set.
                    ReadWriteUtility.WriteParameter("AI function", new BinaryByteArrayValue(new byte[] { 0x01 }), (ret, error) =>
                    {
                        // Set before checking ret, so a failed write still counts as a write
                        // attempt; on failure the sequence ends here with IsOnlyReaded false.
                        isWroteAIfunction = true;
                        if (ret)
                        {
                            ReadAIValue();
                        }
                        else
                        {
                            ReadWriteResult.Result = SequenceResultType.False;
                            ReadWriteResult.IsOnlyReaded = false;
                            RaiseSequenceCompleted(ReadWriteResult);
                        }
                    });
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    // A cancelled write-protect release is reported as Cancel rather than False so
                    // subscribers can tell the two apart.
                    ReadWriteResult.Result = SequenceResultType.Cancel;
                    ReadWriteResult.IsOnlyReaded = false;
                    RaiseSequenceCompleted(ReadWriteResult);
                }
                else
                {
                    ReadWriteResult.Result = SequenceResultType.False;
                    ReadWriteResult.IsOnlyReaded = false;
                    RaiseSequenceCompleted(ReadWriteResult);
                }
            });
        }

        /// <summary>
        /// Method to read AI value.
        /// </summary>
        private void ReadAIValue()
        {
            // These locals are captured by the nested callbacks and hold the three samples until
            // the last read completes.
            float value1 = 0;
            float value2 = 0;
            float value3 = 0;
            ReadParameterRequestMessage message = new ReadParameterRequestMessage
            {
                Parameters = new List<string> { "AI value" }
            };

            List<AdvanceFunctionRequestMessage> requests = new List<AdvanceFunctionRequestMessage> { message };

            // Raised on both paths into this method, whether the function was already 1 or was
            // just written, and before any analog value is read.
            RaiseAIFunctionSettingCompleted(true);

            // Tells subscribers whether this run changed the device (false) or only read from it
            // (true).
            if (isWroteAIfunction)
            {
                ReadWriteResult.IsOnlyReaded = false;
            }
            else
            {
                ReadWriteResult.IsOnlyReaded = true;
            }

            // Three reads are chained with the same request list; each callback takes the latest
            // "AI value" from StandardVariables before starting the next read, and any failure
            // ends the sequence with False.
            ReadWriteUtility.ReadParameter(requests, (ret, error) =>
            {
                if (ret)
                {
                    // For a raw byte array, the converter pads it with zero bytes to four and
                    // decodes it as a float in host byte order.
                    DataValue readValue1 = DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("AI value"), Datatype.FloatingPoint);
                    value1 = (readValue1 as FloatValue).Value;
                    ReadWriteUtility.ReadParameter(requests, (ret1, error1) =>
                    {
                        if (ret1)
                        {
                            DataValue readValue2 = DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("AI value"), Datatype.FloatingPoint);
                            value2 = (readValue2 as FloatValue).Value;
                            ReadWriteUtility.ReadParameter(requests, (ret2, error2) =>
                            {
                                if (ret2)
                                {
                                    DataValue readValue3 = DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("AI value"), Datatype.FloatingPoint);
                                    value3 = (readValue3 as FloatValue).Value;
                                    if (ret2)
                                    {
                                        ReadWriteResult.Result = SequenceResultType.True;
                                    }
                                    else
                                    {
                                        ReadWriteResult.Result = SequenceResultType.False;
                                    }

                                    // AIValueReadCompleted fires before the average is stored, so
                                    // its handlers cannot see the new measured value yet.
                                    RaiseAIValueReadCompleted(ReadWriteResult);
                                    GetMeasureValue(value1, value2, value3);
                                    // Result is set again because the same instance was just
                                    // handed to AIValueReadCompleted subscribers before being
                                    // passed on to SequenceCompleted.
                                    ReadWriteResult.Result = SequenceResultType.True;
                                    RaiseSequenceCompleted(ReadWriteResult);
                                }
                                else
                                {
                                    ReadWriteResult.Result = SequenceResultType.False;
                                    RaiseSequenceCompleted(ReadWriteResult);
                                }
                            }, 3);
                        }
                        else
                        {
                            ReadWriteResult.Result = SequenceResultType.False;
                            RaiseSequenceCompleted(ReadWriteResult);
                        }
                    }, 3);
                }
                else
                {
                    ReadWriteResult.Result = SequenceResultType.False;
                    RaiseSequenceCompleted(ReadWriteResult);
                }
            }, 3);
        }

        /// <summary>
        /// Get measure value.
        /// </summary>
        /// <param name="value1">Value1.</param>
        /// <param name="value2">Value2.</param>
        /// <param name="value3">Value3.</param>
        private void GetMeasureValue(float value1, float value2, float value3)
        {
            // The measured value is the plain mean of the three samples, for example 1.0, 2.0 and
            // 3.0 give 6.0 / 3 = 2.0.
            VerificationToolResult.Instance.AnalogInputVerificationResult.Result.MeasuredValue = (value1 + value2 + value3) / 3f;
        }

        /// <summary>
        /// Write roll back parameter.
        /// </summary>
        private void WriteRollBackParameterToBinaryFile()
        {
            // Only "AI function" is saved; its value is taken as the raw byte array from
            // StandardVariables, and its type is tagged as signed byte for later restore.
            List<VerificationToolRollbackParameter> rollbackParameterList = new List<VerificationToolRollbackParameter>()
            {
                new VerificationToolRollbackParameter()
                {
                   // The cached value must be a BinaryByteArrayValue here, since the cast result
                   // is read directly.
                   ParameterName = "AI function",
                   Value = (ReadWriteUtility.StandardVariables.GetVariablesValue("AI function") as BinaryByteArrayValue).Value,
                   ValueType = (byte)Datatype.SignedByte
                }
            };

            // The list is handed to the rollback manager singleton, which writes it to a binary
            // file for later restore.
            ParameterRollBackManager.Instance.WriteBinaryFile(rollbackParameterList);
        }
    }
}
