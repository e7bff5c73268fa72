/*
 * Runs the natural gas step of a wizard: it asks the data access proxy for the fluid setup, and
 * only when the category is natural gas asks again for the natural gas setup, whose physical
 * property name picks one of four method view models as the INaturalGasContext. That context is
 * then initialized asynchronously and, on success, the step reports Next; other categories report
 * Skip, and an empty or null first response reports Failed. ProcessData later validates and saves
 * through the same context, so it depends on initialization having chosen one. Each step starts
 * inside the previous asynchronous callback, which fixes the order of calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Actions;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
using Welbetor.IA.Dyf.Fcw.UI.Model;
using Welbetor.IA.FlowNavigator.Help;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;

namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// Contains View Model specified in the NaturalGasSetup view.
    /// </summary>
    public class NaturalGasViewModel : FcwWizardContext
    {
        #region fields & properties
        /// <summary>
        /// The view element shown for this step; setting it raises a change notification so
        /// bindings pick up the new element.
        /// </summary>
        private FrameworkElement content;
        private AGA8DetailCharacterizationMethodViewModel agA8DetailCharacterizationMethodViewModel;
        private AGA8GRossCharacterizationMethod1ViewModel agA8GRossCharacterizationMethod1ViewModel;
        private AGA8GRossCharacterizationMethod2ViewModel agA8GRossCharacterizationMethod2ViewModel;
        private ISO12213PhysicalPropertiesViewModel iso12213PhysicalPropertiesViewModel;
        /// <summary>
        /// Physical property name read from the natural gas setup; InitializeNaturalGasContext
        /// matches it exactly, case and spacing included, against fixed method names.
        /// </summary>
        private string nameMethod;
        private List<FcwApplicationSpecificActionItem> customActions;
        private List<FcwStandardActionItem> standardActions;
        /// <summary>
        /// The method view model chosen by InitializeNaturalGasContext; it stays null until the
        /// second response arrives with a recognized name, and ProcessData reads it directly.
        /// </summary>
        private INaturalGasContext naturalGasContext;
        private string aGA8mlContent;
        /// <summary>
        /// Starts as the string form of the natural gas category; the setter stores a new value
        /// without raising a change notification.
        /// </summary>
        private string category = EnumUtil.ToEnumString(Datatypes.FluidTypeSetup.CategoryType.NATURAL_GAS, false);



        /// <summary>
        /// Gets or sets the AGA8 detail characterization method view model.
        /// </summary>
        public AGA8DetailCharacterizationMethodViewModel AgA8DetailCharacterizationMethodViewModel
        {
            // Creates the detail view model on first read, so this getter returns null only if
            // null was set; the other three method view models use the same lazy pattern.
            get 
            {
                if (agA8DetailCharacterizationMethodViewModel == null)
                {
                    agA8DetailCharacterizationMethodViewModel = new AGA8DetailCharacterizationMethodViewModel();
                }
                return this.agA8DetailCharacterizationMethodViewModel; 
            }

            // Replacing the instance here does not change naturalGasContext if it already refers
            // to the earlier one.
            set 
            {
                this.agA8DetailCharacterizationMethodViewModel = value;
                OnPropertyChanged("AgA8DetailCharacterizationMethodViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the AGA8 gross characterization method 1 view model.
        /// </summary>
        public AGA8GRossCharacterizationMethod1ViewModel AgA8GRossCharacterizationMethod1ViewModel
        {
            get
            {
                if (agA8GRossCharacterizationMethod1ViewModel == null)
                {
                    agA8GRossCharacterizationMethod1ViewModel = new AGA8GRossCharacterizationMethod1ViewModel();
                }
                return this.agA8GRossCharacterizationMethod1ViewModel;
            }

            set
            {
                this.agA8GRossCharacterizationMethod1ViewModel = value;
                OnPropertyChanged("AgA8GRossCharacterizationMethod1ViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the AGA8 gross characterization method 2 view model.
        /// </summary>
        public AGA8GRossCharacterizationMethod2ViewModel AgA8GRossCharacterizationMethod2ViewModel
        {
            get
            {
                if (agA8GRossCharacterizationMethod2ViewModel == null)
                {
                    agA8GRossCharacterizationMethod2ViewModel = new AGA8GRossCharacterizationMethod2ViewModel();
                }
                return this.agA8GRossCharacterizationMethod2ViewModel;
            }

            set
            {
                this.agA8GRossCharacterizationMethod2ViewModel = value;
                OnPropertyChanged("AgA8GRossCharacterizationMethod2ViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the ISO12213 physical properties view model.
        /// </summary>
        public ISO12213PhysicalPropertiesViewModel Iso12213PhysicalPropertiesViewModel
        {
            get
            {
                if (iso12213PhysicalPropertiesViewModel == null)
                {
                    iso12213PhysicalPropertiesViewModel = new ISO12213PhysicalPropertiesViewModel();
                }
                return iso12213PhysicalPropertiesViewModel;
            }

            set
            {
                this.iso12213PhysicalPropertiesViewModel = value;
                OnPropertyChanged("Iso12213PhysicalPropertiesViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the Content.
        /// </summary>
        public FrameworkElement Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
                OnPropertyChanged("Content");
            }
        }

        /// <summary>
        /// Gets or sets the NameMethod.
        /// </summary>
        public string NameMethod
        {
            get
            {
                return this.nameMethod;
            }
            set
            {
                this.nameMethod = value;
                OnPropertyChanged("NameMethod");
            }
        }

        /// <summary>
        /// Gets or sets the Category.
        /// </summary>
        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the NaturalGasViewModel class.
        /// </summary>
        public NaturalGasViewModel()
            : base()
        {
            // The detail view model is built up front, so its lazy getter finds an existing
            // instance.
            this.agA8DetailCharacterizationMethodViewModel = new AGA8DetailCharacterizationMethodViewModel();
        }

        /// <summary>
        /// Gets the imageSource.
        /// </summary>
        /// <returns>Returns the imageSource.</returns>
        protected override string GetImageSource()
        {
            // No image is shown for this step.
            return String.Empty;
        }

        /// <summary>
        /// Gets the custom action.
        /// </summary>
        /// <returns>Returns the IEnumerable of FcwApplicationSpecificActionItem.</returns>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            // Both action lists are created empty on first request and the same instance is
            // returned afterwards; nothing in this class adds items.
            if (this.customActions == null)
            {
                this.customActions = new List<FcwApplicationSpecificActionItem>();
            }
            return this.customActions;
        }

        /// <summary>
        /// Gets the standard action.
        /// </summary>
        /// <returns>Returns the IEnumerable of FcwStandardActionItem.</returns>
        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            // Same lazy, empty list as for the custom actions.
            if (this.standardActions == null)
            {
                this.standardActions = new List<FcwStandardActionItem>();
            }
            return this.standardActions;
        }
        
        /// <summary>
        /// Initializes View Model.
        /// </summary>
        protected override void InitViewModel()
        {
            // Only the fluid setup is requested first; the category in its reply decides whether
            // this step applies at all.
            List<FcwRequestMessage> requestMsg = new List<FcwRequestMessage>();
            requestMsg.Add(new GetFluidSetupInfoRequestMessage());
            this.Context.UiDataAccessProxyAgent.BeginProcessMessage(
                requestMsg,
                (asyncResult) =>
                {
                    IEnumerable<FcwResponseMessage> response = null;
                    // A failure here is reported as an initialization failure.
                    try
                    {
                        // Any exception from ending the request reports Failed and stops, so
                        // InitializeFluidSetupInfo only sees a response that was received.
                        response = this.Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
                    }
                    catch (Exception)
                    {
                        this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                        return;
                    }
                    this.InitializeFluidSetupInfo(response);
                },
                null);
        }

        /// <summary>
        /// Initializes the FluidSetupInfo.
        /// </summary>
        /// <param name="responses">A collection of <see cref="FcwResponseMessage"/> objects.</param>
        private void InitializeFluidSetupInfo(IEnumerable<FcwResponseMessage> responses)
        {
            // A null or empty response counts as failure and falls through to Failed at the end.
            if (responses != null && responses.Count() > 0)
            {
                // Only the first message is examined.
                GetFluidSetupInfoResponseMessage response = responses.FirstOrDefault() as GetFluidSetupInfoResponseMessage;
                if (response.FluidSetupInfo == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }
                else if (response.FluidSetupInfo.CategoryType == Datatypes.FluidTypeSetup.CategoryType.NATURAL_GAS)
                {
                    // For natural gas no result is reported here; the result comes later from the
                    // natural gas context's initialization, after a second request.
                    GetCurrentNameMethod();
                    // Raised for the detail view model, which the constructor already created,
                    // regardless of which method is chosen later.
                    OnPropertyChanged("AgA8DetailCharacterizationMethodViewModel");
                    return;
                }
                // Any other category skips this step.
                this.OnInitializeCompleted_Handler(WizardResultCode.Skip);
                return;
            }
            this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
        }

        /// <summary>
        /// Validates and saves the settings of the selected natural gas method.
        /// </summary>
        protected override void ProcessData()
        {
            // Nothing is saved, and no save result is reported, when the chosen context is not
            // valid.
            if (this.naturalGasContext.IsValid)
            {
                try
                {
                    // An InvalidOperationException from starting or finishing the save is caught
                    // and dropped, and in that case OnSaveCompleted is not called; other exception
                    // types are not caught here.
                    this.naturalGasContext.BeginSave(
                    (asyncResult) =>
                    {
                        try
                        {
                            Result result = this.naturalGasContext.EndSave(asyncResult);
                            OnSaveCompleted(result);
                        }
                        catch (InvalidOperationException)
                        { 
                        }
                    },
                    null);
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        #region for Process
        /// <summary>
        /// Get current name method from EDDM
        /// </summary>
        private void GetCurrentNameMethod()
        {
            // Asks for the natural gas setup, whose physical property name selects the calculation
            // method.
            List<FcwRequestMessage> requestMsg = new List<FcwRequestMessage>();
            requestMsg.Add(new GetNaturalGasSetupInfoRequestMessage());
            this.Context.UiDataAccessProxyAgent.BeginProcessMessage(
                requestMsg,
                 (asyncResult) =>
                 {
                     IEnumerable<FcwResponseMessage> response = null;
                     try
                     {
                         // Handling of the response happens inside the try, so an exception from
                         // either ending the request or from OnGetCurrentNameMethodCompleted is
                         // caught here without reporting any wizard result.
                         response = this.Context.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
                         OnGetCurrentNameMethodCompleted(response);
                     }
                     catch (Exception)
                     {
                     }

                 },
                 null);
        }

        /// <summary>
        /// Acts only when the first message is a GetNaturalGasSetupInfoResponseMessage carrying
        /// setup info; otherwise it returns without choosing a context.
        /// </summary>
        private void OnGetCurrentNameMethodCompleted(IEnumerable<FcwResponseMessage> responses)
        {
            if (responses != null && responses.Count() > 0)
            {
                GetNaturalGasSetupInfoResponseMessage response = responses.FirstOrDefault() as GetNaturalGasSetupInfoResponseMessage;
                if (response != null)
                {
                    // The physical property of the selected fluid type
                    if (response.NaturalGasSetupInfo != null)
                    {
                        // NameMethod is set, with its change notification, before the context is
                        // chosen, because InitializeNaturalGasContext reads the name back through
                        // this property.
                        this.NameMethod = response.NaturalGasSetupInfo.Gbl_PhysicalPropertyName;
                        this.InitializeNaturalGasContext();
                    }
                }
            }
        }

        /// <summary>
        /// Initialize natural gas type
        /// </summary>
        private void InitializeNaturalGasContext()
        {
            // Maps the exact method name to a view model; for example "AGA8 Gross Characterization
            // Method 2" selects the gross method 2 view model, created through its lazy getter if
            // needed.
            string namemethod = this.NameMethod;
            switch (namemethod)
            {
                // The ISO12213 molar-composition name shares the detail characterization view
                // model with the AGA8 Detail name.
                case "ISO12213 molar-composition analysis":
                    {
                        this.naturalGasContext = this.AgA8DetailCharacterizationMethodViewModel;
                        break;
                    }
                case "AGA8 Detail Characterization Method":
                    {
                        this.naturalGasContext = this.AgA8DetailCharacterizationMethodViewModel;
                        break;
                    }
                case "AGA8 Gross Characterization Method 1":
                    {
                        this.naturalGasContext = this.AgA8GRossCharacterizationMethod1ViewModel;
                        break;
                    }

                case "AGA8 Gross Characterization Method 2":
                    {
                        this.naturalGasContext = this.AgA8GRossCharacterizationMethod2ViewModel;
                        break;
                    }
                case "ISO12213 physical properties":
                    {
                        this.naturalGasContext = this.Iso12213PhysicalPropertiesViewModel;
                        break;
                    }
                // An unmatched name leaves naturalGasContext as it was, which is null on a first
                // pass.
                default:
                    {
                        break;
                    }
            }

            if (this.naturalGasContext != null)
            {
                // The context receives the wizard Context and initializes itself asynchronously.
                this.naturalGasContext.BeginInitialize(
               this.Context,
               (asyncResult) =>
               {
                   try
                   {
                       this.naturalGasContext.EndInitialize(asyncResult);
                       // Next is reported only after EndInitialize returns; if it throws, the
                       // exception is caught and no result is reported.
                       OnInitializeCompleted(WizardResultCode.Next);
                   }
                   catch (Exception)
                   {
                   }
               },
               null);
            }
        }

        #region ProcessDataEnd
        /// <summary>
        /// Forwards the save result unchanged to the base handler.
        /// </summary>
        void OnSaveCompleted(Result e)
        {
            this.OnSaveCompleted_Handler(e);
        }
        #endregion

        #region OnInitializeCompleted
        /// <summary>
        /// Fire completed initialization event
        /// </summary>
        /// <param name="e">Specified initialize result</param>
        void OnInitializeCompleted(WizardResultCode e)
        {
            // Forwards the initialization result unchanged to the base handler; only the Next path
            // goes through here, while Failed and Skip call the handler directly.
            this.OnInitializeCompleted_Handler(e);
        }
        #endregion
        #endregion
    }
}
