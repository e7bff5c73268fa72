/*
 * Builds the two pages of the insulation resistance wizard for one chosen terminal. CreatePage
 * maps a step id to either a connection page or a measurement page. The measurement page gets a
 * display name from GetSelectName and the matching result object from the shared
 * VerificationToolResult instance. Both are chosen by the ResistanceTypes value fixed in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.InsResistance
{
    public class InsResistanceWizard : Welbetor.IA.WPF.Toolkit.Navigation.IWizardPageProvider
    {
        /// <summary>
        /// Holds the ResistanceTypes value given to the constructor. GetSelectName and IRResult
        /// both branch on it.
        /// </summary>
        private ResistanceTypes terminalName;
        private List<string> pageNames;

        /// <summary>
        /// Initializes a new instance of the <see cref="InsResistanceWizard"/> class.
        /// </summary>
        /// <param name="slectedType">Type of the slected.</param>
        public InsResistanceWizard(ResistanceTypes slectedType)
        {
            terminalName = slectedType;
        }

        /// <summary>
        /// Gets the name of the slect.
        /// </summary>
        private string GetSelectName()
        {
            // Stays empty for any ResistanceTypes value other than the three handled below.
            string name = string.Empty;

            // The mapping is InsulationEx2 to "EX1", InsulationTerA to "A", and InsulationTerB to
            // "B".
            if (terminalName == ResistanceTypes.InsulationEx2)
            {
                name = "EX1";
            }
            else if (terminalName == ResistanceTypes.InsulationTerA)
            {
                name = "A";
            }
            else if (terminalName == ResistanceTypes.InsulationTerB)
            {
                name = "B";
            }

            return name;
        }

        /// <summary>
        /// Result object for the chosen terminal, read from the shared instance on each access.
        /// </summary>
        public InsResistanceItemResult IRResult
        {
            get
            {
                if (terminalName == ResistanceTypes.InsulationEx2)
                {
                    return VerificationToolResult.Instance.InsResistanceEXCVerificationResult;
                }
                else if (terminalName == ResistanceTypes.InsulationTerA)
                {
                    return VerificationToolResult.Instance.InsResistanceACVerificationResult;
                }
                else if (terminalName == ResistanceTypes.InsulationTerB)
                {
                    return VerificationToolResult.Instance.InsResistanceBCVerificationResult;
                }
                else
                {
                    // Any type not listed falls back to the EXC result, the same one InsulationEx2
                    // uses.
                    return VerificationToolResult.Instance.InsResistanceEXCVerificationResult;
                }
            }
        }

        /// <summary>
        /// Creates the page.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="wizard">The wizard.</param>
        public IWizardPage CreatePage(int id, Welbetor.IA.WPF.Toolkit.Navigation.Wizard wizard)
        {
            InsResistanceVerificationSteps step = (InsResistanceVerificationSteps)id;
            IWizardPage page = null;

            switch (step)
            {
                case InsResistanceVerificationSteps.Connection:
                    // The connection page is built with no terminal-specific settings.
                    page = new ConnectionViewModel(wizard, id);
                    break;
                case InsResistanceVerificationSteps.MeasureResistance:
                    // Label and result both come from terminalName. For the three handled types
                    // they therefore refer to the same terminal.
                    page = new VerificationResultViewModel(wizard, id)
                    {
                        SlectedTerminalName = GetSelectName(),
                        IR = IRResult
                    };
                    break;
            }

            // Null for any id outside the two handled steps.
            return page;
        }

        /// <summary>
        /// Gets the name of the pages.
        /// </summary>
        /// <value>The name of the pages.</value>
        public System.Collections.Generic.IList<string> PageNames
        {
            get
            {
                // Two titles, built on the first read and reused after that.
                if (pageNames == null)
                {
                    pageNames = new List<string>();
                    pageNames.Add(Resources.Resources.Step_Attention);
                    pageNames.Add(Resources.Resources.Step_Measure_Resistance);
                }
                return pageNames;
            }
        }

        /// <summary>
        /// Gets the first page.
        /// </summary>
        /// <value>The first page.</value>
        public int FirstPage
        {
            get { return (int)InsResistanceVerificationSteps.Connection; }
        }
    }
}
