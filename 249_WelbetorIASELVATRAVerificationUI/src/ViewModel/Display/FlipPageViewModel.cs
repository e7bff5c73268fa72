/*
 * Drives the LCD test patterns of the display check and the device sequences behind them. Clicking
 * one of the five indicators selects test 1 to 5 and starts a repeat worker, whose callbacks
 * create a DisplaySequence and start that test on the device. Stopping, from either the stop
 * command or the owning page, cancels a busy worker and stores a callback; when the worker reports
 * cancellation, a stop sequence is sent and the callback runs only if that sequence succeeds.
 * Context.FunctionClosing is replaced in each phase, and functionClose decides which error message
 * is shown when a sequence fails.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Display
{
    public class FlipPageViewModel : DataErrorInfoObject
    {
        VerificationFunctionContext functionContext;

        Wizard currentWizard;

        private RelayCommand stopTestCommand;

        /// <summary>
        /// Backs the stop command's CanExecute; it is set when a test starts and cleared when the
        /// stop command runs.
        /// </summary>
        bool isStopTestEnable;

        List<DisplayActionItem> pageIndicators;
        DisplayActionItem selectedPage;

        /// <summary>
        /// Created lazily by ExecuteRepeatTestWorker, which also wires its callbacks, so it is read
        /// through that property.
        /// </summary>
        internal ExecuteRepeatActionWorker executeRepeatTestWorker;

        /// <summary>
        /// Holds whichever sequence was created last, by InitializeWriteSettingValue or by
        /// SetDeviceToStopTest.
        /// </summary>
        DisplaySequence dispalySequence = null;
        /// <summary>
        /// Set when the function closes while the test worker runs; it selects the close-app error
        /// message afterwards.
        /// </summary>
        bool functionClose;

        /// <summary>
        /// Pending stop callback, set by GoToStopTest and run after the device stop sequence
        /// succeeds; each new stop request on a busy worker overwrites it.
        /// </summary>
        Action OnTestStopped;

        /// <summary>
        /// Builds the five test indicators, IDs 1 to 5, each paired with its label and LCD image.
        /// </summary>
        public FlipPageViewModel(VerificationFunctionContext funcContext)
        {
            functionContext = funcContext;

            //List of Flip page action items
            PageIndicators = new List<DisplayActionItem>
                                 {
                                      new DisplayActionItem()
                                                    {
                                                        ID = 1,
                                                        Label = Verification.Resources.Resources.Label_Start_Test_1,
                                                        PageSource = "/Welbetor.IA.YEW.Verification.Resources;component/LCD1.png",
                                                        CommandAction = (P) =>
                                                                    {
                                                                        // Selects a new item carrying the same ID, label and
                                                                        // image rather than the list entry itself; its ID is
                                                                        // the test number later passed to StartTest.
                                                                        this.SelectedPage = new DisplayActionItem()
                                                                        {
                                                                            ID = 1,
                                                                            Label = Verification.Resources.Resources.Label_Start_Test_1,
                                                                            PageSource ="/Welbetor.IA.YEW.Verification.Resources;component/LCD1.png"
                                                                        };
                                                                        this.RefreshPageIndicators();
                                                                        // The start comes after the selection because the
                                                                        // worker's run step reads SelectedPage.ID.
                                                                        this.AsyncStartLCDTestWorker();
                                                                    }
                                                    },

                                        new DisplayActionItem()
                                                    {
                                                        ID = 2,
                                                        Label = Verification.Resources.Resources.Label_Start_Test_2,
                                                        PageSource = "/Welbetor.IA.YEW.Verification.Resources;component/LCD2.png",
                                                        CommandAction = (P) =>
                                                                    {
                                                                        this.SelectedPage = new DisplayActionItem()
                                                                        {
                                                                            ID = 2,
                                                                            Label = Verification.Resources.Resources.Label_Start_Test_2,
                                                                            PageSource = "/Welbetor.IA.YEW.Verification.Resources;component/LCD2.png"
                                                                        };
                                                                        this.RefreshPageIndicators();
                                                                        this.AsyncStartLCDTestWorker();
                                                                    }
                                                    },
                                        new DisplayActionItem()
                                                    {
                                                        ID = 3,
                                                        Label = Verification.Resources.Resources.Label_Start_Test_3,
                                                        PageSource = "/Welbetor.IA.YEW.Verification.Resources;component/LCD3.png",
                                                        CommandAction = (P) =>
                                                                    {
                                                                        this.SelectedPage = new DisplayActionItem()
                                                                        {
                                                                            ID = 3,
                                                                            Label = Verification.Resources.Resources.Label_Start_Test_3,
                                                                            PageSource ="/Welbetor.IA.YEW.Verification.Resources;component/LCD3.png"
                                                                        };
                                                                        this.RefreshPageIndicators();
                                                                        this.AsyncStartLCDTestWorker();
                                                                    }
                                                    },
                                        new DisplayActionItem()
                                                    {
                                                        ID = 4,
                                                        Label = Verification.Resources.Resources.Label_Start_Test_4,
                                                        PageSource = "/Welbetor.IA.YEW.Verification.Resources;component/LCD4.png",
                                                        CommandAction = (P) =>
                                                                    {
                                                                        this.SelectedPage = new DisplayActionItem()
                                                                        {
                                                                            ID = 4,
                                                                            Label = Verification.Resources.Resources.Label_Start_Test_4,
                                                                            PageSource ="/Welbetor.IA.YEW.Verification.Resources;component/LCD4.png"
                                                                        };
                                                                        this.RefreshPageIndicators();
                                                                        this.AsyncStartLCDTestWorker();
                                                                    }
                                                    },            
                                        new DisplayActionItem()
                                                    {
                                                        ID = 5,
                                                        Label = Verification.Resources.Resources.Label_Start_Test_5,
                                                        PageSource = "/Welbetor.IA.YEW.Verification.Resources;component/LCD5.png",
                                                        CommandAction = (P) =>
                                                                    {
                                                                        this.SelectedPage = new DisplayActionItem()
                                                                        {
                                                                            ID = 5,
                                                                            Label = Verification.Resources.Resources.Label_Start_Test_5,
                                                                            PageSource = "/Welbetor.IA.YEW.Verification.Resources;component/LCD5.png"
                                                                        };
                                                                        this.RefreshPageIndicators();
                                                                        this.AsyncStartLCDTestWorker();
                                                                    }
                                                    }                                                                                                                    
                                };

            // ID 0 marks the idle state, with the plain LCD image and no label; it is not one of
            // the five test indicators.
            this.SelectedPage = new DisplayActionItem() { ID = 0,PageSource = "/Welbetor.IA.YEW.Verification.Resources;component/LCD.png"};
        }

        /// <summary>
        /// Current Funtion context
        /// </summary>
        public VerificationFunctionContext Context
        {
            get { return functionContext; }
        }

        /// <summary>
        /// Reference to current wizard
        /// </summary>
        public Wizard CurrentWizard
        {
            // Passed to ShowExceptionProcess when a sequence fails; it is set by the owning page.
            get
            {
                return currentWizard;
            }

            set
            {
                currentWizard = value;
            }
        }

        // Stop test command
        public ICommand StopTestCommand
        {
            get
            {
                if (stopTestCommand == null)
                {
                    stopTestCommand = new RelayCommand(
                        p => this.OnStopTestCommand(p), p => this.OnCanStopTestCommand(p));
                }
                return stopTestCommand;
            }
        }

        private bool OnCanStopTestCommand(object p)
        {
            return this.IsStopTestEnable;
        }


        /// <summary>
        /// The setter raises a change on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsStopTestEnable
        {
            get
            {
                return isStopTestEnable;
            }

            set
            {
                isStopTestEnable = value;
                this.RaisePropertyChanged("IsStopTestEnable");
            }
        }

        private void OnStopTestCommand(object p)
        {
            // CanExecute turns false before the stop begins; ID 6 then marks the stopped state,
            // shown with the plain LCD image.
            this.IsStopTestEnable = false;
            this.SelectedPage = new DisplayActionItem() { ID = 6, Label = Verification.Resources.Resources.Label_Stop_Test, PageSource = "/Welbetor.IA.YEW.Verification.Resources;component/LCD.png" };
            this.RefreshPageIndicators();

            // The empty callback means a successful stop only resets the device; if the worker is
            // still busy, it also replaces any callback stored by an earlier stop request.
            GoToStopTest(() => 
            { 
            });
        }

        /// <summary>
        /// List&lt;T&gt; raises no collection events, so a new list instance is built and assigned,
        /// and the setter's change notification makes bindings read the items again. The old list
        /// is emptied afterwards.
        /// </summary>
        private void RefreshPageIndicators()
        {
            List<DisplayActionItem> differentPageIndicator = new List<DisplayActionItem>();
            foreach (var item in this.PageIndicators)
            {
                differentPageIndicator.Add(item);
            }
            this.PageIndicators.Clear();
            this.PageIndicators = differentPageIndicator;
        }

        /// <summary>
        /// PageIndicators collections
        /// </summary>
        public List<DisplayActionItem> PageIndicators
        {
            get
            {
                if (pageIndicators == null)
                {
                    pageIndicators = new List<DisplayActionItem>();
                }                
                return pageIndicators;
            }

            set
            {
                pageIndicators = value;
                this.RaisePropertyChanged("PageIndicators");
            }
        }

        /// <summary>
        /// Selected Action item
        /// </summary>
        public DisplayActionItem SelectedPage
        {
            get
            {
                // Never returns null; an empty item with the default ID 0 is created on demand.
                if (selectedPage == null)
                {
                    selectedPage = new DisplayActionItem();
                }
                return selectedPage;
            }
            set
            {
                selectedPage = value;
                this.RaisePropertyChanged("SelectedPage");
            }
        }

        /// <summary>
        /// Start the lcd animation worker
        /// </summary>
        public void AsyncStartLCDTestWorker()
        {
            // Enables the stop command before the worker starts.
            this.IsStopTestEnable = true;
            
            //Will invoke ExecuteRepeatActionOnetime is call back method
            this.ExecuteRepeatTestWorker.StartWriteSettingValue();           
        }

        public void  AsyncStopLCDTestWorker(Action callback)
        {
            // Public entry used by the owning page; the callback runs at once when no test is
            // running, and otherwise only after the device confirms the stop.
            this.GoToStopTest(callback);
        }

        internal ExecuteRepeatActionWorker ExecuteRepeatTestWorker
        {
            get
            {
                // Created on first use, which also happens when GoToStopTest checks IsWorkerBusy;
                // the methods below are assigned to InitializeRepeatAction,
                // ExecuteRepeatActionOneTime and RepeatTestWorkerCompleted.
                if (executeRepeatTestWorker == null)
                {
                    executeRepeatTestWorker = new ExecuteRepeatActionWorker(this.Context);
                    executeRepeatTestWorker.InitializeRepeatAction = InitializeWriteSettingValue;
                    executeRepeatTestWorker.ExecuteRepeatActionOneTime = WriteSetttingValue;
                    executeRepeatTestWorker.RepeatTestWorkerCompleted = OnWriteSettingValueCompleted;                   

                }
                return executeRepeatTestWorker;
            }
        }


        private void SaveCurrentResult()
        {

        }     

        private void ResetCurrentValue()
        {
            
        }

        #region LCD Test

        private void InitializeWriteSettingValue()
        {
            // A new sequence is created on each worker start, so handlers from an earlier run or
            // stop are not reused.
            dispalySequence = new DisplaySequence(this.Context);

            // IsBusy is set here and cleared either in OnWriteSettingValueCompleted or in the stop
            // sequence's completion handler.
            Context.IsBusy = true;

            // While the test runs, closing the function records the close and cancels the worker;
            // that cancellation then leads to the stop sequence in OnWriteSettingValueCompleted.
            Context.FunctionClosing = (sc, ec) =>
            {
                this.functionClose = true;

                this.ExecuteRepeatTestWorker.CancelWorker();
                
            };
        }

        /// <summary>
        /// Each path calls callback once: from the sequence's completion handler when a sequence
        /// exists, and otherwise immediately.
        /// </summary>
        private void WriteSetttingValue(Action<RepeatActionEventArgs> callback)
        {
            if (dispalySequence != null)
            {
                // The handler is set before StartTest so that the completion is not missed; it
                // ends the UI busy state before reporting to the worker.
                dispalySequence.ReadWriteSequenceCompleted = (s1, e1) =>
                {
                    this.Context.EndUIBusy();

                    // True maps to success; Cancel and any other result, such as False, count as
                    // cancelled, so the worker receives false.
                    bool cancelled = false;
                    if (e1.Result == SequenceResultType.True)
                    {
                        cancelled = false;
                    }
                    else if (e1.Result == SequenceResultType.Cancel)
                    {
                        cancelled = true;
                    }
                    else
                    {
                        cancelled = true;
                    }

                    callback(new RepeatActionEventArgs(!cancelled));
                };

                if (SelectedPage != null)
                {
                    dispalySequence.StartTest(SelectedPage.ID);
                }
                Context.StartUIBusy();
               
                return;
            }
            // With no sequence created, the step reports success without touching the device.
            callback(new RepeatActionEventArgs(true));
        }

        /// <summary>
        /// Puts the device into its stop state with a new sequence and runs callback only after the
        /// device confirms; a null callback is allowed.
        /// </summary>
        private void SetDeviceToStopTest(Action callback)
        {
            Context.StartUIBusy();
            Context.IsBusy = true;

            // Starts from the field, so a close that cancelled the worker is kept; a close during
            // the stop sequence only affects this stop sequence's error handling.
            bool functionClose = this.functionClose;
            // The stop phase installs its own closing handler, which only marks the local flag, so
            // a close during the stop does not cancel the worker again.
            Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;

            };

            // A fresh sequence replaces the test sequence, so its handler is the only one
            // receiving the stop result.
            dispalySequence = new DisplaySequence(this.Context);
            dispalySequence.ReadWriteSequenceCompleted = (s1, e1) =>
            {
                this.Context.EndUIBusy();

                Context.IsBusy = false;
                // A False or Cancel result shows an error, the close-app variant when the function
                // is closing, and the stop callback then does not run. Any other result runs the
                // callback, for example the save queued by Done.
                if (e1.Result == SequenceResultType.False || e1.Result == SequenceResultType.Cancel)
                {
                    if (functionClose)
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(Context);
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcess(Context, CurrentWizard);
                    }
                }
                else if (callback != null)
                {
                    callback();
                }
            };

            //Set device for stop condition       
            dispalySequence.STopTest();
        }

        private void OnWriteSettingValueCompleted(RepeatActionResultArgs args)
        {
            // A cancelled worker comes from GoToStopTest or a function close; either way the
            // device is put in its stop state and the pending callback is passed on.
            if (args.Cancelled)
            {
                SetDeviceToStopTest(this.OnTestStopped);
                return;
            }

            // Any completion that is not a cancellation clears the busy flag and shows an error
            // message, using the close-app variant when functionClose is set.
            Context.IsBusy = false;
            if (functionClose)
            {
                ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(Context);
                return;
            }

            ConnectionErrorMessageUtility.ShowExceptionProcess(Context, CurrentWizard);

        }

        private void GoToStopTest(Action callback)
        {
            // Example: pressing Done during a running test stores the save as OnTestStopped and
            // cancels the worker, and the save runs after the stop sequence succeeds. Pressed
            // while idle, the save runs here at once and no stop sequence is sent.
            if (this.ExecuteRepeatTestWorker.IsWorkerBusy())
            {
                OnTestStopped = callback;
                this.ExecuteRepeatTestWorker.CancelWorker();
            }
            else if (callback != null)
            {
                callback();
            }
        }
    }
    #endregion
}
