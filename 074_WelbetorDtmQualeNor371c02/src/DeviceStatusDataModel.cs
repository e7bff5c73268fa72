/*
 * Builds the data behind a device status view. It loads four status item lists and a communication
 * data list from a device configuration file located through an identity resolver. It also builds
 * a table mapping list names to display captions, and two key-to-name tables for process values
 * and their units. The constructor runs three fill steps in order and ignores their results, so a
 * failed load leaves a usable model with empty lists. Every list and table is exposed through a
 * settable property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Welbetor.Dtm.QualeNor._371c02
{
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        private const uint WARN = 1;
        private const uint ERROR = 2;

        Dictionary<string, string> variableList = new Dictionary<string, string>();
        Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        Dictionary<string, string> alarmList = new Dictionary<string, string>();
        /// <summary>
        /// These start as empty lists, so the properties return empty lists rather than null when
        /// loading fails before the fields are reassigned.
        /// </summary>
        private List<StatusItem> deviceStatusItems = new List<StatusItem>();
        private List<StatusItem> hardwareFailureItems = new List<StatusItem>();
        private List<StatusItem> transducerStatusItems = new List<StatusItem>();
        private List<StatusItem> configurationStatusItems = new List<StatusItem>();
        private List<ICommunicationData> commDataList = new List<ICommunicationData>();

        public DeviceStatusDataModel()
        {
            CreateDeviceStatusList();
            CreateDeviceStatusData();
            CreateVariableList();
        }

        private bool CreateDeviceStatusList()
        {
            // The four keys equal the property names DeviceStatusItems, HardwareFailureItems,
            // TransducerStatusItems and ConfigurationStatusItems, each paired with its display
            // caption.
            alarmList.Add("DeviceStatusItems", "Device Status");
            alarmList.Add("HardwareFailureItems", "Hardware Failure");
            alarmList.Add("TransducerStatusItems", "Transducer Status");
            alarmList.Add("ConfigurationStatusItems", "Configuration");

            // This always returns true, and the constructor does not look at the result.
            return true;
        }

        private bool CreateDeviceStatusData()
        {
            try
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                QualeNorDeviceIdentResolver resolver = new QualeNorDeviceIdentResolver(asm.Location);
                if (!resolver.Initialize())
                {
                }

                // The config file gets the resolver's directory together with its device type id
                // and revision strings.
                DeviceStatusConfigFile configFile = new DeviceStatusConfigFile(resolver.DeviceConfigDirInfo, resolver.StrDevTypeId, resolver.StrDevRev);
                if (!configFile.Initialize())
                {
                }

                // From here the fields take the list objects ConfigFileData returns, replacing the
                // empty defaults, and a null returned here replaces them too. If a later line
                // throws, the lists already assigned keep their new values and the rest stay
                // empty.
                this.deviceStatusItems = configFile.ConfigFileData.DeviceStatusItems;
                this.hardwareFailureItems = configFile.ConfigFileData.HardwareFailureItems;
                this.transducerStatusItems = configFile.ConfigFileData.TransducerStatusItems;
                this.configurationStatusItems = configFile.ConfigFileData.ConfigurationItems;
                this.commDataList = configFile.ConfigFileData.CommunicationData;
            }
            catch (Exception)
            {
                // This returns false only when an exception escaped the load; the constructor
                // discards the result, so a caller cannot tell a failed load from an empty one.
                return false;
            }
            return true;
        }

        /// <summary>
        /// The setter swaps the whole table, including the four captions filled at construction.
        /// </summary>
        public Dictionary<string, string> AlarmList
        {
            get { return alarmList; }
            set { alarmList = value; }
        }
        public List<StatusItem> DeviceStatusItems
        {
            get { return deviceStatusItems; }
            set { deviceStatusItems = value; }
        }
        public List<StatusItem> HardwareFailureItems
        {
            get { return hardwareFailureItems; }
            set { hardwareFailureItems = value; }
        }
        public List<StatusItem> TransducerStatusItems
        {
            get { return transducerStatusItems; }
            set { transducerStatusItems = value; }
        }
        public List<StatusItem> ConfigurationStatusItems
        {
            get { return configurationStatusItems; }
            set { configurationStatusItems = value; }
        }

        public Dictionary<string, string> VariableList
        {
            get { return variableList; }
            set { variableList = value; }
        }
        public Dictionary<string, string> PreReadVariableList
        {
            get { return preReadVariableList; }
            set { preReadVariableList = value; }
        }

        public List<ICommunicationData> CommDataList
        {
            get { return commDataList; }
            set { commDataList = value; }
        }

        /// <summary>
        /// This adds the same seven value keys and seven unit keys as the condensed status model;
        /// Add throws on a duplicate key, and this method runs outside any try.
        /// </summary>
        private void CreateVariableList()
        {
            variableList.Add("velocity_value", "Velocity_var");
            variableList.Add("volume_flow_value", "Volume_var");
            variableList.Add("mass_flow_value", "Mass_var");
            variableList.Add("totalizer1_value", "Totalizer_1");
            variableList.Add("totalizer2_value", "Totalizer_2");
            variableList.Add("totalizer3_value", "Totalizer_3");
            variableList.Add("noise_level_value", "Flow_noise_value");

            preReadVariableList.Add("velocity_unit", "Velocity_flow_unit");
            preReadVariableList.Add("volume_flow_unit", "Volume_flow_unit");
            preReadVariableList.Add("mass_flow_unit", "Mass_flow_unit");
            preReadVariableList.Add("totalizer1_unit", "Total_1_unit");
            preReadVariableList.Add("totalizer2_unit", "Total_2_unit");
            preReadVariableList.Add("totalizer3_unit", "Total_3_unit");
            preReadVariableList.Add("noise_level_unit", "noise_level_digital_unit");
        }
    }
}
