/*
 * Runs the device display test. It can check whether the "Display test" parameter reads
 * successfully, start one of five display patterns, stop the test, or write the stop value
 * straight through a caller's callback. Start and stop build an ActionSequence made of the base
 * class's WritePreOperations followed by one display-test write. Failures go to
 * ReadWriteSequenceFailed, and success raises True through RaiseReadWriteSequenceCompleted. Every
 * write funnels into WriteDisplayTest. It sends the chosen EnumDisplayTestType for "Display test"
 * and translates the utility's error into an ExecuteActionCallbackArgs that flags only
 * communication errors. ReadDisplayTest reports separately through ReadDisplayTestCompleted and
 * sets IsDisplayExecutingMode.
 */
using System;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// Represents Display sequence.
    /// </summary>
    public class DisplaySequence : CommonBaseSequence
    {
        /// <summary>
        /// Event for display test read finished.
        /// </summary>
        public event EventHandler<SequenceCompletedEventArgs<bool>> ReadDisplayTestCompleted;
        /// <summary>
        /// Becomes true after any successful ReadDisplayTest. Only the success of the read matters;
        /// the value read is not inspected.
        /// </summary>
        public bool IsDisplayExecutingMode = false;

        public DisplaySequence(VerificationFunctionContext functionContext)
            : base(functionContext)
        {
        }

        /// <summary>
        /// Carries only the read's success flag. With no subscriber the result is dropped.
        /// </summary>
        private void RaiseReadDisplayTestCompleted(bool result)
        {
            if (ReadDisplayTestCompleted != null)
            {
                this.ReadDisplayTestCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }
        /// <summary>
        /// read display test
        /// </summary>
        public void ReadDisplayTest()
        {
            System.Collections.Generic.List<string> dispalyTest = new System.Collections.Generic.List<string>();
            dispalyTest.Add("Display test");
            Datatypes.VFMessage.ReadVFParameterRequestMessage requestItem = new Datatypes.VFMessage.ReadVFParameterRequestMessage()
            {
                Parameters = dispalyTest
            };
            System.Collections.Generic.List<Datatypes.VFMessage.ReadVFParameterRequestMessage> requests = new System.Collections.Generic.List<Datatypes.VFMessage.ReadVFParameterRequestMessage>() { requestItem };
            // Success alone sets the flag and the returned parameter value is never looked at, so
            // a readable display test parameter counts as executing mode.
            this.ReadWriteUtility.ReadVFParameter(requests, (ret, error) =>
            {
                if (ret)
                {
                    IsDisplayExecutingMode = true;
                }
                // Raised for both outcomes, after the flag is set, so handlers see the updated
                // value.
                this.RaiseReadDisplayTestCompleted(ret);
            }, 3);
        }

        /// <summary>
        /// Gets ReadWrite Utilty.
        /// </summary>
        public ReadWriteUtility ReadWriteUtility
        {
            get
            {
                return this.FunctionContext.ReadWriteUtility;
            }
        }

        /// <summary>
        /// start test without read
        /// </summary>
        /// <param name="selectedPattern">Selected Pattern</param>
        public void StartTest(uint selectedPattern)
        {
            // Pattern numbers map as follows: 1 is All_On, 2 is All_Off, 3 is Only_Numeric, 4 is
            // Only_Unit and 5 is Only_Icon. Any other value, including 0, starts nothing and
            // raises no event.
            switch (selectedPattern)
            {
                case 1:
                    StartDisplayTesPattern1();
                    break; 
                case 2:
                    StartDisplayTesPattern2();
                    break;
                case 3:
                    StartDisplayTesPattern3();
                    break;
                case 4:
                    StartDisplayTesPattern4();
                    break;
                case 5:
                    StartDisplayTesPattern5();
                    break;
            }
        }

        /// <summary>
        /// Stop Display Test.
        /// </summary>
        public void STopTest()
        {
            // Writes DisplayTestType_Not_Execute after the pre-operations. Unlike
            // InterruptDisplayTest, this goes through a sequence and raises
            // ReadWriteSequenceCompleted with True on success.
            ActionSequence sequence = new ActionSequence();
            sequence.ActItems.AddRange(this.WritePreOperations);
            sequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteDisplayTestNotExecute,
                FailedAct = ReadWriteSequenceFailed
            });
            sequence.OnSuccessCompleted = this.ReadWriteSequenceSucceed;
            sequence.Execute();
        }

        /// <summary>
        /// Start Display Test Pattern 1.
        /// </summary>
        public void StartDisplayTesPattern1()
        {
            // Each StartDisplayTesPatternN builds a fresh sequence of the same shape. The only
            // difference between them is which pattern write they queue.
            ActionSequence sequence = new ActionSequence();
            sequence.ActItems.AddRange(this.WritePreOperations);
            sequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteDisplayTestPatter1,
                FailedAct = ReadWriteSequenceFailed
            });
            sequence.OnSuccessCompleted = this.ReadWriteSequenceSucceed;
            sequence.Execute();
        }
        
        /// <summary>
        /// Start Display Test Pattern 2.
        /// </summary>
        public void StartDisplayTesPattern2()
        {
            ActionSequence sequence = new ActionSequence();
            sequence.ActItems.AddRange(this.WritePreOperations);
            sequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteDisplayTestPatter2,
                FailedAct = ReadWriteSequenceFailed
            });
            sequence.OnSuccessCompleted = this.ReadWriteSequenceSucceed;
            sequence.Execute();
        }

        /// <summary>
        /// Start Display Test Pattern 3.
        /// </summary>
        public void StartDisplayTesPattern3()
        {
            ActionSequence sequence = new ActionSequence();
            sequence.ActItems.AddRange(this.WritePreOperations);
            sequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteDisplayTestPatter3,
                FailedAct = ReadWriteSequenceFailed
            });
            sequence.OnSuccessCompleted = this.ReadWriteSequenceSucceed;
            sequence.Execute();
        }
        
        /// <summary>
        /// Start Display Test Pattern 4.
        /// </summary>
        public void StartDisplayTesPattern4()
        {
            ActionSequence sequence = new ActionSequence();
            sequence.ActItems.AddRange(this.WritePreOperations);
            sequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteDisplayTestPatter4,
                FailedAct = ReadWriteSequenceFailed
            });
            sequence.OnSuccessCompleted = this.ReadWriteSequenceSucceed;
            sequence.Execute();
        }
        
        /// <summary>
        /// Start Display Test Pattern 5.
        /// </summary>
        public void StartDisplayTesPattern5()
        {
            ActionSequence sequence = new ActionSequence();
            sequence.ActItems.AddRange(this.WritePreOperations);
            sequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteDisplayTestPatter5,
                FailedAct = ReadWriteSequenceFailed
            });
            sequence.OnSuccessCompleted = this.ReadWriteSequenceSucceed;
            sequence.Execute();
        }

        private void WriteDisplayTestAuto(ExecuteActionCallback onSet)
        {
            WriteDisplayTest(EnumDisplayTestType.DisplayTestType_Execute, onSet);
        }

        private void WriteDisplayTestNotExecute(ExecuteActionCallback onSet)
        {
            WriteDisplayTest(EnumDisplayTestType.DisplayTestType_Not_Execute, onSet);
        }

        private void WriteDisplayTestPatter1(ExecuteActionCallback onSet)
        {
            WriteDisplayTest(EnumDisplayTestType.DisplayTestType_All_On, onSet);
        }

        private void WriteDisplayTestPatter2(ExecuteActionCallback onSet)
        {
            WriteDisplayTest(EnumDisplayTestType.DisplayTestType_All_Off, onSet);
        }

        private void WriteDisplayTestPatter3(ExecuteActionCallback onSet)
        {
            WriteDisplayTest(EnumDisplayTestType.DisplayTestType_Only_Numeric, onSet);
        }

        private void WriteDisplayTestPatter4(ExecuteActionCallback onSet)
        {
            WriteDisplayTest(EnumDisplayTestType.DisplayTestType_Only_Unit, onSet);
        }

        private void WriteDisplayTestPatter5(ExecuteActionCallback onSet)
        {
            WriteDisplayTest(EnumDisplayTestType.DisplayTestType_Only_Icon, onSet);
        }

        /// <summary>
        /// Start Display Test
        /// </summary>
        /// <param name="displayType">Display test type.</param>
        /// <param name="onWriteResult">onWrite result.</param>
        private void WriteDisplayTest(EnumDisplayTestType displayType, ExecuteActionCallback onWriteResult)
        {
            // The parameter name is the same one ReadDisplayTest reads, so both operate on one
            // device parameter.
            this.ReadWriteUtility.WriteDisplayTest("Display test", displayType, (retResult, error) =>
            {
                // A fresh args object is built for every reply, so the callback never sees flags
                // left over from an earlier write.
                ExecuteActionCallbackArgs errorRsalut = new ExecuteActionCallbackArgs();
                if (error != null)
                {
                    // Only a CommunicationError sets the flag; any other error kind leaves
                    // HasCommunicatinError false. retResult is passed through unchanged either
                    // way.
                    errorRsalut.HasCommunicatinError = error.ErrorInfo.Error == Device.AdvFunc.Datatypes.Parameters.DataAccessError.CommunicationError;
                }
                else
                {
                    errorRsalut.HasCommunicatinError = false;
                }

                // A null callback is allowed. In that case the write still goes out and its reply
                // is discarded.
                if (onWriteResult != null)
                {
                    onWriteResult(retResult, errorRsalut);
                }
            });
        }

        /// <summary>
        /// interrupt Display Test
        /// </summary>
        /// <param name="onWriteResult">onWrite result.</param>
        public void InterruptDisplayTest(ExecuteActionCallback onWriteResult)
        {
            // Skips WritePreOperations and the ActionSequence, so no ReadWriteSequenceCompleted is
            // raised. The outcome reaches only the supplied callback.
            this.WriteDisplayTest(EnumDisplayTestType.DisplayTestType_Not_Execute, onWriteResult);
        }

        /// <summary>
        /// Raise event when Sequence succeed.
        /// </summary>
        private void ReadWriteSequenceSucceed()
        {
            // Used as OnSuccessCompleted by every sequence in this class. Failures go to
            // ReadWriteSequenceFailed instead.
            this.RaiseReadWriteSequenceCompleted(SequenceResultType.True);
        }
    }
}
