/*
 * Exposes the sensor prognosis screen as a non-modal dialog user-interface function. It supplies a
 * maintenance user control agent that creates the sensor prognosis view and its HART view model on
 * demand.
 */
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.UI.HART;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Views;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.ViewModel;
using Welbetor.IA.Device.AdvFunc.UI;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART
{
    [DtmUserInterfaceFunction(7204)]
    [DtmUserInterfaceFunctionControl(UiControlType.Dialog, IsModal = false)]
    public class SensorPrognosisUIFunction : MaintenanceUIFunction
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
                    // The agent is built once on first read; this object serves as both the data
                    // access agent and the UI function, and the lambdas delay creating the view
                    // model and view.
                    this.maintenanceUserControlAgent = new MaintenanceUserControlAgent(
                        this,
                        this,
                        () => new HartSensorPrognosisViewModel(),
                        () => new SensorPrognosisView());
                }
                return this.maintenanceUserControlAgent;
            }
        }
    }
}
