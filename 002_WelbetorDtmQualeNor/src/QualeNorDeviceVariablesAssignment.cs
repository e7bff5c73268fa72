/*
 * Requests the device variables in the inherited RequestDeviceVariableCodeList through the main
 * window, hands the reply to the inherited variable and unit assignment, then notifies the caller.
 */
using System;
using System.Linq;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Windows.Controls;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// DeviceVariableを要求し経過値に割り当てるクラス(WpfAdvUが使用)
    /// </summary>
    public class QualeNorDeviceVariablesAssignment : DeviceVariablesAssignment
    {
        /// <summary>
        /// The only state kept; every request goes through this window, which the constructor sets
        /// once.
        /// </summary>
        private IWpfEddlCommunicateFunction _mainWindow;

        public QualeNorDeviceVariablesAssignment(IWpfEddlCommunicateFunction mainWindow)
        {
            _mainWindow = mainWindow;
        }

        /// <summary>
        /// Returns at once; assignment happens later inside the reply callback.
        /// </summary>
        public void RequestAssignedDeviceVariablesAsync(Action callbackAction = null, bool useDragonX = false)
        {
            // The response callback ignores response codes and device statuses; on a communication
            // error nothing is assigned.
            _mainWindow.GetItemValue(RequestDeviceVariableCodeList.Values.ToList(), (response, responseCodes, deviceStatuses, commError) =>
            {
                if (commError != null && commError.IsCommunicationError)
                {
                    // The caller's callback is skipped too, so a caller waiting on it is not
                    // notified after a failed read.
                    return;
                }
                // Variables are assigned before units, both from the same response.
                this.AssignVariables(response);
                this.AssignUnits(response);
                if (callbackAction != null)
                {
                    callbackAction();
                }
            }, useDragonX);
        }
    }
}
