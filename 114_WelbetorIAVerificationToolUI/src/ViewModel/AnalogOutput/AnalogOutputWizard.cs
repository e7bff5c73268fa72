/*
 * Builds the pages of the analog output verification wizard for one chosen output, channel 1 or
 * any other AOTypes value. The wizard framework calls CreatePage with a step id. The id is cast to
 * AnalogOutputVerificationSteps and turned into a connection page, then a target page and a
 * measuring page for each of 4 mA, 12 mA and 20 mA, then a final result page. Each target page and
 * measuring page gets its result item, looked up by name in the chosen output's result list in the
 * shared VerificationToolResult instance. The isFirstNewVerificatingView flag carries state from
 * one call to the next, so the order in which pages are created changes what the target pages
 * receive.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogOutput
{
    public class AnalogOutputWizard : IWizardPageProvider
    {
        /// <summary>
        /// Fixed at construction. It picks the result list in AOResults and is also handed to every
        /// page as SelectedAOType.
        /// </summary>
        private AOTypes AOType;
        /// <summary>
        /// Built on the first read of PageNames and reused after that.
        /// </summary>
        private List<string> pageNames;
        /// <summary>
        /// True until the first measuring page is created. Each target page copies the value that
        /// holds at the moment it is created.
        /// </summary>
        private bool isFirstNewVerificatingView = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogOutputWizard"/> class.
        /// </summary>
        /// <param name="slectedAOType">Type of the slected AO.</param>
        public AnalogOutputWizard(AOTypes slectedAOType)
        {
            AOType = slectedAOType;
        }

        /// <summary>
        /// Result list of the chosen output. It is read from the shared VerificationToolResult
        /// instance on each access and never cached here.
        /// </summary>
        public List<AnalogOutputItemResult> AOResults
        {
            get
            {
                // Only AnalogOutput1 is tested, so every other AOTypes value reads the
                // AnalogOutput2 list.
                if (AOType == AOTypes.AnalogOutput1)
                {
                    return VerificationToolResult.Instance.AnalogOutput1VerificationResult.Results;
                }
                else
                {
                    return VerificationToolResult.Instance.AnalogOutput2VerificationResult.Results;
                }
            }
        }

        private AnalogOutputItemResult AO_4mA
        {
            get
            {
                // List.Find returns the first item whose Name equals the 4 mA resource string, or
                // null when none does. The 12 mA and 20 mA properties below follow the same
                // pattern, and with duplicate names the first one wins.
                return AOResults.Find((p) =>
                {
                    return p.Name == Resources.Resources.AO_Result_Name_4mA;
                });
            }
        }

        private AnalogOutputItemResult AO_12mA
        {
            get
            {
                return AOResults.Find((p) =>
                {
                    return p.Name == Resources.Resources.AO_Result_Name_12mA;
                });
            }
        }

        private AnalogOutputItemResult AO_20mA
        {
            get
            {
                return AOResults.Find((p) =>
                {
                    return p.Name == Resources.Resources.AO_Result_Name_20mA;
                });
            }
        }

        /// <summary>
        /// Creates the page.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="wizard">The wizard.</param>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            AnalogOutputVerificationSteps step = (AnalogOutputVerificationSteps)id;
            IWizardPage page = null;

            switch (step)
            {
                case AnalogOutputVerificationSteps.Connection:
                    page = new ConnectionViewModel(wizard, id)
                    {
                        SelectedAOType = AOType
                    };
                    break;
                case AnalogOutputVerificationSteps.Verification4mA:
                    // The target page gets the item's setting value and its name as the target,
                    // plus whether any measuring page has been built before it.
                    page = new AnalogOutputResultViewModel(wizard, id)
                    {
                        IsFirstNewVerificatingView = isFirstNewVerificatingView,
                        SelectedAOType = AOType,
                        TargetSettingValue = AO_4mA.SettingValue,
                        TargetValue = AO_4mA.Name
                    };
                    break;
                case AnalogOutputVerificationSteps.Verificating4mA:
                    // Cleared before the measuring page is built. Every target page created after
                    // this point, such as the 12 mA one, therefore receives false.
                    isFirstNewVerificatingView = false;
                    // The measuring page is given the whole 4 mA result item rather than separate
                    // values.
                    page = new AnalogOutputingViewModel(wizard, id)
                    {
                        SelectedAOType = AOType,
                        AO = AO_4mA
                    };
                    break;
                case AnalogOutputVerificationSteps.Verification12mA:
                    page = new AnalogOutputResultViewModel(wizard, id)
                    {
                        IsFirstNewVerificatingView = isFirstNewVerificatingView,
                        SelectedAOType = AOType,
                        TargetSettingValue = AO_12mA.SettingValue,
                        TargetValue = AO_12mA.Name
                    };
                    break;
                case AnalogOutputVerificationSteps.Verificating12mA:
                    isFirstNewVerificatingView = false;
                    page = new AnalogOutputingViewModel(wizard, id)
                    {
                        SelectedAOType = AOType,
                        AO = AO_12mA
                    };
                    break;
                case AnalogOutputVerificationSteps.Verification20mA:
                    page = new AnalogOutputResultViewModel(wizard, id)
                    {
                        IsFirstNewVerificatingView = isFirstNewVerificatingView,
                        SelectedAOType = AOType,
                        TargetSettingValue = AO_20mA.SettingValue,
                        TargetValue = AO_20mA.Name
                    };
                    break;
                case AnalogOutputVerificationSteps.Verificating20mA:
                    isFirstNewVerificatingView = false;
                    page = new AnalogOutputingViewModel(wizard, id)
                    {
                        SelectedAOType = AOType,
                        AO = AO_20mA
                    };
                    break;
                case AnalogOutputVerificationSteps.Completed:
                    // The final page reuses the target page type, with only the output type set.
                    page = new AnalogOutputResultViewModel(wizard, id)
                    {
                        SelectedAOType = AOType
                    };
                    break;
            }

            // Null when id matches none of the cases.
            return page;
        }

        #region IWizardPageProvider メンバ


        /// <summary>
        /// Five step titles for display, added in the fixed order below.
        /// </summary>
        public IList<string> PageNames
        {
            get
            {
                if (pageNames == null)
                {
                    pageNames = new List<string>();
                    pageNames.Add(Resources.Resources.Step_Connection);
                    pageNames.Add(Resources.Resources.AnalogOutput_Step_4mA);
                    pageNames.Add(Resources.Resources.AnalogOutput_Step_12mA);
                    pageNames.Add(Resources.Resources.AnalogOutput_Step_20mA);
                    pageNames.Add(Resources.Resources.Step_Result);
                }
                return pageNames;
            }
        }

        public int FirstPage
        {
            // The wizard always starts at the connection step.
            get { return (int)AnalogOutputVerificationSteps.Connection; }
        }

        #endregion
    }
}
