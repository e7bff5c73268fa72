/// <summary>
/// CondensedStatus common function.
/// </summary>
namespace CondensedStatus.Infrastructure
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;   
    using Welbetor.Dtm.CondensedStatus.Infrastructure;
    using System.Collections.ObjectModel;
    
    /// <summary>
    /// This interface provide some common function for CondensedStatus DTM
    /// </summary>
    public interface ICondensedStatusFunction
    {
        /// <summary>
        /// Write Config information.
        /// </summary>
        /// <param name="requestData">Return Config Information</param>
        void ApplyConfig(ref List<byte> requestData);

        /// <summary>
        /// ApplySimulation information to device.
        /// </summary>
        /// <param name="requestData">Simulation status</param>
        void ApplySimulation(ref Dictionary<uint, byte[]> requestData);
        
        /// <summary>
        /// Read Status from device.
        /// </summary>
        /// <param name="resultData">Result data</param>
        /// <returns>Read status result</returns>
        bool ReadStatus(ref byte[] resultData);
        
        /// <summary>
        /// ReadMapping from device.
        /// </summary>
        /// <param name="resultData">Result data</param>
        void ReadMapping(ref List<byte> resultData);

        /// <summary>
        /// SetDefaultSetting from device.
        /// </summary>
        /// <param name="resultData">Result data</param>
        void SetDefaultSetting(ref List<byte> resultData);

        /// <summary>
        /// Change Simulation Bit to on or off.
        /// </summary>
        /// <param name="simulationMode">Simulation mode</param>
        /// <param name="resultData">Result data</param>
        void ChangeSimulationBit(int simulationMode, ref byte[] resultData);

        /// <summary>
        /// Get Device information from technical temp model.
        /// </summary>
        /// <param name="vendorId">out parameter vendor Id</param>
        /// <param name="devTypeId">out parameter device type Id</param>
        /// <param name="devRevId">out parameter device revision Id</param>
        /// <param name="deviceTag">out parameter Device tag</param>
        /// <param name="descriptor">out parameter Descriptor</param>
        /// <param name="message">out parameter message</param>
        /// <param name="deviceId">out parameter device Id</param>
        /// <param name="longTag">out parameter longTag</param>
        void GetDeviceInformation(out string vendorId, out string devTypeId, out string devRevId, out string deviceTag, out string descriptor, out string message, out string deviceId, out string longTag);

        /// <summary>
        /// Show Message
        /// </summary>
        void ShowMessage(string message);

        /// <summary>
        /// Show message with OK Cancel
        /// </summary>
        /// <param name="message1">Message need to be show</param>
        /// <param name="caption">caption of message</param>
        /// <returns>Return true if user click OK</returns>
        bool ShowMessageOKCancel(string message1, string caption);

        /// <summary>
        /// Read process variables from device.
        /// </summary>
        /// <param name="processVariables">Process variables collection</param>
        void ReadProcessVariables(ref ObservableCollection<CondensedStatusProcessVariables> processVariables);
    }
}
