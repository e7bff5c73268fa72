using System;
using System.Collections.Generic;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    /// <summary>
    /// Device information fragment: shows the device's identity parameters (tag, MS code, serial
    /// numbers...) read by its DeviceInfoData, labelled with the context's parameter list.
    /// </summary>
    public class DeviceInfoDataViewModel : ComponentViewModelBase
    {
        private DeviceInfoData dataSource;

        public DeviceInfoData DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource != null)
                {
                    dataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
                }
                dataSource = value;
                if (dataSource != null)
                {
                    dataSource.DataUpdatedEvent += dataSource_DataUpdatedEvent;
                }
            }
        }

        public override IDataUpdater DataUpdater
        {
            get { return this.DataSource; }
        }

        private List<DisplayValueItem<string>> items = new List<DisplayValueItem<string>>();

        /// <summary>
        /// One row per device parameter read, in the order of the context's parameter list.
        /// </summary>
        public List<DisplayValueItem<string>> Items
        {
            get { return items; }
        }

        /// <summary>
        /// Integral or remote type of the device, as last read.
        /// </summary>
        public bool IsIntegral
        {
            get { return this.DataSource != null && this.DataSource.IsIntegral; }
        }

        void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.DataSource == null || this.DataSource.DevicenInfos == null)
            {
                return;
            }

            // The values of every group, by parameter name.
            var values = new Dictionary<string, string>();
            foreach (var group in this.DataSource.DevicenInfos.Values)
            {
                foreach (var value in group)
                {
                    values[value.Key] = value.Value;
                }
            }

            var newItems = new List<DisplayValueItem<string>>();
            Dictionary<string, string> labels = this.Context != null ? this.Context.GetDeviceInfoParameterList() : new Dictionary<string, string>();
            foreach (var label in labels)
            {
                string value;
                if (values.TryGetValue(label.Key, out value))
                {
                    newItems.Add(new DisplayValueItem<string>() { Label = label.Value, Value = value });
                    values.Remove(label.Key);
                }
            }
            // Parameters the list does not name are shown under their own name.
            foreach (var value in values)
            {
                newItems.Add(new DisplayValueItem<string>() { Label = value.Key, Value = value.Value });
            }

            this.items = newItems;
            AsyncRaisePropertyChanged("Items");
            AsyncRaisePropertyChanged("IsIntegral");
        }

        public override void Dispose()
        {
            if (dataSource != null)
            {
                dataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
            }
        }
    }
}
