/*
 * Drives the analog output test of a transmitter for one output, AO1 or AO2, chosen by SelectAO.
 * ReadLoopCurrentMode checks that loop current mode is on. BeforeTestOutputSetting then reads the
 * test parameters and hands off to WriteTestReleaseTime, which releases write protection, saves
 * the current values for rollback and writes the test mode and test value.
 * WriteAOSetttingValueInTesting later writes only a new test value. Every step finishes
 * asynchronously by raising InitialReadWriteSequenceCompleted or ReadLoopCurrentModeCompleted. The
 * parameter reads fill ReadWriteUtility.StandardVariables, and the later steps read their values
 * back from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter;
using Welbetor.IA.VerificationTool.UI;
using System.Windows;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Each public operation starts device I/O and returns at once. Callers learn the outcome only
    /// through the event fields, so they must subscribe before calling.
    /// </summary>
    public class AnalogOutputSequence
    {
        /// <summary>
        /// The wizard context given to the constructor; null for the parameterless one.
        /// </summary>
        private VerificationFunctionContext verificationContext;

        public AnalogOutputSequence()
        {
        }

        /// <summary>
        /// A sequence of one wizard: the write protection it releases is that wizard's.
        /// </summary>
        public AnalogOutputSequence(VerificationFunctionContext verificationContext)
        {
            this.verificationContext = verificationContext;
        }

        /// <summary>
        /// Picks the write protection of the wizard context given to the constructor. When there is
        /// none, it falls back to the shared FunctionContext.Instance operation.
        /// </summary>
        private WriteProtect.WriteProtectOperation WriteProtect
        {
            get { return this.verificationContext != null ? this.verificationContext.WriteProtect : FunctionContext.Instance.WriteProtect; }
        }

        /// <summary>
        /// Public delegate fields rather than events, so subscribers assign or combine them
        /// directly. Each Raise method checks for null and does nothing when no handler is
        /// attached.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceReadWriteResult>> InitialReadWriteSequenceCompleted;
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> ReadWriteSequenceCompleted;
        public EventHandler<SequenceCompletedEventArgs<bool>> ReadLoopCurrentModeCompleted;
        public AOTypes SelectAO
        {
            get
            {
                return selectAO;
            }
            set
            {
                selectAO = value;
            }
        }

        /// <summary>
        /// One instance is reused and mutated for every completion. Each handler receives the same
        /// object, whose Result and IsOnlyReaded are overwritten by the next completion.
        /// </summary>
        private SequenceReadWriteResult ReadWriteResult = new SequenceReadWriteResult();
        /// <summary>
        /// Defaults to AO1. Several methods test only for AO1 or only for AO2 and treat any other
        /// value as the other output.
        /// </summary>
        private AOTypes selectAO = AOTypes.AO1;
        
        /// <summary>
        /// Starts true, and each ReadLoopCurrentMode call sets it from the outcome of the read.
        /// </summary>
        private bool IsLoopCurrentMode = true;

        private void RaiseInitalReadWriteSequenceCompleted(SequenceReadWriteResult result)
        {
            if (InitialReadWriteSequenceCompleted != null)
            {
                InitialReadWriteSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceReadWriteResult>(result));
            }
        }

        private void RaiseReadWriteSequenceCompleted(SequenceResultType result)
        {
            if (ReadWriteSequenceCompleted != null)
            {
                ReadWriteSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        private void RaiseReadLoopCurrentModeCompleted(bool result)
        {
            if (ReadLoopCurrentModeCompleted != null)
            {
                ReadLoopCurrentModeCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }

        /// <summary>
        /// Read Loop Current Mode parameter
        /// </summary>
        public void ReadLoopCurrentMode()
        {
            List<string> parameters = new List<string>();
            parameters.Add("Loop Current Mode");

            ReadParameterRequestMessage Parameters = new ReadParameterRequestMessage { Parameters = parameters };
            List<AdvanceFunctionRequestMessage> requestMessages = new List<AdvanceFunctionRequestMessage> { Parameters };
            // If the read fails (ret false), the flag becomes false and the event reports false
            // without a warning box.
            ReadWriteUtility.ReadParameter(requestMessages, (ret, error) =>
            {
                IsLoopCurrentMode = ret;

                if (ret)
                {
                    // The read has just loaded "Loop Current Mode" into StandardVariables, so this
                    // converts that cached value to a signed byte.
                    DataValue readLoopCurrentModeResult = DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Loop Current Mode"), Datatype.SignedByte);
                    int checkLoopCurrentMode = (readLoopCurrentModeResult as SignedByteValue).Value;

                    // A value of 0 means the mode is disabled. The warning box is shown through an
                    // asynchronous delegate call so this callback continues at once and reports
                    // false without waiting for the user. A nonzero value, such as 1, keeps the
                    // flag true.
                    if (checkLoopCurrentMode == 0)
                    {
                        new Action(() =>
                        {
                            FunctionContext.Instance.UIFrame.ShowMessageBox(VerificationTool.Resources.Resources.Message_Loop_Current_Mode_Disable, VerificationTool.Resources.Resources.Caption_Verification_Tool,
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                        }).BeginInvoke(null, null);
                        IsLoopCurrentMode = false;
                    }
                }
                RaiseReadLoopCurrentModeCompleted(IsLoopCurrentMode);
            }, ConstantValue.NumberOfTry3);
        }

        /// <summary>
        /// Write Test release time, AO1/2 Test value and Test mode
        /// </summary>
        /// <param name="settingValue">Setting value</param>
        public void BeforeTestOutputSetting(int settingValue)
        {
            // The read covers all three parameters, not just the release time. Their values stay
            // cached in StandardVariables, where WriteAO1/AO2RollBackParameterToBinaryFile later
            // pick them up as the rollback backup.
            List<string> parameters = new List<string>();

            if (SelectAO == AOTypes.AO2)
            {
                parameters.Add("Test release time");
                parameters.Add("Test mode");
                parameters.Add("AO2 test value");
            }
            else
            {
                parameters.Add("Test release time");
                parameters.Add("Test mode");
                parameters.Add("AO1 test value");
            }

            ReadParameterRequestMessage Parameters = new ReadParameterRequestMessage { Parameters = parameters };
            List<AdvanceFunctionRequestMessage> requestMessages = new List<AdvanceFunctionRequestMessage> { Parameters };

            //Read Test Release parameters
            ReadWriteUtility.ReadParameter(requestMessages, (ret, error) =>
            {
                if (ret)
                {
                    DataValue readTestReleaseTimeResult = DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Test release time"), Datatype.SignedByte);
                    int testReleaseTime = (readTestReleaseTimeResult as SignedByteValue).Value;

                    WriteTestReleaseTime(settingValue, testReleaseTime);
                }
                else
                {
                    // A failed read is reported as False with IsOnlyReaded set to true. This
                    // separates it from write failures, which set IsOnlyReaded to false.
                    ReadWriteResult.Result = SequenceResultType.False;
                    ReadWriteResult.IsOnlyReaded = true;
                    RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                }
            }, ConstantValue.NumberOfTry3);
        }

        /// <summary>
        /// Check value of Test release time. If value isn't 4, write Test release value
        /// </summary>
        /// <param name="settingValue">Setting value</param>
        /// <param name="releaseTime">Test Release value from device</param>
        private void WriteTestReleaseTime(int settingValue, int releaseTime)
        {
            // Builds the parameters to write. "Test release time" is added only when the device
            // value is not already 4. For example, a read of 4 writes just the test mode and test
            // value, while a read of 0 also writes the byte 04.
            Dictionary<string, DataValue> dicParameters = new Dictionary<string, DataValue>();

            if (SelectAO == AOTypes.AO1)
            {
                if (releaseTime != 4)
                {
                    dicParameters.Add("Test release time", new BinaryByteArrayValue(new byte[] { 04 })); //04 is enforced release
                    dicParameters.Add("Test mode", new BinaryByteArrayValue(GetTestMod()));
                    // The test value is sent as the 4 bytes of a Single in the byte order of
                    // BitConverter on this machine. For example, settingValue 90 becomes 90.0f.
                    dicParameters.Add("AO1 test value", new BinaryByteArrayValue(BitConverter.GetBytes((Single)settingValue)));
                }
                else
                {
                    dicParameters.Add("Test mode", new BinaryByteArrayValue(GetTestMod()));
                    dicParameters.Add("AO1 test value", new BinaryByteArrayValue(BitConverter.GetBytes((Single)settingValue)));
                }
            }
            else
            {
                if (releaseTime != 4)
                {
                    dicParameters.Add("Test release time", new BinaryByteArrayValue(new byte[] { 04 })); //04 is enforced release
                    dicParameters.Add("Test mode", new BinaryByteArrayValue(GetTestMod()));
                    dicParameters.Add("AO2 test value", new BinaryByteArrayValue(BitConverter.GetBytes((Single)settingValue)));

                }
                else
                {
                    dicParameters.Add("Test mode", new BinaryByteArrayValue(GetTestMod()));
                    dicParameters.Add("AO2 test value", new BinaryByteArrayValue(BitConverter.GetBytes((Single)settingValue)));
                }
            }

            #region Write Process
            // The write happens only after write protection is released. A Cancel from the release
            // is passed on as Cancel, and any other non-True result is passed on as False, with
            // nothing written.
            this.WriteProtect.ReleaseWriteProtect(retWP => 
            {
                if (retWP.Result == SequenceResultType.True)
                {
                    // The backup is taken before WriteParameter, so the file holds the values the
                    // device had when they were read, not the test values about to be written.
                    if (SelectAO == AOTypes.AO2)
                    {
                        WriteAO2RollBackParameterToBinaryFile();
                    }
                    else
                    {
                        WriteAO1RollBackParameterToBinaryFile();
                    }

                    // Success or failure of the write is reported as True or False with
                    // IsOnlyReaded false, through the same InitialReadWriteSequenceCompleted event
                    // as the read failure.
                    ReadWriteUtility.WriteParameter(dicParameters, (ret, error) =>
                    {
                        if (ret)
                        {
                            ReadWriteResult.Result = SequenceResultType.True;
                            ReadWriteResult.IsOnlyReaded = false;
                            RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                        }
                        else
                        {
                            ReadWriteResult.Result = SequenceResultType.False;
                            ReadWriteResult.IsOnlyReaded = false;
                            RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                        }
                    });
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    ReadWriteResult.Result = SequenceResultType.Cancel;
                    ReadWriteResult.IsOnlyReaded = false;
                    RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                }
                else
                {
                    ReadWriteResult.Result = SequenceResultType.False;
                    ReadWriteResult.IsOnlyReaded = false;
                    RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                }
            });
            #endregion
        }

        /// <summary>
        /// Get bytes value of Test mode
        /// </summary>
        /// <returns>bytes value of Test mode</returns>
        private byte[] GetTestMod()
        {
            // Returns a 4-byte Test mode pattern with only byte index 1 set: {00,01,00,00} for AO1
            // and {00,08,00,00} for AO2. For any other SelectAO value, all four bytes stay 0.
            byte[] testAO1 = new byte[4];

            if (SelectAO == AOTypes.AO1)
            {
                testAO1[1] = 0x01;
            }
            else if (SelectAO == AOTypes.AO2)
            {
                testAO1[1] = 0x08;

            }
            return testAO1;
        }

        /// <summary>
        /// Write AO1/2 Test value when test value changes (90% to 10%).
        /// </summary>
        /// <param name="settingValue">Setting value</param>
        public void WriteAOSetttingValueInTesting(int settingValue)
        {
            // Writes only the test value. Unlike WriteTestReleaseTime, it neither touches the
            // release time or test mode nor writes a rollback backup.
            Dictionary<string, DataValue> dicParameters = new Dictionary<string, DataValue>();

            if (SelectAO == AOTypes.AO1)
            {
                dicParameters.Add("AO1 test value", new BinaryByteArrayValue(BitConverter.GetBytes((Single)settingValue)));

            }
            else
            {
                dicParameters.Add("AO2 test value", new BinaryByteArrayValue(BitConverter.GetBytes((Single)settingValue)));
            }

            #region Write Process
            // Same write-protect and result handling as WriteTestReleaseTime. The outcome is also
            // reported through InitialReadWriteSequenceCompleted.
            this.WriteProtect.ReleaseWriteProtect(retWP => 
            {
                if (retWP.Result == SequenceResultType.True)
                {
                    ReadWriteUtility.WriteParameter(dicParameters, (retWrite, errorWrite) =>
                    {
                        if (retWrite)
                        {
                            ReadWriteResult.Result = SequenceResultType.True;
                            ReadWriteResult.IsOnlyReaded = false;
                            RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                        }
                        else
                        {
                            ReadWriteResult.Result = SequenceResultType.False;
                            ReadWriteResult.IsOnlyReaded = false;
                            RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                        }
                    });
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    ReadWriteResult.Result = SequenceResultType.Cancel;
                    ReadWriteResult.IsOnlyReaded = false;
                    RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                }
                else
                {
                    ReadWriteResult.Result = SequenceResultType.False;
                    ReadWriteResult.IsOnlyReaded = false;
                    RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                }
            });
            #endregion
        }


        /// <summary>
        /// Write roll back data to file for AO1
        /// </summary>
        private void WriteAO1RollBackParameterToBinaryFile()
        {
            byte[] valueWrite = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Test mode"), Datatype.Binary) as BinaryByteArrayValue).Value;

            // Each entry stores the raw cached bytes together with the data type to restore them
            // as: SignedByte for the release time, Binary for the test mode and Float for the test
            // value. The casts rely on BeforeTestOutputSetting having read these names into
            // StandardVariables.
            List<VerificationToolRollbackParameter> backupParameters = new List<VerificationToolRollbackParameter>
                {
                    new VerificationToolRollbackParameter { ParameterName = "Test release time", Value = (ReadWriteUtility.StandardVariables.GetVariablesValue("Test release time") as BinaryByteArrayValue).Value, ValueType = (int)Datatype.SignedByte},
                    new VerificationToolRollbackParameter { ParameterName = "Test mode", Value = (ReadWriteUtility.StandardVariables.GetVariablesValue("Test mode") as BinaryByteArrayValue).Value, ValueType = (int)Datatype.Binary },
                    new VerificationToolRollbackParameter { ParameterName = "AO1 test value", Value = (ReadWriteUtility.StandardVariables.GetVariablesValue("AO1 test value") as BinaryByteArrayValue).Value, ValueType = (int)Datatype.Float }
                };
            // The list is handed to the shared ParameterRollBackManager instance, which writes it
            // to its binary file.
            ParameterRollBackManager.Instance.WriteBinaryFile(backupParameters);
        }

        /// <summary>
        /// Write roll back data to file for AO2
        /// </summary>
        private void WriteAO2RollBackParameterToBinaryFile()
        {
            byte[] valueWrite = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Test mode"), Datatype.Binary) as BinaryByteArrayValue).Value;

            // Same backup as for AO1, but it records "AO2 test value" instead of "AO1 test value".
            List<VerificationToolRollbackParameter> backupParameters = new List<VerificationToolRollbackParameter>
                {
                    new VerificationToolRollbackParameter { ParameterName = "Test release time", Value = (ReadWriteUtility.StandardVariables.GetVariablesValue("Test release time") as BinaryByteArrayValue).Value, ValueType = (int)Datatype.SignedByte},
                    new VerificationToolRollbackParameter { ParameterName = "Test mode", Value = (ReadWriteUtility.StandardVariables.GetVariablesValue("Test mode") as BinaryByteArrayValue).Value, ValueType = (int)Datatype.Binary },
                    new VerificationToolRollbackParameter { ParameterName = "AO2 test value", Value = (ReadWriteUtility.StandardVariables.GetVariablesValue("AO2 test value") as BinaryByteArrayValue).Value, ValueType = (int)Datatype.Float }
                };
            ParameterRollBackManager.Instance.WriteBinaryFile(backupParameters);
        }

    }
}
