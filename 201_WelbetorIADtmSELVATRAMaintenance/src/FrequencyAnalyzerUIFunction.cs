/*
 * Exposes the frequency analyzer screen as a non-modal dialog user-interface function. Its only
 * job is to supply a maintenance user control agent, which builds the frequency analyzer view and
 * its HART view model when it needs them.
 */
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.UI.HART;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Views;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.ViewModel;
using Welbetor.IA.Device.AdvFunc.UI;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART
{
    [DtmUserInterfaceFunction(7203)]
    [DtmUserInterfaceFunctionControl(UiControlType.Dialog, IsModal = false)]
    public class FrequencyAnalyzerUIFunction : MaintenanceUIFunction
    {
        /// <summary>
        ///     Maintenance user control agent
        /// </summary>
        MaintenanceUserControlAgent maintenanceUserControlAgent;

        /// <summary>
        ///     User control agent
        /// </summary>
        public override MaintenanceUserControlAgent MaintenanceUserControlAgent
        {
            get
            {
                if (this.maintenanceUserControlAgent == null)
                {
                    // The agent is built on first read and reused after that. This object is
                    // passed twice, once as the data access agent and once as the UI function, and
                    // the lambdas put off creating the view model and view until the agent calls
                    // them.
                    this.maintenanceUserControlAgent = new MaintenanceUserControlAgent(
                        this,
                        this,
                        () => new HartFrequencyAnalyzerViewModel(),
                        () => new FrequencyAnalyzerView());
                }
                return this.maintenanceUserControlAgent;
            }
        }
    }
}
