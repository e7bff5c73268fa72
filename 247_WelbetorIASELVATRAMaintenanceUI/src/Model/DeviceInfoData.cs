/*
 * Reads device information from the device. ParseResponseMessage stores the nested string
 * dictionary and the IsIntegral flag from the response, then raises the update event.
 */
using System.Collections.Generic;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class DeviceInfoData : MonitorBaseDataUpdater<DeviceInformationRequestMessage, DeviceInformationResponseMessage>
    {
        /// <summary>
        /// Null until the first response is parsed, because nothing else in this class assigns it.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> DevicenInfos { get; set; }
        public bool IsIntegral { get; set; }

        protected override DeviceInformationRequestMessage CreateRequestMessage()
        {
            return new DeviceInformationRequestMessage();
        }

        protected override void ParseResponseMessage(DeviceInformationResponseMessage response)
        {
            DevicenInfos = response.DevicenInfos;
            IsIntegral = response.IsIntegral;
            RaiseDataUpdateEvent();
        }
    }
}
