/*
 * Drives one wizard page that loads the gas expansion setup from the data-access proxy, shows its
 * primary device name and C1/C2 coefficients for editing, and writes the edited coefficients back.
 * InitViewModel sends a single get request, and OnInitViewModelCompleted keeps the returned info
 * object, decides whether the page is shown, skipped or failed, and fills the detail view model.
 * ProcessData validates that view model, copies C1 and C2 into the same kept info object, sends it
 * in a set request and reports the outcome through OnSaveCompleted_Handler.
 */
namespace Welbetor.IA.ExpandFcw.UI.GasExpansionFactorSetup
{
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.ExpandFcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

    public class GasExpansionFactorSetupVM : FcwWizardContext
    {
        /// <summary>
        /// Both action lists are created empty in the constructor and nothing here adds to them, so
        /// the page offers no custom or standard actions of its own.
        /// </summary>
        List<FcwApplicationSpecificActionItem> customActions;
        List<FcwStandardActionItem> standardActions;
        /// <summary>
        /// Set only from the init response and reused by the save, so ProcessData relies on
        /// initialization having completed with Next.
        /// </summary>
        GasExpansionSetupInfo gasExpansionSetupInfo = null;
        bool isLiquid;
        DetailContentVM contentVM = null;
        string primaryDeviceAndDescription;

        public GasExpansionFactorSetupVM()
        {
            this.customActions = new List<FcwApplicationSpecificActionItem>();
            this.standardActions = new List<FcwStandardActionItem>();
        }

        public string PrimaryDeviceAndDescription
        {
            get { return this.primaryDeviceAndDescription; }
            set
            {
                this.primaryDeviceAndDescription = value;
                this.OnPropertyChanged("PrimaryDeviceAndDescription");
            }
        }
        public bool IsLiquid
        {
            get { return isLiquid; }
            set
            {
                isLiquid = value;
                this.OnPropertyChanged("IsLiquid");
            }
        }

        public DetailContentVM ContentVM
        {
            get
            {
                // Created lazily with the context's culture ID on first read, so reading ContentVM
                // never yields null; only assigning it raises a change notification.
                if (this.contentVM == null)
                {
                    this.contentVM = new DetailContentVM(this.Context.CultureID);
                }

                return this.contentVM;
            }
            set
            {
                this.contentVM = value;
                this.OnPropertyChanged("ContentVM");
            }
        }

        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            return this.customActions;
        }

        protected override string GetImageSource()
        {
            return "FluidTypeSetup.png";
        }

        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            return this.standardActions;
        }

        protected override void InitViewModel()
        {

            // Send a request message.
            List<FcwRequestMessage> requestMessages = new List<FcwRequestMessage>();
            requestMessages.Add(new GetGasExpansionSetupInfoRequestMessage());

            this.Context.UiDataAccessProxyAgent.ProcessMessage(requestMessages, this.OnInitViewModelCompleted);

        }

        protected override void ProcessData()
        {

            // Invalid input ends the save as an error without sending anything to the proxy.
            if (!this.ContentVM.IsValid)
            {
                this.OnSaveCompleted_Handler(new Result { HasError = true });

                return;
            }

            // Must run before the request is built, because the request carries this same info
            // object and would otherwise send the values loaded at initialization.
            this.StoreGasExpansion();

            // Send a request message.
            List<FcwRequestMessage> requestMessages = new List<FcwRequestMessage>();
            requestMessages.Add(new SetGasExpansionInfoRequestMessage(this.gasExpansionSetupInfo));

            this.Context.UiDataAccessProxyAgent.ProcessMessage(
                    requestMessages,
                    (List<FcwResponseMessage> responses) =>
                    {
                        // Only the save's own reply counts as success; an error reply or an empty
                        // slot (the request failed in the DTM) reports the save as failed.
                        if (responses != null && responses.Count > 0 && responses[0] is SetGasExpansionInfoResponseMessage)
                        {
                            this.OnSaveCompleted_Handler(new Result());
                            return;
                        }
                        this.OnSaveCompleted_Handler(new Result { HasError = true });
                        return;
                    });
        }

        void OnInitViewModelCompleted(List<FcwResponseMessage> responses)
        {
            if (responses != null && responses.Count > 0)
            {
                // Only the first response is examined; a reply of another type, or one without
                // setup info, fails initialization.
                GetGasExpansionSetupInfoResponseMessage response = responses[0] as GetGasExpansionSetupInfoResponseMessage;
                if (response == null || response.GasExpansionSetupInfo == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                gasExpansionSetupInfo = response.GasExpansionSetupInfo;

                // Any option value other than 2 skips this page before the fields are filled; for
                // example, an option of 1 returns Skip and C1 and C2 are never read.
                if (gasExpansionSetupInfo.UI_GasExpFacOption != 2)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Skip);
                    return;
                }

                string primaryDevice = gasExpansionSetupInfo.UI_PEName;

                this.PrimaryDeviceAndDescription = primaryDevice;
                // Loads the stored coefficients into the editor so the user starts from the
                // current values.
                this.ContentVM.C1 = gasExpansionSetupInfo.C1;
                this.ContentVM.C2 = gasExpansionSetupInfo.C2;

                this.OnInitializeCompleted_Handler(WizardResultCode.Next);
            }
            else
            {
                // A null or empty response list also fails initialization.
                this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }

        /// <summary>
        /// Copy data from view to gasExpansionSetupInfo object.
        /// </summary>
        void StoreGasExpansion()
        {
            // Reads the backing field rather than ContentVM; ProcessData has already read
            // ContentVM.IsValid, which creates the field if it was still unset.
            this.gasExpansionSetupInfo.C1 = contentVM.C1;
            this.gasExpansionSetupInfo.C2 = contentVM.C2;
        }

    }
}
