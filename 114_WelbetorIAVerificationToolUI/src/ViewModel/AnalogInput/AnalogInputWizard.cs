/*
 * Builds the pages of the analog input verification wizard. CreatePage maps a page id to a step
 * and returns that step's view model, PageNames gives four titles in the same order as the step
 * cases, and FirstPage starts at the connection step. An id that matches no step yields a null
 * page.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;

using System.Collections.Generic;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogInput
{
    public class AnalogInputWizard : IWizardPageProvider
    {
        private List<string> pageNames;
        /// <summary>
        /// Stays true until a result page has been created, so reading pages built before that get
        /// true; later ones, such as after going back, get false.
        /// </summary>
        private bool isFirstNewVerificatingView = true;

        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            AnalogInputVerificationSteps step = (AnalogInputVerificationSteps)id;

            IWizardPage page = null;
            switch (step)
            {
                case AnalogInputVerificationSteps.Connection:
                    page = (new ConnectionViewModel(wizard, id));
                    break;
                case AnalogInputVerificationSteps.EnterMeasuredValue:
                    page = (new InputMeasuredValueViewModel(wizard, id));
                    break;
                case AnalogInputVerificationSteps.ReadingMeasuredValue:
                    
                    // InputValue takes whatever setting value the shared analog input result holds
                    // at the moment this page is created.
                    page = (new VerificatingViewModel(wizard, id)
                    {
                        InputValue = VerificationToolResult.Instance.AnalogInputVerificationResult.Result.SettingValue,
                        IsFirstNewVerificatingView = isFirstNewVerificatingView
                    });
                    break;
                case AnalogInputVerificationSteps.Result:
                    // Cleared here, so every reading page built after the first result page is
                    // marked as not the first.
                    isFirstNewVerificatingView = false;
                    page = (new VerificationResultViewModel(wizard, id));
                    break;
                default:
                    break;
            }

            return page;
        }

        public IList<string> PageNames
        {
            get
            {
                if (pageNames == null)
                {
                    pageNames = new List<string>();
                    pageNames.Add(Resources.Resources.Step_Connection);
                    pageNames.Add(Resources.Resources.Step_Enter_Input_Value);
                    pageNames.Add(Resources.Resources.Step_Reading_Measured_Value);
                    pageNames.Add(Resources.Resources.Step_Result);
                }
                return pageNames;
            }
        }

        public int FirstPage
        {
            get { return (int)AnalogInputVerificationSteps.Connection; }
        }
    }
}
