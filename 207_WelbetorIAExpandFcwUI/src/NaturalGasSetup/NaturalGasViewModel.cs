/*
 * Runs the natural-gas step of a wizard. It asks the data access agent for the fluid setup, skips
 * the step when the fluid category is not natural gas, and otherwise asks for the natural-gas
 * setup to learn the physical-property method name. That name selects one of four lazily created
 * method view models as the INaturalGasContext, which is initialized through a callback that
 * reports Next or Failed via OnInitializeCompleted_Handler. ProcessData saves through the same
 * context when it is valid; otherwise it reports an error Result without saving.
 */
namespace Welbetor.IA.ExpandFcw.UI.NaturalGasSetup
{  
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Data;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.Fcw.Resource;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    public class NaturalGasViewModel : FcwWizardContext
    {
        private FrameworkElement content;

        /// <summary>
        /// The four method view model fields start null and their getters fill them on first read,
        /// each built with Context.CultureID, so Context must be set before any of them is read.
        /// </summary>
        private AGA8DetailCharacterizationMethodViewModel agA8DetailCharacterizationMethodViewModel;

        private AGA8GRossCharacterizationMethod1ViewModel agA8GRossCharacterizationMethod1ViewModel;

        private AGA8GRossCharacterizationMethod2ViewModel agA8GRossCharacterizationMethod2ViewModel;

        private ISO12213PhysicalPropertiesViewModel iso12213PhysicalPropertiesViewModel;

        private string nameMethod;

        private List<FcwApplicationSpecificActionItem> customActions;

        private List<FcwStandardActionItem> standardActions;

        /// <summary>
        /// Assigned only in InitializeNaturalGasContext, to the view model that matches NameMethod;
        /// ProcessData saves through it.
        /// </summary>
        private INaturalGasContext naturalGasContext;

        /// <summary>
        /// Holds the NaturalGas category as a string from EnumUtil.ToEnumString, separate from the
        /// numeric category the init callback compares against.
        /// </summary>
        public string Category { get; set; } = EnumUtil.ToEnumString(Fcw.Datatypes.FluidTypeSetup.CategoryType.NaturalGas, false);

        public AGA8DetailCharacterizationMethodViewModel AgA8DetailCharacterizationMethodViewModel
        {
            get
            {
                return agA8DetailCharacterizationMethodViewModel
                       ?? (agA8DetailCharacterizationMethodViewModel =
                           new AGA8DetailCharacterizationMethodViewModel(Context.CultureID));
            }

            // Replacing the instance here does not update naturalGasContext, which keeps the
            // object chosen during initialisation.
            set
            {
                agA8DetailCharacterizationMethodViewModel = value;
                OnPropertyChanged("AgA8DetailCharacterizationMethodViewModel");
            }
        }

        public AGA8GRossCharacterizationMethod1ViewModel AgA8GRossCharacterizationMethod1ViewModel
        {
            get
            {
                return agA8GRossCharacterizationMethod1ViewModel ??
                       (agA8GRossCharacterizationMethod1ViewModel = new AGA8GRossCharacterizationMethod1ViewModel(Context.CultureID));
            }

            set
            {
                agA8GRossCharacterizationMethod1ViewModel = value;
                OnPropertyChanged("AgA8GRossCharacterizationMethod1ViewModel");
            }
        }

        public AGA8GRossCharacterizationMethod2ViewModel AgA8GRossCharacterizationMethod2ViewModel
        {
            get
            {
                return agA8GRossCharacterizationMethod2ViewModel ??
                       (agA8GRossCharacterizationMethod2ViewModel = new AGA8GRossCharacterizationMethod2ViewModel(Context.CultureID));
            }

            set
            {
                agA8GRossCharacterizationMethod2ViewModel = value;
                OnPropertyChanged("AgA8GRossCharacterizationMethod2ViewModel");
            }
        }

        public ISO12213PhysicalPropertiesViewModel Iso12213PhysicalPropertiesViewModel
        {
            get
            {
                return iso12213PhysicalPropertiesViewModel ??
                       (iso12213PhysicalPropertiesViewModel = new ISO12213PhysicalPropertiesViewModel(Context.CultureID));
            }

            set
            {
                iso12213PhysicalPropertiesViewModel = value;
                OnPropertyChanged("Iso12213PhysicalPropertiesViewModel");
            }
        }

        public FrameworkElement Content
        {
            get
            {
                return content;
            }

            set
            {
                content = value;
                OnPropertyChanged("Content");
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

        /// <summary>
        /// Both action lists stay empty: this step adds no custom or standard actions, and each
        /// getter creates its list once and returns that instance afterwards.
        /// </summary>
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
            // Clearing the name first means bindings show no method until the natural-gas setup
            // response sets it.
            NameMethod = null;
            List<FcwRequestMessage> getFluidSetupInfoRequestMessage = new List<FcwRequestMessage>() { new GetFluidSetupInfoRequestMessage()  };
            Context.UiDataAccessProxyAgent.ProcessMessage(getFluidSetupInfoRequestMessage, OnInitViewModelCompleted);
        }

        private void OnInitViewModelCompleted(List<FcwResponseMessage> responses)
        {
            if (responses != null && responses.Count > 0)
            {
                // Only the first response is examined; a response of any other type ends the step
                // as Failed.
                GetFluidSetupInfoResponseMessage response = responses.FirstOrDefault() as GetFluidSetupInfoResponseMessage;
                if (response == null)
                {
                    OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }
               // When the fluid is not natural gas, this step reports Skip instead of Failed, so
               // the wizard can go on without natural-gas settings.
               if (response.FluidSetupInfo.UI_FluidCat == (int)Fcw.Datatypes.FluidTypeSetup.CategoryType.NaturalGas)
                {
                    GetCurrentNameMethod();
                    // Raised so a bound view reads the property, whose getter creates the detail
                    // view model if it does not exist yet.
                    OnPropertyChanged("AgA8DetailCharacterizationMethodViewModel");
                }
               else
                { 
                     OnInitializeCompleted_Handler(WizardResultCode.Skip);
                }
            }
            else
            {
                // A null or empty response list also fails the step.
                OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }

        protected override void ProcessData()
        {
            // Covers both an unresolved method and invalid input: in either case no save is
            // attempted, and the handler gets a Result with HasError set.
            if (naturalGasContext != null && naturalGasContext.IsValid)
            {
                naturalGasContext.Save(OnSaveCompleted_Handler);
            }
            else
            {
                OnSaveCompleted_Handler(new Result()
                {
                    HasError = true
                });
            }
        }

        private void GetCurrentNameMethod()
        {
            List<FcwRequestMessage> getNaturalGasSetupInfoRequestMessage = new List<FcwRequestMessage>() { new GetNaturalGasSetupInfoRequestMessage()  };
            // Second request of the chain; its response decides which method view model is used.
            Context.UiDataAccessProxyAgent.ProcessMessage(getNaturalGasSetupInfoRequestMessage, OnGetCurrentNameMethodCompleted);
        }

        private void OnGetCurrentNameMethodCompleted(List<FcwResponseMessage> responses)
        {
            if (responses != null && responses.Count > 0)
            {
                GetNaturalGasSetupInfoResponseMessage response = responses.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;
                // A missing response, a response of the wrong type, or missing setup info all end
                // in Failed below.
                if (response?.NaturalGasSetupInfo != null)
                {
                    // The stored name is what the view shows through NameMethod, and it is also
                    // the key that InitializeNaturalGasContext switches on.
                    NameMethod = response.NaturalGasSetupInfo.Gbl_PhysicalPropertyName;
                    InitializeNaturalGasContext();
                    return;
                }
            }

            OnInitializeCompleted_Handler(WizardResultCode.Failed);
        }

        private void InitializeNaturalGasContext()
        {
            // The method name is matched as an exact string. A name that matches no case leaves
            // naturalGasContext null, which reports Failed. The ISO12213 molar-composition method
            // shares the AGA8 detail view model.
            switch (NameMethod)
            {
                case "ISO12213 molar-composition analysis":
                case "AGA8 Detail Characterization Method":
                    // The getter returns the cached detail instance once it exists, so this is the
                    // same object the view may already have read after the PropertyChanged raised
                    // in OnInitViewModelCompleted.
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

            if (naturalGasContext != null)
            {
                // Exceptions thrown while initialisation is starting are turned into Failed. A
                // null result from the callback is also treated as Failed.
                try
                {
                    // The wizard Context is handed to the chosen view model, and the lambda maps
                    // its Result to the wizard outcome: Next only for a non-null Result whose
                    // HasError is false.
                    naturalGasContext.Initialized(Context, result =>
                    {
                        if (result == null || result.HasError)
                        {
                            OnInitializeCompleted_Handler(WizardResultCode.Failed);
                        }
                        else
                        {
                            OnInitializeCompleted_Handler(WizardResultCode.Next);
                        }
                    });
                }
                catch (Exception)
                {
                    OnInitializeCompleted_Handler(WizardResultCode.Failed);
                }
            }
            else
            {
                OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }
    }
}
