/*
 * User control agent whose function context is a HartMaintenanceFunctionContext. The context is
 * created on first access and wired with its parameter store and with the write protect, service
 * mode, exception, exit and user role operations. The Context override returns that same instance,
 * so base-class code and callers of MaintenanceContext share one context per agent.
 */
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.Dtm.Device.AdvFunc.UI;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.WriteProtect;
using Welbetor.IA.SELVATRA.Maintenance.UI;
using System;
using System.Windows.Controls;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Model;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART
{
    /// <summary>
    ///     User control agent
    /// </summary>
    public class MaintenanceUserControlAgent : UserControlAgent
    {
        HartMaintenanceFunctionContext maintenanceContext;

        public HartMaintenanceFunctionContext MaintenanceContext
        {
            get
            {
                if (maintenanceContext == null)
                {
                    // Parameters is assigned right after construction because the service mode,
                    // exception and exit operations below receive
                    // this.maintenanceContext.Parameters when they are built; assigning it later
                    // would hand them whatever the property held before.
                    this.maintenanceContext = new HartMaintenanceFunctionContext();
                    this.maintenanceContext.Parameters = new WriteBackParameters(this.maintenanceContext);
                    this.maintenanceContext.WriteProtectOperator = new MaintenanceWriteProtectOperation(this.maintenanceContext);
                    this.maintenanceContext.ServiceModeOperation = new MaintenanceServiceModeOperation(this.maintenanceContext, this.maintenanceContext.Parameters);
                    this.maintenanceContext.ExceptionOperation = new MaintenanceExceptionOperation(this.maintenanceContext, this.maintenanceContext.Parameters, new ExceptionOperationUI());
                    this.maintenanceContext.ExitOperation = new MaintenanceExitOperation(this.maintenanceContext, this.maintenanceContext.Parameters);
                    this.maintenanceContext.UserRoleOperations = new MaintenanceUserRoleOperation(this.maintenanceContext);
                }
                return maintenanceContext;
            }
        }

        public MaintenanceUserControlAgent(
            IUIDataAccessAgent uiDataAccessAgent,
            IUIFunction uiFunction,
            Func<IUserControlViewModel> vmCreator,
            Func<UserControl> viewCreator)
            : base(uiDataAccessAgent, uiFunction, vmCreator, viewCreator)
        {
        }

        public override FunctionContext Context
        {
            get
            {
                // Reading Context runs the lazy creation above if it has not already happened.
                return this.MaintenanceContext;
            }
        }
    }
}
