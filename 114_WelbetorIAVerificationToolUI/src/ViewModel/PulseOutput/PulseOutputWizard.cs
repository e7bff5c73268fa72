namespace Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutput
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using Welbetor.IA.VerificationTool.Datatypes;
    using Welbetor.IA.VerificationTool.UI.Model;
    using Welbetor.IA.WPF.Toolkit;
    using Welbetor.IA.WPF.Toolkit.Navigation;
    using Resources = Welbetor.IA.VerificationTool.Resources.Resources;

    /// <summary>
    /// Defines the PulseOutputWizard
    /// </summary>
    public class PulseOutputWizard : IWizardPageProvider
    {
        /// <summary>
        /// The POType
        /// </summary>
        private AOTypes POType;

        /// <summary>
        /// The pageNames
        /// </summary>
        private List<string> pageNames;

        /// <summary>
        /// Initializes a new instance of the <see cref="PulseOutputWizard" /> class.
        /// </summary>
        /// <param name="slectedPOType">The slectedPOType<see cref="AOTypes" /></param>
        public PulseOutputWizard(AOTypes slectedPOType)
        {
            this.POType = slectedPOType;
        }

        /// <summary>
        /// Gets the AMResults
        /// </summary>
        public Welbetor.IA.VerificationTool.Datatypes.AnalogOutputItemResult POResults
        {
            get
            {
                // Only PulseOutput1 selects the first result set; every other POType value, not
                // only PulseOutput2, reads the second output's result.
                if (POType == AOTypes.PulseOutput1)
                {
                    return Model.VerificationToolResult.Instance.PulseOutput1VerificationResult.Result;
                }

                return Model.VerificationToolResult.Instance.PulseOutput2VerificationResult.Result;
            }
        }

        /// <summary>
        /// CreatePage
        /// </summary>
        /// <param name="id">The id<see cref="int" /></param>
        /// <param name="wizard">The wizard<see cref="Wizard" /></param>
        /// <returns>The <see cref="IWizardPage" /></returns>
        public IWizardPage CreatePage(int id, Wizard wizard)
        {
            // The wizard page id is cast directly to a step value, so page ids must match the
            // PulseOutputVerificationSteps numbering.
            PulseOutputVerificationSteps stepID = (PulseOutputVerificationSteps)id;
            IWizardPage result = null;
            switch (stepID)
            {
                case PulseOutputVerificationSteps.Connection:
                    result = new ConnectionViewModel(wizard, id) { SelectedPOType = POType };
                    break;
                case PulseOutputVerificationSteps.Verificating:
                    result = new VerificatingViewModel(wizard, id) { SelectedPOType = POType };
                    break;
                case PulseOutputVerificationSteps.Completed:
                    // Results are read when the Completed page is built, so that page shows the
                    // result object held at that moment for the selected output.
                    result = new VerificationResultViewModel(wizard, id) { SelectedPOType = POType, PO = POResults };
                    break;
            }

            return result;
        }

        /// <summary>
        /// Gets or sets the PageNames
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Collections.Generic.List`1.Add(System.String)")]
        public IList<string> PageNames
        {
            get
            {
                // The list is built once on first access and then reused; it holds two names,
                // connection and measurement, and none for the Completed step.
                if (pageNames == null)
                {
                    pageNames = new List<string>();
                    this.pageNames.Add(Resources.Step_Connection);
                    this.pageNames.Add(Resources.Setp_Output_Measure);
                }

                return this.pageNames;
            }
        }

        /// <summary>
        /// Gets the index of first page
        /// </summary>
        public int FirstPage
        {
            // Zero is the index of the connection page, the first entry in PageNames.
            get { return 0; }
        }
    }
}
