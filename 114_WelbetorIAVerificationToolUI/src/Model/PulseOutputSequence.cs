/*
 * Runs pulse-output test sequences on a device through ReadWriteUtility. Each public entry point
 * reads a set of named parameters, releases write protection through FunctionContext, saves the
 * values it is about to overwrite to a rollback binary file, and then writes new test settings.
 * Each device step reports through a callback, so the next step is started from inside the
 * previous callback, and every chain ends by raising a public completion delegate with True, False
 * or Cancel. SelectPO decides whether output-1 or output-2 parameters and Test mode bytes are
 * used. The output-2 2 PPS path first derives a span into Span_s_Value and lowers the output-2
 * rate until span times rate is at most 2, and only then writes the test settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Has no device connection of its own: every read and write goes through the static
    /// ReadWriteUtility and the FunctionContext and ParameterRollBackManager singletons, and values
    /// read from the device are looked up again by name in ReadWriteUtility.StandardVariables. A
    /// second sequence started before the first completes shares ReadWriteResult, Span_s_Value and
    /// the completion delegates with it.
    /// </summary>
    public class PulseOutputSequence
    {
        // Define sequence event
        public EventHandler<SequenceCompletedEventArgs<SequenceReadWriteResult>> ReadWriteSequenceCompleted;
        /// <summary>
        /// Raised only by WritePOSetttingValueInTesting; the other sequences report through
        /// ReadWriteSequenceCompleted. These are public delegate fields rather than events, so any
        /// caller can replace or clear them with plain assignment.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> WriteSequenceCompleted;
        public EventHandler<SequenceCompletedEventArgs<bool>> RollbackCompleted;
        /// <summary>
        /// Used as an internal step of the output-2 2 PPS chain.
        /// ProcessPO2TestOutput2PPSSettingValue overwrites this field with its own handler, so any
        /// handler assigned earlier is dropped when that sequence starts.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<bool>> CalcutedSpansCompleted;

        /// <summary>
        /// Each Raise helper checks for null so a sequence can run with no subscriber attached; the
        /// handler runs synchronously inside the callback that called the helper.
        /// </summary>
        private void RaiseReadWriteSequenceCompleted(SequenceReadWriteResult result)
        {
            if (this.ReadWriteSequenceCompleted != null)
            {
                this.ReadWriteSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceReadWriteResult>(result));
            }
        }

        /// <summary>
        /// Reports only a SequenceResultType, without the IsOnlyReaded flag that
        /// ReadWriteSequenceCompleted carries.
        /// </summary>
        private void RaiseWriteSequenceCompleted(SequenceResultType result)
        {
            if (this.WriteSequenceCompleted != null)
            {
                this.WriteSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        private void RaiseRollbackCompleted(bool result)
        {
            if (this.RollbackCompleted != null)
            {
                this.RollbackCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }

        private void RaiseCalcutedSpansCompleted(bool result)
        {
            if (this.CalcutedSpansCompleted != null)
            {
                this.CalcutedSpansCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }

        /// <summary>
        /// Chooses the pulse output the settings apply to. 1 and 2 select the output-1 or output-2
        /// parameter name in WritePOSetttingValueInTesting and the Test mode pattern in GetTestMod;
        /// any other value falls through every branch in both.
        /// </summary>
        private ushort selectPO;
        public ushort SelectPO
        {
            get { return selectPO; }
            set { selectPO = value; }
        }

        /// <summary>
        /// Holds the SPAN[s] from the last span calculation and starts at 0.
        /// ReadPluseOutput2RateValue and WritePluseOutput2RateValue compute with it, and they run
        /// later in the same chain than the span step that sets it.
        /// </summary>
        private float Span_s_Value;

        /// <summary>
        /// One result object reused by every sequence. Each exit path sets Result and IsOnlyReaded
        /// and then raises ReadWriteSequenceCompleted with it. IsOnlyReaded is true only when a
        /// chain stops in a read that comes before any write-protect release.
        /// </summary>
        private SequenceReadWriteResult ReadWriteResult = new SequenceReadWriteResult();

        /// <summary>
        /// Builds the four-byte Test mode value written by every test-output path, with one fixed
        /// pattern for SelectPO 1 and another for 2; for any other SelectPO the initial array is
        /// returned unchanged.
        /// </summary>
        private byte[] GetTestMod()
        {
            byte[] byteTestModValue = new byte[] { 0x00, 0x00, 0x00, 0x00 };
            if (this.SelectPO == 1)
            {
                byteTestModValue = new byte[] { 0x00, 0x02, 0x00, 0x00 };
            }
            else if (this.SelectPO == 2)
            {
                byteTestModValue = new byte[] { 0x00, 0x10, 0x00, 0x00 };
            }
            return byteTestModValue;
        }

        
        #region Write PO1 and PO2 Setting Value in Test Production Test

        /// <summary>
        /// Write PO1 Setting Value in testing
        /// </summary>
        /// <param name="settingValue">PO1 Setting value</param>
        public void WritePOSetttingValueInTesting(int settingValue)
        {
            // If SelectPO is neither 1 nor 2, the dictionary stays empty, and the release and
            // write below still run with it.
            Dictionary<string, DataValue> dicParameters = new Dictionary<string, DataValue>();
            if (this.SelectPO == 1)
            {
                // The int is cast to UInt16 unchecked, so only its low 16 bits survive (70000
                // becomes 4464). BitConverter then emits them as two bytes in the machine's byte
                // order.
                dicParameters.Add("P1 test value", new BinaryByteArrayValue(BitConverter.GetBytes((UInt16)settingValue)));
            }
            else if (this.SelectPO == 2)
            {
                dicParameters.Add("P2 test value", new BinaryByteArrayValue(BitConverter.GetBytes((UInt16)settingValue)));
            }

            // Write protection is released before the write. The callback maps the outcome: True
            // goes on to the write, Cancel is passed to subscribers unchanged, and any other
            // result is reported as False without writing.
            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(
                delegate(SequenceReadWriteResult retWP)
                {
                    if (retWP.Result == SequenceResultType.True)
                    {
                        ReadWriteUtility.WriteParameter(dicParameters,
                           delegate(bool retWrite, string errorWrite)
                           {
                               // The write callback's error text is dropped; only the bool reaches
                               // subscribers, as True or False.
                               if (retWrite)
                               {
                                   this.RaiseWriteSequenceCompleted(SequenceResultType.True);
                               }
                               else
                               {
                                   this.RaiseWriteSequenceCompleted(SequenceResultType.False);
                               }
                           });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        this.RaiseWriteSequenceCompleted(SequenceResultType.Cancel);
                    }
                    else
                    {
                        this.RaiseWriteSequenceCompleted(SequenceResultType.False);
                    }
                });
        }

        #endregion

        #region Start Test Output

        /// <summary>
        /// Start Test Output
        /// </summary>
        /// <param name="settingValue">PO1 Setting value</param>
        public void StartPO1TestOutput(int settingValue)
        {
            // WritePO1SetttingValue later looks up these four names in StandardVariables, both to
            // decide whether Test release time must change and to snapshot the old values for
            // rollback. This list must therefore cover every name those methods use.
            List<string> parameters = new List<string>();
            parameters.Add("Test release time");
            parameters.Add("Test mode");
            parameters.Add("Pulse status output 1 mod");
            parameters.Add("P1 test value");

            ReadParameterRequestMessage message = new ReadParameterRequestMessage()
            {
                Parameters = parameters
            };
            List<AdvanceFunctionRequestMessage> messages = new List<AdvanceFunctionRequestMessage>() { message };
            ReadWriteUtility.ReadParameter(messages,
                delegate(bool ret, string error)
                {
                    if (ret)
                    {
                        // settingValue is carried by closure; nothing is stored on the instance
                        // between the read and the write.
                        this.WritePO1SetttingValue(settingValue);
                    }
                    else
                    {
                        // This failure comes before any write-protect release or write, so
                        // IsOnlyReaded is set to true.
                        ReadWriteResult.Result = SequenceResultType.False;
                        ReadWriteResult.IsOnlyReaded = true;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                }, 3);
        }

        /// <summary>
        /// Write PO1 Setting Value
        /// </summary>
        /// <param name="settingValue">PO1 Setting value</param>
        private void WritePO1SetttingValue(int settingValue)
        {
            Dictionary<string, DataValue> dicParameters = new Dictionary<string, DataValue>();
            // Takes Test release time as a signed byte from the value cached by the read in
            // StartPO1TestOutput, so this method runs only from that read's success callback.
            DataValue dataValue = DataValueConverter.Convert(
                       ReadWriteUtility.StandardVariables.GetVariablesValue("Test release time"),
                       Datatype.SignedByte);
            int iTestReleaseTime = (dataValue as SignedByteValue).Value;
            // When the release time is already 4, it is left out of the write and only three
            // parameters are sent. Otherwise it is set to 4 as the first entry. Both branches add
            // Test mode, the status-output mode and the test value in the same order.
            if (iTestReleaseTime != 4)
            {
                dicParameters.Add("Test release time", new BinaryByteArrayValue(new byte[] { 
                    0x04}));
                // The Test mode bytes follow SelectPO, not the method, so running the output-1
                // sequence with SelectPO set to 2 writes the output-2 Test mode pattern.
                dicParameters.Add("Test mode", new BinaryByteArrayValue(this.GetTestMod()));
                dicParameters.Add("Pulse status output 1 mod", new BinaryByteArrayValue(new byte[] { 
                    0x02}));
                dicParameters.Add("P1 test value", new BinaryByteArrayValue(BitConverter.GetBytes((UInt16)settingValue)));
            }
            else
            {
                dicParameters.Add("Test mode", new BinaryByteArrayValue(this.GetTestMod()));
                dicParameters.Add("Pulse status output 1 mod", new BinaryByteArrayValue(new byte[] { 
                    0x02}));
                dicParameters.Add("P1 test value", new BinaryByteArrayValue(BitConverter.GetBytes((UInt16)settingValue)));
            }

            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(
                delegate(SequenceReadWriteResult retWP)
                {
                    if (retWP.Result == SequenceResultType.True)
                    {
                        // The rollback file is written after write protection is released but
                        // before WriteParameter, so it holds the values read at the start of the
                        // sequence, which is the state before this write. It includes Test release
                        // time even when the branch above did not change it.
                        this.WritePO1ParameterToBinaryFile();
                        ReadWriteUtility.WriteParameter(dicParameters,
                           delegate(bool retWrite, string errorWrite)
                           {
                               if (retWrite)
                               {
                                   // IsOnlyReaded is false on every outcome past the write-protect
                                   // release, whether or not the write itself succeeded.
                                   ReadWriteResult.Result = SequenceResultType.True;
                                   ReadWriteResult.IsOnlyReaded = false;
                                   this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                               }
                               else
                               {
                                   ReadWriteResult.Result = SequenceResultType.False;
                                   ReadWriteResult.IsOnlyReaded = false;
                                   this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                               }
                           });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        ReadWriteResult.Result = SequenceResultType.Cancel;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                    else
                    {
                        ReadWriteResult.Result = SequenceResultType.False;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                });
        }

        #region Start PO2 Test

        /// <summary>
        /// Mirrors the output-1 path with output-2 names. It reads four parameters, and on success
        /// WritePO2100PPsSetttingValue sets Test release time to 4 when needed, the status-output-2
        /// mode byte to 0x02, Test mode and the test value.
        /// </summary>
        public void StartPO2TestOutput100PPSSettingValue(int settingValue)
        {
            List<string> parameters = new List<string>();
            parameters.Add("Test release time");
            parameters.Add("Test mode");
            parameters.Add("Pulse status output 2 mod");
            parameters.Add("P2 test value");

            ReadParameterRequestMessage message = new ReadParameterRequestMessage()
            {
                Parameters = parameters
            };
            List<AdvanceFunctionRequestMessage> messages = new List<AdvanceFunctionRequestMessage>() { message };
            ReadWriteUtility.ReadParameter(messages,
                delegate(bool ret, string error)
                {
                    if (ret)
                    {
                        this.WritePO2100PPsSetttingValue(settingValue);
                    }
                    else
                    {
                        ReadWriteResult.Result = SequenceResultType.False;
                        ReadWriteResult.IsOnlyReaded = true;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                }, 3);
        }

        /// <summary>
        /// Reads Test release time from the cache filled by the read in
        /// StartPO2TestOutput100PPSSettingValue. As in the output-1 version, the release time is
        /// written only when it is not already 4.
        /// </summary>
        private void WritePO2100PPsSetttingValue(int settingValue)
        {
            Dictionary<string, DataValue> dicParameters = new Dictionary<string, DataValue>();
            DataValue dataValue = DataValueConverter.Convert(
                      ReadWriteUtility.StandardVariables.GetVariablesValue("Test release time"),
                      Datatype.SignedByte);
            int iTestReleaseTime = (dataValue as SignedByteValue).Value;
            if (iTestReleaseTime != 4)
            {
                dicParameters.Add("Test release time", new BinaryByteArrayValue(new byte[] { 
                    0x04}));
                dicParameters.Add("Test mode", new BinaryByteArrayValue(this.GetTestMod()));
                dicParameters.Add("Pulse status output 2 mod", new BinaryByteArrayValue(new byte[] { 
                    0x02}));
                dicParameters.Add("P2 test value", new BinaryByteArrayValue(BitConverter.GetBytes((UInt16)settingValue)));

            }
            else
            {
                dicParameters.Add("Test mode", new BinaryByteArrayValue(this.GetTestMod()));
                dicParameters.Add("Pulse status output 2 mod", new BinaryByteArrayValue(new byte[] { 
                    0x02}));
                dicParameters.Add("P2 test value", new BinaryByteArrayValue(BitConverter.GetBytes((UInt16)settingValue)));

            }

            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(
                delegate(SequenceReadWriteResult retWP)
                {
                    if (retWP.Result == SequenceResultType.True)
                    {
                        // Snapshots the four output-2 values from this sequence's opening read
                        // before they are overwritten.
                        this.WritePO2SettingValue100PPSParameterToBinaryFile();
                        ReadWriteUtility.WriteParameter(dicParameters,
                           delegate(bool retWrite, string errorWrite)
                           {
                               if (retWrite)
                               {
                                   ReadWriteResult.Result = SequenceResultType.True;
                                   ReadWriteResult.IsOnlyReaded = false;
                                   this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                               }
                               else
                               {
                                   ReadWriteResult.Result = SequenceResultType.False;
                                   ReadWriteResult.IsOnlyReaded = false;
                                   this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                               }
                           });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        ReadWriteResult.Result = SequenceResultType.Cancel;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                    else
                    {
                        ReadWriteResult.Result = SequenceResultType.False;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                });
        }

        /// <summary>
        /// Final read of the 2 PPS chain, reached only from ReadPluseOutput2RateValue or
        /// WritePluseOutput2RateValue once the rate check passes. It also reads Pulse output 2
        /// width, which the following write overwrites and the rollback snapshot records.
        /// </summary>
        private void StartPO2SettingValue2PPSTestOutput(int settingValue)
        {
            List<string> parameters = new List<string>();
            parameters.Add("Test release time");
            parameters.Add("Test mode");
            parameters.Add("Pulse status output 2 mod");
            parameters.Add("P2 test value");
            parameters.Add("Pulse output 2 width");

            ReadParameterRequestMessage message = new ReadParameterRequestMessage()
            {
                Parameters = parameters
            };
            List<AdvanceFunctionRequestMessage> messages = new List<AdvanceFunctionRequestMessage>() { message };
            ReadWriteUtility.ReadParameter(messages,
                delegate(bool ret, string error)
                {
                    if (ret)
                    {
                        // settingValue has been passed unchanged through every step of the chain
                        // to this point.
                        this.WritePO2SettingValue2PPSSetttingValue(settingValue);
                    }
                    else
                    {
                        // Unlike the opening reads, this failure reports IsOnlyReaded as false,
                        // because the chain has already written Pulse output 2 rate unit and
                        // possibly the rate value.
                        ReadWriteResult.Result = SequenceResultType.False;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                }, 3);
        }

        /// <summary>
        /// Differs from the 100 PPS write in the status-output-2 mode byte (0x01 instead of 0x02)
        /// and in also writing Pulse output 2 width as 0x07. Test release time follows the same
        /// only-if-not-4 rule.
        /// </summary>
        private void WritePO2SettingValue2PPSSetttingValue(int settingValue)
        {
            Dictionary<string, DataValue> dicParameters = new Dictionary<string, DataValue>();
            DataValue dataValue = DataValueConverter.Convert(
                      ReadWriteUtility.StandardVariables.GetVariablesValue("Test release time"),
                      Datatype.SignedByte);
            int iTestReleaseTime = (dataValue as SignedByteValue).Value;
            if (iTestReleaseTime != 4)
            {
                dicParameters.Add("Test release time", new BinaryByteArrayValue(new byte[] { 
                    0x04}));
                dicParameters.Add("Test mode", new BinaryByteArrayValue(this.GetTestMod()));
                dicParameters.Add("Pulse status output 2 mod", new BinaryByteArrayValue(new byte[] { 
                    0x01}));
                dicParameters.Add("Pulse output 2 width", new BinaryByteArrayValue(new byte[] { 
                    0x07}));
                dicParameters.Add("P2 test value", new BinaryByteArrayValue(BitConverter.GetBytes((UInt16)settingValue)));
            }
            else
            {
                dicParameters.Add("Test mode", new BinaryByteArrayValue(this.GetTestMod()));
                dicParameters.Add("Pulse status output 2 mod", new BinaryByteArrayValue(new byte[] { 
                    0x01}));
                dicParameters.Add("Pulse output 2 width", new BinaryByteArrayValue(new byte[] { 
                    0x07}));
                dicParameters.Add("P2 test value", new BinaryByteArrayValue(BitConverter.GetBytes((UInt16)settingValue)));
            }

            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(
                delegate(SequenceReadWriteResult retWP)
                {
                    if (retWP.Result == SequenceResultType.True)
                    {
                        // Snapshots five values, including the width, all from this step's own
                        // read. The rate unit and rate value were saved separately earlier in the
                        // chain by WritePO2RateUnitToBinaryFile.
                        this.WritePO2SettingValue2PPSParameterToBinaryFile();
                        ReadWriteUtility.WriteParameter(dicParameters,
                           delegate(bool retWrite, string errorWrite)
                           {
                               if (retWrite)
                               {
                                   ReadWriteResult.Result = SequenceResultType.True;
                                   ReadWriteResult.IsOnlyReaded = false;
                                   this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                               }
                               else
                               {
                                   ReadWriteResult.Result = SequenceResultType.False;
                                   ReadWriteResult.IsOnlyReaded = false;
                                   this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                               }
                           });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        ReadWriteResult.Result = SequenceResultType.Cancel;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                    else
                    {
                        ReadWriteResult.Result = SequenceResultType.False;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                });
        }

        /// <summary>
        /// Starts the 2 PPS chain, which runs in this order: ReadPulseOutput2Select,
        /// CalculateSpanS, ReadPluseOutput2RateUnit, WritePluseOutput2RateUnit,
        /// ReadPluseOutput2RateValue, optionally WritePluseOutput2RateValue, then
        /// StartPO2SettingValue2PPSTestOutput and WritePO2SettingValue2PPSSetttingValue. Each step
        /// starts the next from its callback, and any failure ends the chain through
        /// ReadWriteSequenceCompleted.
        /// </summary>
        public void ProcessPO2TestOutput2PPSSettingValue(int settingValue)
        {
            // The handler is assigned with =, not +=, so it replaces anything already subscribed.
            // It captures settingValue so the rest of the chain receives it once the span is
            // known. A span failure reports IsOnlyReaded as true because nothing has been written
            // yet.
            this.CalcutedSpansCompleted = delegate(object s, SequenceCompletedEventArgs<bool> e)
            {
                if (e.Result)
                {
                    this.ReadPluseOutput2RateUnit(settingValue);
                }
                else
                {
                    ReadWriteResult.Result = SequenceResultType.False;
                    ReadWriteResult.IsOnlyReaded = true;
                    this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                }
            };
            // The span step has to finish before the rate steps, because ReadPluseOutput2RateValue
            // and WritePluseOutput2RateValue compute with Span_s_Value.
            this.ReadPulseOutput2Select();
        }

        /// <summary>
        /// Reads both rate unit and rate value even though only the unit is written next, because
        /// WritePluseOutput2RateUnit snapshots both from StandardVariables for rollback.
        /// </summary>
        private void ReadPluseOutput2RateUnit(int settingValue)
        {
            List<string> parameters = new List<string>();
            parameters.Add("Pulse output 2 rate unit");
            parameters.Add("Pulse output 2 rate value");

            ReadParameterRequestMessage message = new ReadParameterRequestMessage()
            {
                Parameters = parameters
            };
            List<AdvanceFunctionRequestMessage> messages = new List<AdvanceFunctionRequestMessage>() { message };


            ReadWriteUtility.ReadParameter(messages,
                delegate(bool ret, string error)
                {
                    if (ret)
                    {
                        this.WritePluseOutput2RateUnit(settingValue);
                    }
                    else
                    {
                        ReadWriteResult.Result = SequenceResultType.False;
                        ReadWriteResult.IsOnlyReaded = true;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                }, 3);
        }

        /// <summary>
        /// Overwrites the rate unit with 0x09 whatever its current value is, before the rate value
        /// is checked.
        /// </summary>
        private void WritePluseOutput2RateUnit(int settingValue)
        {
            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(
                delegate(SequenceReadWriteResult retWP)
                {
                    if (retWP.Result == SequenceResultType.True)
                    {
                        // Saves both rate unit and rate value before the unit is written.
                        // WritePluseOutput2RateValue later changes the rate value without a
                        // snapshot of its own, so this is the only saved copy of its earlier
                        // value.
                        this.WritePO2RateUnitToBinaryFile();
                        ReadWriteUtility.WriteParameter("Pulse output 2 rate unit", new BinaryByteArrayValue(new byte[] { 
                        0x09}),
                           delegate(bool ret, string error)
                           {
                               if (ret)
                               {
                                   // The rate value is read again after the unit write instead of
                                   // reusing the earlier read, so the check in the next step uses
                                   // the value read after the unit change.
                                   this.ReadPluseOutput2RateValue(settingValue);
                               }
                               else
                               {
                                   // A failed unit write stops the chain, but the rollback
                                   // snapshot taken just above has already been written.
                                   ReadWriteResult.Result = SequenceResultType.False;
                                   ReadWriteResult.IsOnlyReaded = false;
                                   this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                               }
                           });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        ReadWriteResult.Result = SequenceResultType.Cancel;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                    else
                    {
                        ReadWriteResult.Result = SequenceResultType.False;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                });
        }

        private void ReadPluseOutput2RateValue(int settingValue)
        {
            List<string> parameters = new List<string>();
            parameters.Add("Pulse output 2 rate value");

            ReadParameterRequestMessage message = new ReadParameterRequestMessage()
            {
                Parameters = parameters
            };
            List<AdvanceFunctionRequestMessage> messages = new List<AdvanceFunctionRequestMessage>() { message };


            ReadWriteUtility.ReadParameter(messages,
                delegate(bool ret, string error)
                {
                    if (ret)
                    {
                        DataValue dataValue = DataValueConverter.Convert(
                                  ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse output 2 rate value"),
                                  Datatype.Float);
                        FloatValue floatValue = dataValue as FloatValue;
                        if (floatValue != null)
                        {
                            // Keeps span times rate at or below 2. For example, span 10 and rate
                            // 0.15 give 1.5, so the rate is kept and the test output starts. Span
                            // 10 and rate 0.5 give 5, so WritePluseOutput2RateValue sets the rate
                            // to 1.9 / 10 = 0.19, which makes the product 1.9. A span of 0 makes
                            // the product 0 for any finite rate, so the rate is not rewritten.
                            if (Span_s_Value * floatValue.Value <= 2)
                            {
                                this.StartPO2SettingValue2PPSTestOutput(settingValue);
                            }
                            else
                            {
                                this.WritePluseOutput2RateValue(settingValue);
                            }
                        }
                        else
                        {
                            // A rate value that does not convert to a float ends the chain with
                            // False, after the rate unit has already been written.
                            ReadWriteResult.Result = SequenceResultType.False;
                            ReadWriteResult.IsOnlyReaded = false;
                            this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                        }
                    }
                    else
                    {
                        ReadWriteResult.Result = SequenceResultType.False;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                }, 3);
        }

        /// <summary>
        /// Releases write protection again for this second write; every write in the chain requests
        /// its own release.
        /// </summary>
        private void WritePluseOutput2RateValue(int settingValue)
        {
            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(
                delegate(SequenceReadWriteResult retWP)
                {
                    if (retWP.Result == SequenceResultType.True)
                    {
                        // Sets span times rate to 1.9, under the limit of 2 checked in
                        // ReadPluseOutput2RateValue. With Span_s_Value 0.5, the new rate is 3.8.
                        float flRateValue = 1.9f / Span_s_Value;
                        // The float is written as its four raw IEEE 754 bytes in the machine's
                        // byte order.
                        ReadWriteUtility.WriteParameter("Pulse output 2 rate value", new BinaryByteArrayValue(BitConverter.GetBytes(flRateValue)),
                           delegate(bool ret, string error)
                           {
                               if (ret)
                               {
                                   this.StartPO2SettingValue2PPSTestOutput(settingValue);
                               }
                               else
                               {
                                   ReadWriteResult.Result = SequenceResultType.False;
                                   ReadWriteResult.IsOnlyReaded = false;
                                   this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                               }
                           });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        ReadWriteResult.Result = SequenceResultType.Cancel;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                    else
                    {
                        ReadWriteResult.Result = SequenceResultType.False;
                        ReadWriteResult.IsOnlyReaded = false;
                        this.RaiseReadWriteSequenceCompleted(ReadWriteResult);
                    }
                });
        }

        #endregion

        #region CalculateSpanS

        /// <summary>
        /// Read Pulse output 2 select before calculating SPAN[s]
        /// </summary>
        private void ReadPulseOutput2Select()
        {
            // Only a read failure is raised from here. On success, CalculateSpanS raises
            // CalcutedSpansCompleted itself, either directly or from the span read it starts.
            List<string> parameters = new List<string>();
            parameters.Add("Pulse output 2 select");

            ReadParameterRequestMessage message = new ReadParameterRequestMessage()
            {
                Parameters = parameters
            };
            List<AdvanceFunctionRequestMessage> messages = new List<AdvanceFunctionRequestMessage>() { message };


            ReadWriteUtility.ReadParameter(messages,
                delegate(bool ret, string error)
                {
                    if (ret)
                    {
                        this.CalculateSpanS();
                    }
                    else
                    {
                        this.RaiseCalcutedSpansCompleted(ret);
                    }
                }, 3);
        }

        /// <summary>
        /// Calculated of SPAN[s] value
        /// </summary>
        private void CalculateSpanS()
        {
            // Select values 0 to 5 choose the span source. 0 uses a fixed span of 1 with no
            // further read, 1 and 5 read a single span parameter, and 2, 3 and 4 read a span plus
            // Time unit to convert it. Any other value, or a value that does not convert to a
            // signed byte, matches no branch and raises nothing, so the handler waiting on
            // CalcutedSpansCompleted never runs.
            DataValue dataValue = DataValueConverter.Convert(
                        ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse output 2 select"),
                        Datatype.SignedByte);
            SignedByteValue shortValue = dataValue as SignedByteValue;
            if (shortValue != null && shortValue.Value == 0)
            {
                Span_s_Value = 1;
                this.RaiseCalcutedSpansCompleted(true);
            }
            else if (shortValue != null && shortValue.Value == 1)
            {
                // Velocity flow span uses the single-parameter overload, so no time-unit division
                // is applied to it.
                this.CalcuteDiffTypeFlowSpanS("Velocity flow span");
            }
            else if (shortValue != null && shortValue.Value == 2)
            {
                this.CalcuteDiffTypeFlowSpanS("Volume flow span", "Time unit");
            }
            else if (shortValue != null && shortValue.Value == 3)
            {
                this.CalcuteDiffTypeFlowSpanS("Mass flow span", "Time unit");
            }
            else if (shortValue != null && shortValue.Value == 4)
            {
                this.CalcuteDiffTypeFlowSpanS("Calorie Span", "Time unit");
            }
            else if (shortValue != null && shortValue.Value == 5)
            {
                this.CalcuteDiffTypeFlowSpanS("Flow noise span");
            }
        }

        /// <summary>
        /// Calculated of SPAN[s] 
        /// </summary>
        private void CalcuteDiffTypeFlowSpanS(string flowSpanType)
        {
            // Serves spans that need no time-unit conversion; the float read is stored in
            // Span_s_Value as it is.
            List<string> parameters = new List<string>();
            parameters.Add(flowSpanType);

            ReadParameterRequestMessage message = new ReadParameterRequestMessage()
            {
                Parameters = parameters
            };
            List<AdvanceFunctionRequestMessage> messages = new List<AdvanceFunctionRequestMessage>() { message };


            ReadWriteUtility.ReadParameter(messages,
                delegate(bool ret, string error)
                {
                    if (ret)
                    {
                        DataValue dataValue = DataValueConverter.Convert(
                                  ReadWriteUtility.StandardVariables.GetVariablesValue(flowSpanType),
                                  Datatype.Float);
                        FloatValue floatValue = dataValue as FloatValue;
                        if (floatValue != null)
                        {
                            Span_s_Value = floatValue.Value;
                        }
                    }

                    // Raises the read result even when the value did not convert to a float. In
                    // that case Span_s_Value keeps whatever it held before (0 on a fresh
                    // instance), and the chain continues with that value.
                    this.RaiseCalcutedSpansCompleted(ret);
                }, 3);
        }

        /// <summary>
        /// Calculated of SPAN[s] 
        /// </summary>
        private void CalcuteDiffTypeFlowSpanS(string flowSpanType, string strtTimeUnit)
        {
            // Reads the span and its Time unit in one request so that both are cached for the
            // conversion below.
            List<string> parameters = new List<string>();
            parameters.Add(flowSpanType);
            parameters.Add(strtTimeUnit);
            ReadParameterRequestMessage message = new ReadParameterRequestMessage()
            {
                Parameters = parameters
            };
            List<AdvanceFunctionRequestMessage> messages = new List<AdvanceFunctionRequestMessage>() { message };


            ReadWriteUtility.ReadParameter(messages,
                delegate(bool ret, string error)
                {
                    if (ret)
                    {
                        DataValue floatData = DataValueConverter.Convert(
                                  ReadWriteUtility.StandardVariables.GetVariablesValue(flowSpanType),
                                  Datatype.Float);
                        DataValue tuData = DataValueConverter.Convert(
                                  ReadWriteUtility.StandardVariables.GetVariablesValue(strtTimeUnit),
                                  Datatype.SignedByte);
                        FloatValue floatValue = floatData as FloatValue;
                        SignedByteValue tuValue = tuData as SignedByteValue;
                        // Both values must convert; otherwise Span_s_Value is left unchanged while
                        // the event still reports success. The double returned by
                        // GetSpanSByTimeUnit is narrowed back to float.
                        if (floatValue != null && tuValue != null)
                        {
                            Span_s_Value = (float)this.GetSpanSByTimeUnit(floatValue.Value, tuValue.Value);
                        }
                    }
                    this.RaiseCalcutedSpansCompleted(ret);
                }, 3);
        }

        /// <summary>
        /// Calculates and returns the SPAN[s] value based on the Flow Span value and Time Unit value
        /// </summary>
        private double GetSpanSByTimeUnit(float diffFlowSpan, int timeUnit)
        {
            // Maps Time unit 0 to the span unchanged and 1, 2 and 3 to the span divided by 60,
            // 3600 and 86400. For example, a span of 7200 gives 2.0 with unit 2 and 120 with unit
            // 1. Any other unit returns 0, which later makes span times rate 0 in
            // ReadPluseOutput2RateValue.
            double retSpanS = 0;
            //s
            if (timeUnit == 0)
            {
                retSpanS = diffFlowSpan;
            }
            else if (timeUnit == 1)
            {
                retSpanS = diffFlowSpan / 60;
            }
            else if (timeUnit == 2)
            {
                retSpanS = diffFlowSpan / 3600;
            }
            else if (timeUnit == 3)
            {
                retSpanS = diffFlowSpan / 86400;
            }
            return retSpanS;
        }
        #endregion

        #endregion

        #region Write Parameter to BinaryFile
        /// <summary>
        /// Collects the cached values of the four output-1 parameters that WritePO1SetttingValue
        /// may overwrite and passes them to ParameterRollBackManager. Each cached value is cast
        /// directly to BinaryByteArrayValue, and a VariableDataTypes tag is stored next to each raw
        /// byte array. It must run after the read that filled StandardVariables.
        /// </summary>
        private void WritePO1ParameterToBinaryFile()
        {
            List<VerificationToolRollbackParameter> listRollbackPara = new List<VerificationToolRollbackParameter>() 
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Test release time",
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Test release time")).Value, 
                    ValueType =(int)VariableDataTypes.Binary
                },
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Test mode",
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Test mode")).Value, 
                    ValueType =(int)VariableDataTypes.FloatingPoint2
                },
                new VerificationToolRollbackParameter()
                { 
                    ParameterName = "Pulse status output 1 mod", 
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse status output 1 mod")).Value, 
                    ValueType =(int)VariableDataTypes.Binary
                },
                new VerificationToolRollbackParameter()
                { 
                    ParameterName = "P1 test value", 
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("P1 test value")).Value, 
                    ValueType =(int)VariableDataTypes.Short
                }
            };
            ParameterRollBackManager.Instance.WriteBinaryFile(listRollbackPara);
        }

        /// <summary>
        /// Output-2 counterpart of WritePO1ParameterToBinaryFile for the 100 PPS path, using the
        /// same four type tags.
        /// </summary>
        private void WritePO2SettingValue100PPSParameterToBinaryFile()
        {
            List<VerificationToolRollbackParameter> listRollbackPara = new List<VerificationToolRollbackParameter>() 
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Test release time",
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Test release time")).Value, 
                    ValueType =(int)VariableDataTypes.Binary
                },
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Test mode",
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Test mode")).Value, 
                    ValueType =(int)VariableDataTypes.FloatingPoint2
                },
                new VerificationToolRollbackParameter()
                { 
                    ParameterName = "Pulse status output 2 mod", 
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse status output 2 mod")).Value, 
                    ValueType =(int)VariableDataTypes.Binary
                },
                new VerificationToolRollbackParameter()
                { 
                    ParameterName = "P2 test value", 
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("P2 test value")).Value, 
                    ValueType =(int)VariableDataTypes.Short
                }
            };
            ParameterRollBackManager.Instance.WriteBinaryFile(listRollbackPara);
        }

        /// <summary>
        /// Adds Pulse output 2 width to the 100 PPS list to cover the extra parameter the 2 PPS
        /// write changes. The values come from the read in StartPO2SettingValue2PPSTestOutput.
        /// </summary>
        private void WritePO2SettingValue2PPSParameterToBinaryFile()
        {
            List<VerificationToolRollbackParameter> listRollbackPara = new List<VerificationToolRollbackParameter>() 
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Test release time",
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Test release time")).Value, 
                    ValueType =(int)VariableDataTypes.Binary
                },
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Test mode",
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Test mode")).Value, 
                    ValueType =(int)VariableDataTypes.FloatingPoint2
                },
                new VerificationToolRollbackParameter()
                { 
                    ParameterName = "Pulse status output 2 mod", 
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse status output 2 mod")).Value, 
                    ValueType =(int)VariableDataTypes.Binary
                },
                new VerificationToolRollbackParameter()
                { 
                    ParameterName = "P2 test value", 
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("P2 test value")).Value, 
                    ValueType =(int)VariableDataTypes.Short
                },
                new VerificationToolRollbackParameter()
                { 
                    ParameterName = "Pulse output 2 width", 
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse output 2 width")).Value, 
                    ValueType =(int)VariableDataTypes.Binary
                }
            };
            ParameterRollBackManager.Instance.WriteBinaryFile(listRollbackPara);
        }

        /// <summary>
        /// Snapshots rate unit and rate value together in one WriteBinaryFile call; the rate value
        /// is tagged Float and the unit Binary, though both are read as BinaryByteArrayValue.
        /// </summary>
        private void WritePO2RateUnitToBinaryFile()
        {
            VerificationToolRollbackParameter rateUnitParaModel =
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Pulse output 2 rate unit",
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse output 2 rate unit")).Value,
                    ValueType = (int)VariableDataTypes.Binary
                };
            VerificationToolRollbackParameter rateValuePara =
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Pulse output 2 rate value",
                    Value = ((BinaryByteArrayValue)ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse output 2 rate value")).Value,
                    ValueType = (int)VariableDataTypes.Float
                };
            List<VerificationToolRollbackParameter> paras = new List<VerificationToolRollbackParameter>();
            paras.Add(rateUnitParaModel);
            paras.Add(rateValuePara);
            ParameterRollBackManager.Instance.WriteBinaryFile(paras);
        }
        #endregion
    }
}
