using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor {
    
    
    /// <summary>
    /// Device status data model of one device type. DeviceStatusViewModel loads these lists by
    /// name from the model class it finds in the device assembly.
    /// </summary>
    public interface IDeviceStatusDataModel {
        
        /// <summary>
        /// Status groups to show: key = name of the StatusItem list property, value = caption.
        /// </summary>
        Dictionary<string, string> AlarmList { get; set; }
        
        List<StatusItem> DeviceStatusItems { get; set; }
        
        /// <summary>
        /// Process variables to show: key = display key, value = device variable name.
        /// </summary>
        Dictionary<string, string> VariableList { get; set; }
        
        /// <summary>
        /// Variables (units) read before the process variables.
        /// </summary>
        Dictionary<string, string> PreReadVariableList { get; set; }
        
        /// <summary>
        /// Variables the status display reads from the device.
        /// </summary>
        List<ICommunicationData> CommDataList { get; set; }
    }
}
