/*
 * Loads the natural gas page through two chained asynchronous requests, then hands the rest to one
 * method view model. InitViewModel clears the chosen method and context, then asks for the fluid
 * set-up. That callback skips the page for other fluid categories, or else requests the natural
 * gas set-up. The second callback maps the method name to one of four lazily created view models
 * and lets that model initialise. naturalGasContext is set by the second callback and read by
 * ProcessData, so saving before initialisation completes reports an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.Common;

namespace Welbetor.IA.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// Wizard page of the natural gas set-up: reads the fluid category and, for natural gas, the
    /// property method chosen on the fluid type page, and hands initialisation and saving to the
    /// method's view model (the classic view selects the method's template by NameMethod).
    /// </summary>
    public class NaturalGasViewModel : FcwWizardContext
    {
        /// <summary>
        /// These four are built on first read with Context.CultureID, so Context must be available
        /// then. Each instance is kept and reused on later initialisations.
        /// </summary>
        private AGA8DetailCharacterizationMethodViewModel agA8DetailCharacterizationMethodViewModel;

        private AGA8GRossCharacterizationMethod1ViewModel agA8GRossCharacterizationMethod1ViewModel;

        private AGA8GRossCharacterizationMethod2ViewModel agA8GRossCharacterizationMethod2ViewModel;

        private ISO12213PhysicalPropertiesViewModel iso12213PhysicalPropertiesViewModel;

        /// <summary>
        /// Null until a known method name is matched. InitViewModel resets it, so a failed reload
        /// cannot leave the previous method in place for ProcessData.
        /// </summary>
        private INaturalGasContext naturalGasContext;

        private string nameMethod;

        /// <summary>
        /// Both action lists stay empty here. They are created once, so every call returns the same
        /// list.
        /// </summary>
        private List<FcwApplicationSpecificActionItem> customActions;

        private List<FcwStandardActionItem> standardActions;

        public AGA8DetailCharacterizationMethodViewModel AgA8DetailCharacterizationMethodViewModel
        {
            get
            {
                return agA8DetailCharacterizationMethodViewModel ??
                       (agA8DetailCharacterizationMethodViewModel = new AGA8DetailCharacterizationMethodViewModel(Context.CultureID));
            }
        }

        public AGA8GRossCharacterizationMethod1ViewModel AgA8GRossCharacterizationMethod1ViewModel
        {
            get
            {
                return agA8GRossCharacterizationMethod1ViewModel ??
                       (agA8GRossCharacterizationMethod1ViewModel = new AGA8GRossCharacterizationMethod1ViewModel(Context.CultureID));
            }
        }

        public AGA8GRossCharacterizationMethod2ViewModel AgA8GRossCharacterizationMethod2ViewModel
        {
            get
            {
                return agA8GRossCharacterizationMethod2ViewModel ??
                       (agA8GRossCharacterizationMethod2ViewModel = new AGA8GRossCharacterizationMethod2ViewModel(Context.CultureID));
            }
        }

        public ISO12213PhysicalPropertiesViewModel Iso12213PhysicalPropertiesViewModel
        {
            get
            {
                return iso12213PhysicalPropertiesViewModel ??
                       (iso12213PhysicalPropertiesViewModel = new ISO12213PhysicalPropertiesViewModel(Context.CultureID));
            }
        }

        public string NameMethod
        {
            get
            {
                return nameMethod;
            }

            set
            {
                nameMethod = value;
                OnPropertyChanged("NameMethod");
            }
        }

        protected override string GetImageSource()
        {
            return "FluidTypeSetup.png";
        }

        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            return customActions ?? (customActions = new List<FcwApplicationSpecificActionItem>());
        }

        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            return standardActions ?? (standardActions = new List<FcwStandardActionItem>());
        }

        protected override void InitViewModel()
        {
            // Clearing both first means that if either request fails, NameMethod is null and
            // ProcessData takes its error branch.
            NameMethod = null;
            naturalGasContext = null;
            Context.UiDataAccessProxyAgent.ProcessMessage(new List<FcwRequestMessage> { new GetFluidSetupInfoRequestMessage() }, OnGetFluidSetupInfoCompleted);
        }

        protected override void ProcessData()
        {
            // Saves only through a context that reports itself valid. Otherwise the save handler
            // gets a Result with HasError set, and no request is sent.
            if (naturalGasContext != null && naturalGasContext.IsValid)
            {
                naturalGasContext.Save(OnSaveCompleted_Handler);
            }
            else
            {
                OnSaveCompleted_Handler(new Result() { HasError = true });
            }
        }

        private void OnGetFluidSetupInfoCompleted(List<FcwResponseMessage> responses)
        {
            // Only the first response is read. A null list, an empty list or a response of another
            // type all become null and fail initialisation.
            GetFluidSetupInfoResponseMessage response = responses == null ? null : responses.FirstOrDefault() as GetFluidSetupInfoResponseMessage;
            if (response == null || response.FluidSetupInfo == null)
            {
                OnInitializeCompleted_Handler(WizardResultCode.Failed);
                return;
            }

            // Only natural gas has this page; other fluids go past it.
            if (response.FluidSetupInfo.UI_FluidCat != (int)CategoryType.NaturalGas)
            {
                OnInitializeCompleted_Handler(WizardResultCode.Skip);
                return;
            }

            // Only reached for natural gas. The second request is issued from this callback, so
            // the two requests never overlap.
            Context.UiDataAccessProxyAgent.ProcessMessage(new List<FcwRequestMessage> { new GetNaturalGasSetupInfoRequestMessage() }, OnGetNaturalGasSetupInfoCompleted);
        }

        private void OnGetNaturalGasSetupInfoCompleted(List<FcwResponseMessage> responses)
        {
            GetNaturalGasSetupInfoResponseMessage response = responses == null ? null : responses.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;
            if (response == null || response.NaturalGasSetupInfo == null)
            {
                OnInitializeCompleted_Handler(WizardResultCode.Failed);
                return;
            }

            // Set before the match, so an unknown name is still published to the view even though
            // initialisation fails.
            NameMethod = response.NaturalGasSetupInfo.Gbl_PhysicalPropertyName;
            // Names must match exactly. The molar-composition analysis choice shares the AGA8
            // detail view model, so both initialise and save through the same object.
            switch (NameMethod)
            {
                case "ISO12213 molar-composition analysis":
                case "AGA8 Detail Characterization Method":
                    naturalGasContext = AgA8DetailCharacterizationMethodViewModel;
                    break;
                case "AGA8 Gross Characterization Method 1":
                    naturalGasContext = AgA8GRossCharacterizationMethod1ViewModel;
                    break;
                case "AGA8 Gross Characterization Method 2":
                    naturalGasContext = AgA8GRossCharacterizationMethod2ViewModel;
                    break;
                case "ISO12213 physical properties":
                    naturalGasContext = Iso12213PhysicalPropertiesViewModel;
                    break;
            }

            // Null here means no case matched, which relies on InitViewModel having reset the
            // field.
            if (naturalGasContext == null)
            {
                OnInitializeCompleted_Handler(WizardResultCode.Failed);
                return;
            }

            // A null result counts as failure; only a result without HasError moves the wizard on
            // with Next.
            naturalGasContext.Initialized(Context, result =>
                OnInitializeCompleted_Handler(result == null || result.HasError ? WizardResultCode.Failed : WizardResultCode.Next));
        }
    }
}
