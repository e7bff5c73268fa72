/*
 * Supplies wizard pages for verifying a transmitter's analog output at five points, 0, 25, 50, 75
 * and 100 percent, plus connection, setup and completion pages. CreatePage casts an integer page
 * id to TransmitterSteps and builds the matching view model. Each output point gets a result page,
 * a set-output-knob page, a verifying page and a completed page, all tied to the same result
 * entry. Those entries are looked up by resource name in the shared VerificationToolResult's
 * Transmitter1 result list, so that list must be filled before pages for them are built. PageNames
 * gives nine step labels, built once and cached.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter
{
    /// <summary>
    /// TransmitterWizard
    /// </summary>
    public class TransmitterWizard : IWizardPageProvider
    {
        /// <summary>
        /// Holds the output type passed to the constructor.
        /// </summary>
        private AOTypes AOName;
        /// <summary>
        /// Null until PageNames is first read, then holds the cached label list.
        /// </summary>
        private List<string> pageNames;

        /// <summary>
        /// the transmitter0 verification result.
        /// </summary>
        public AnalogOutputItemResult AO_0
        {
            get
            {
                // Each read searches the shared list again; List.Find returns null when no entry
                // has this name, so CreatePage would throw NullReferenceException when it reads
                // SettingValue of a missing result.
                return this.TransmitterResults.Find(p => p.Name == Resources.Resources.Tramsmitter_Result_Name_0);
            }
        }

        /// <summary>
        /// the transmitter25 verification result.
        /// </summary>
        public AnalogOutputItemResult AO_25
        {
            get
            {
                // Same lookup as AO_0, keyed by the Tramsmitter_Result_Name_25 resource; repeated
                // reads in one page initializer find the same entry as long as the list is
                // unchanged.
                return this.TransmitterResults.Find(p => p.Name == Resources.Resources.Tramsmitter_Result_Name_25);
            }
        }

        /// <summary>
        /// the transmitter50 verification result.
        /// </summary>
        public AnalogOutputItemResult AO_50
        {
            get
            {
                // Same lookup, keyed by the Tramsmitter_Result_Name_50 resource.
                return this.TransmitterResults.Find(p => p.Name == Resources.Resources.Tramsmitter_Result_Name_50);
            }
        }

        /// <summary>
        /// the transmitter75 verification result.
        /// </summary>
        public AnalogOutputItemResult AO_75
        {
            get
            {
                // Same lookup, keyed by the Tramsmitter_Result_Name_75 resource.
                return this.TransmitterResults.Find(p => p.Name == Resources.Resources.Tramsmitter_Result_Name_75);
            }
        }

        /// <summary>
        /// the transmitter100 verification result.
        /// </summary>
        public AnalogOutputItemResult AO_100
        {
            get
            {
                // Same lookup, keyed by the Tramsmitter_Result_Name_100 resource; the Completed
                // page also depends on this entry.
                return this.TransmitterResults.Find(p => p.Name == Resources.Resources.Tramsmitter_Result_Name_100);
            }
        }

        /// <summary>
        /// Gets the transmitter results.
        /// </summary>
        /// <value>
        /// The transmitter results.
        /// </value>
        public List<AnalogOutputItemResult> TransmitterResults
        {
            get
            {
                // Not cached: returns whatever list the shared result singleton holds at the time,
                // so results added or replaced there are seen by the next AO lookup, and changes
                // made through this list are made to the shared results.
                return VerificationToolResult.Instance.Transmitter1VerificationResult.Results;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransmitterWizard" /> class.
        /// </summary>
        /// <param name="slectedAOType">Type of the slected AO.</param>
        public TransmitterWizard(AOTypes slectedAOType)
        {
            // Only stores the type; pages are created later, on demand, through CreatePage.
            AOName = slectedAOType;
        }

        #region IWizardPageProvider Members

        /// <summary>
        /// create one new page according to the page id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="wizard">The wizard.</param>
        /// <returns></returns>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // The cast does not check the value; an id outside the enum's named values matches no
            // case below.
            TransmitterSteps stepid = (TransmitterSteps)id;
            // Stays null for an id that no case handles, and that null is what CreatePage returns.
            IWizardPage page = null;
            switch (stepid)
            {
                // Step 1:
                case TransmitterSteps.Connection:
                    {
                        // The setup steps, connection, function switch and span, take only the
                        // wizard and id and need no transmitter result.
                        page = new ConnectionViewModel(wizard, id);
                        break;
                    }
                // Step 1.5:
                case TransmitterSteps.SetFunctionSwitch:
                    {
                        page = new SetFunctionSwitchViewModel(wizard, id);
                        break;
                    }
                // Step 1.6:
                case TransmitterSteps.SetAm012Span:
                    {
                        page = new SetAM012SpanViewModel(wizard, id);
                        break;
                    }
                // Step VF AO_0 - 2
                case TransmitterSteps.VerificationResultOutputKnob0:
                    {
                        // The result page for a point gets the entry's setting value as its target
                        // and the entry's name as TargetValue; both are read from the entry found
                        // by name.
                        page = new VerificationResultViewModel(wizard, id)
                        {
                            TargetSettingValue = this.AO_0.SettingValue,
                            TargetValue = AO_0.Name,
                        };
                        break;
                    }
                // Step VF AO_0 - 3
                case TransmitterSteps.VerificationSetOutputKnob0:
                    {
                        // The knob page gets the found entry as AO together with its setting value
                        // as the target, so it can show and work with that output point.
                        page = new SetOutputKnobViewModel(wizard, id)
                        {
                            AO = this.AO_0,
                            TargetSettingValue = this.AO_0.SettingValue,
                        };
                        break;
                    }
                // Step VF AO_0 - 4
                case TransmitterSteps.VerificatingOutputKnob0:
                    {
                        // The verifying page uses the base VerificatingViewModel, not a subclass
                        // such as the no-flow variant, and needs only the entry.
                        page = new VerificatingViewModel(wizard, id)
                        {
                            AO = this.AO_0
                        };
                        break;
                    }
                // Step VF AO_0 - 5
                case TransmitterSteps.VerificationCompletedOutputKnob0:
                    {
                        // The completed page receives the same entry through TransmitterResult, so
                        // all four pages of one point refer to one result.
                        page = new VerificationCompletedViewModel(wizard, id)
                        {
                            TransmitterResult = this.AO_0
                        };
                        break;
                    }
                // Step VF AO_25 - 2
                case TransmitterSteps.VerificationResultOutputKnob25:
                    {
                        // Steps 2 to 5 repeat for the 25 percent point with the same page types;
                        // only the entry looked up changes.
                        page = new VerificationResultViewModel(wizard, id)
                        {
                            TargetSettingValue = this.AO_25.SettingValue,
                            TargetValue = AO_25.Name,
                        };
                        break;
                    }
                // Step VF AO_25 - 3
                case TransmitterSteps.VerificationSetOutputKnob25:
                    {
                        page = new SetOutputKnobViewModel(wizard, id)
                        {
                            AO = this.AO_25,
                            TargetSettingValue = this.AO_25.SettingValue,
                        };
                        break;
                    }
                // Step VF AO_25 - 4
                case TransmitterSteps.VerificatingOutputKnob25:
                    {
                        page = new VerificatingViewModel(wizard, id)
                        {
                            AO = this.AO_25
                        };
                        break;
                    }
                // Step VF AO_25 - 5
                case TransmitterSteps.VerificationCompletedOutputKnob25:
                    {
                        page = new VerificationCompletedViewModel(wizard, id)
                        {
                            TransmitterResult = this.AO_25
                        };
                        break;
                    }
                // Step VF AO_50 - 2
                case TransmitterSteps.VerificationResultOutputKnob50:
                    {
                        // Same four-page pattern for the 50 percent point.
                        page = new VerificationResultViewModel(wizard, id)
                        {
                            TargetSettingValue = this.AO_50.SettingValue,
                            TargetValue = AO_50.Name,
                        };
                        break;
                    }
                // Step VF AO_50 - 3
                case TransmitterSteps.VerificationSetOutputKnob50:
                    {
                        page = new SetOutputKnobViewModel(wizard, id)
                        {
                            AO = this.AO_50,
                            TargetSettingValue = this.AO_50.SettingValue,
                        };
                        break;
                    }
                // Step VF AO_50 - 4
                case TransmitterSteps.VerificatingOutputKnob50:
                    {
                        page = new VerificatingViewModel(wizard, id)
                        {
                            AO = this.AO_50
                        };
                        break;
                    }
                // Step VF AO_50 - 5
                case TransmitterSteps.VerificationCompletedOutputKnob50:
                    {
                        page = new VerificationCompletedViewModel(wizard, id)
                        {
                            TransmitterResult = this.AO_50
                        };
                        break;
                    }
                // Step VF AO_75 - 2
                case TransmitterSteps.VerificationResultOutputKnob75:
                    {
                        // Same four-page pattern for the 75 percent point.
                        page = new VerificationResultViewModel(wizard, id)
                        {
                            TargetSettingValue = this.AO_75.SettingValue,
                            TargetValue = AO_75.Name,
                        };
                        break;
                    }
                // Step VF AO_75 - 3
                case TransmitterSteps.VerificationSetOutputKnob75:
                    {
                        page = new SetOutputKnobViewModel(wizard, id)
                        {
                            AO = this.AO_75,
                            TargetSettingValue = this.AO_75.SettingValue,
                        };
                        break;
                    }
                // Step VF AO_75 - 4
                case TransmitterSteps.VerificatingOutputKnob75:
                    {
                        page = new VerificatingViewModel(wizard, id)
                        {
                            AO = this.AO_75
                        };
                        break;
                    }
                // Step VF AO_75 - 5
                case TransmitterSteps.VerificationCompletedOutputKnob75:
                    {
                        page = new VerificationCompletedViewModel(wizard, id)
                        {
                            TransmitterResult = this.AO_75
                        };
                        break;
                    }
                // Step VF AO_100 - 2
                case TransmitterSteps.VerificationResultOutputKnob100:
                    {
                        // Same four-page pattern for the 100 percent point.
                        page = new VerificationResultViewModel(wizard, id)
                        {
                            TargetSettingValue = this.AO_100.SettingValue,
                            TargetValue = AO_100.Name,
                        };
                        break;
                    }
                // Step VF AO_100 - 3
                case TransmitterSteps.VerificationSetOutputKnob100:
                    {
                        page = new SetOutputKnobViewModel(wizard, id)
                        {
                            AO = this.AO_100,
                            TargetSettingValue = this.AO_100.SettingValue,
                        };
                        break;
                    }
                // Step VF AO_100 - 4
                case TransmitterSteps.VerificatingOutputKnob100:
                    {
                        page = new VerificatingViewModel(wizard, id)
                        {
                            AO = this.AO_100
                        };
                        break;
                    }
                // Step VF AO_100 - 5
                case TransmitterSteps.VerificationCompletedOutputKnob100:
                    {
                        page = new VerificationCompletedViewModel(wizard, id)
                        {
                            TransmitterResult = this.AO_100
                        };
                        break;
                    }
                case TransmitterSteps.Completed:
                    {
                        // The final page reuses the result page type with an empty TargetValue and
                        // takes its setting value from the 100 percent entry, so that entry must
                        // exist even here.
                        page = new VerificationResultViewModel(wizard, id)
                        {
                            TargetSettingValue = this.AO_100.SettingValue,
                            TargetValue = "",
                        };
                        break;
                    }
            }
            // Null when the id matched no case; the wizard receives that null as the page.
            return page;
        }

        /// <summary>
        /// Gets the page names.
        /// </summary>
        /// <value>
        /// The page names.
        /// </value>
        public IList<string> PageNames
        {
            get
            {
                // Built on first read and cached, so later reads return the same list instance,
                // and the resource strings are read only that once.
                if (this.pageNames == null)
                {
                    // Nine labels, one for each broad step; they do not map one to one onto step
                    // ids, since each output point spans four ids.
                    this.pageNames = new List<string>();
                    //Connection
                    this.pageNames.Add(Resources.Resources.Step_Connection);
                    //Function
                    this.pageNames.Add(Resources.Resources.Step_Set_Function_Switch);
                    //Span
                    this.pageNames.Add(Resources.Resources.Step_Set_Span_AM012);
                    //Output Measure 0%
                    this.pageNames.Add(Resources.Resources.Step_Output_Measure_0);
                    //Output Measure 25%
                    this.pageNames.Add(Resources.Resources.Step_Output_Measure_25);
                    //Output Measure 50%
                    this.pageNames.Add(Resources.Resources.Step_Output_Measure_50);
                    //Output Measure 75%
                    this.pageNames.Add(Resources.Resources.Step_Output_Measure_75);
                    //Output Measure 100%
                    this.pageNames.Add(Resources.Resources.Step_Output_Measure_100);
                    //Result.
                    this.pageNames.Add(Resources.Resources.Step_Result);
                }

                // The cached list is returned directly, so a caller that changes it changes what
                // every later read returns.
                return this.pageNames;
            }
        }

        /// <summary>
        /// Gets the first page.
        /// </summary>
        /// <value>The first page.</value>
        public int FirstPage { get { return 0; } }

        #endregion
    }
}
