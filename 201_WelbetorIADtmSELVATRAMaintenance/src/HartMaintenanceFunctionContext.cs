/*
 * Maintenance function context for HART devices that queues two checks to run before a write:
 * releasing the user role and releasing write protection. Each check is an ActionSequenceItem that
 * pairs an execute action with a failure handler, and the execute action forwards to the
 * UserRoleOperations or WriteProtectOperator set on this context. Both failure handlers send
 * communication errors and unrecognised failures to OnCommunicationHasError, and treat a user
 * cancel as a request to leave. The context also supplies the device information keys and their
 * display labels.
 */
using System.Collections.Generic;

using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.UI;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using MaintenanceResources = Welbetor.IA.SELVATRA.Maintenance.Resources.Resources;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART
{
    public class HartMaintenanceFunctionContext : MaintenanceFunctionContext
    {
        /// <summary>
        /// CheckWriteProtectOperation
        /// </summary>
        private ActionSequenceItem checkWriteProtectOperation = new ActionSequenceItem();

        /// <summary>
        /// CheckUserRoleOperation
        /// </summary>
        private ActionSequenceItem checkUserRoleOperation = new ActionSequenceItem();

        public HartMaintenanceFunctionContext()
        {
            this.checkWriteProtectOperation = new ActionSequenceItem()
            {
                ExecuteAct = this.ReleaseWriteProtect,
                FailedAct = this.OnReleaseWriteProtectFailed
            };

            this.checkUserRoleOperation = new ActionSequenceItem()
            {
                ExecuteAct = this.ReleaseUserRole,
                FailedAct = this.OnReadUserRoleFailed
            };

            // The user role check is added ahead of the write protect check, and both are appended
            // to WritePreOperations, so anything already in the list stays in front of them.
            this.WritePreOperations.Add(this.checkUserRoleOperation);
            this.WritePreOperations.Add(this.checkWriteProtectOperation);
        }

        /// <summary>
        /// Release write protect
        /// </summary>
        /// <param name="execResultCallback">Execute result callback</param>
        private void ReleaseWriteProtect(ExecuteActionCallback execResultCallback)
        {
            // WriteProtectOperator must be assigned before a write starts; the callback is passed
            // straight through, so the operator reports success or failure to the sequence.
            this.WriteProtectOperator.ReleaseWriteProtect(execResultCallback);
        }


        /// <summary>
        /// Release write protect failed action
        /// </summary>
        /// <param name="args">Execute action callback args</param>
        private void OnReleaseWriteProtectFailed(ExecuteActionCallbackArgs args)
        {
            // Example: args with HasCommunicatinError false, of type ReleaseWriteProtectResultArgs
            // and with IsCanceled true, clears IsBusy and calls ExitOperation.DoExit; every other
            // combination ends in OnCommunicationHasError.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                if (args is ReleaseWriteProtectResultArgs)
                {
                    if((args as ReleaseWriteProtectResultArgs).IsCanceled)
                    {
                        this.IsBusy = false;
                        this.ExitOperation.DoExit();
                    }
                    else
                    {
                        this.OnCommunicationHasError();
                    }
                }
                else
                {
                    this.OnCommunicationHasError();
                }
            }
        }

        /// <summary>
        /// Release user role
        /// </summary>
        /// <param name="execResultCallback">Execute result callback</param>
        private void ReleaseUserRole(ExecuteActionCallback execResultCallback)
        {
            this.UserRoleOperations.ReleaseUserRole(execResultCallback);
        }

        /// <summary>
        /// Release user role failed action
        /// </summary>
        /// <param name="args">Execute action callback args</param>
        private void OnReadUserRoleFailed(ExecuteActionCallbackArgs args)
        {
            // Same decision as the write protect handler, except that a canceled user role release
            // closes the whole function through CloseFunction instead of going through
            // ExitOperation.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                if (args is ReleaseUserRoleResultArgs)
                {
                    if ((args as ReleaseUserRoleResultArgs).IsCanceled)
                    {
                        this.IsBusy = false;
                        this.CloseFunction();
                    }
                    else
                    {
                        this.OnCommunicationHasError();
                    }
                }
                else
                {
                    this.OnCommunicationHasError();
                }
            }
        }

        /// <summary>
        /// Builds a new dictionary on each call, mapping eight fixed keys to localized label text;
        /// lookups must use the keys exactly as written, including spacing.
        /// </summary>
        public override Dictionary<string, string> GetDeviceInfoParameterList()
        {
            var deviceInfoList = new Dictionary<string, string>
            {
                {"Tag", MaintenanceResources.Label_Tag},
                {"Long tag", MaintenanceResources.Label_Long_Tag},
                {"MS code", MaintenanceResources.Label_MSCode},
                {"Style code", MaintenanceResources.Label_StyleCode},
                {"Serial No.", MaintenanceResources.Label_SerialNo},
                {"Transmitter MS code", MaintenanceResources.Label_MSCode_Transmitter},
                {"TransmitterStyle code", MaintenanceResources.Label_TransmitterStyleCode},
                {"Transmitter Serial No.", MaintenanceResources.Label_SerialNo_Tansmitter}
            };

            return deviceInfoList;
        }
    }
}
