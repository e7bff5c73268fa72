/*
 * Holds the device-status groups a status view shows, filled once in the constructor from a device
 * configuration file. CreateDeviceStatusList first puts five group names into alarmList.
 * CreateDeviceStatusData then passes those names to the config file and picks each group's item
 * list out of the loaded collection by the same names. It also takes the communication data and
 * supplies one default entry when the file gives none. A fixed variable map and a pre-read map are
 * added last.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.QualeNor._376004
{
    /// <summary>
    /// Device Status Model
    /// </summary>
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        /// <summary>
        /// WARN
        /// </summary>
        private const uint WARN = 1;

        /// <summary>
        /// Error
        /// </summary>
        private const uint ERROR = 2;

        /// <summary>
        /// variableList
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();

        /// <summary>
        /// preReadVariableList
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();

        /// <summary>
        /// Alarm list
        /// </summary>
        private Dictionary<string, string> alarmList;

        /// <summary>
        /// DeviceStatusItems
        /// </summary>
        private List<StatusItem> deviceStatusItems;

        /// <summary>
        /// HardwareFailureItems
        /// </summary>
        private List<StatusItem> hardwareFailureItems;

        /// <summary>
        /// TransducerStatusItems
        /// </summary>
        private List<StatusItem> transducerStatusItems;

        /// <summary>
        /// ConfigurationStatusItems
        /// </summary>
        private List<StatusItem> configurationStatusItems;

        /// <summary>
        /// Device information status items.
        /// </summary>
        private List<StatusItem> deviceInformationStatusItems;

        /// <summary>
        /// communication data list
        /// </summary>
        private List<ICommunicationData> commDataList;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceStatusDataModel"/> class.
        /// </summary>
        public DeviceStatusDataModel()
        {
            // Every collection is created before the Create calls, so a load that throws before
            // its first assignment leaves empty lists instead of null. The later assignments in
            // CreateDeviceStatusData replace these instances outright.
            this.alarmList = new Dictionary<string, string>();
            this.deviceStatusItems = new List<StatusItem>();
            this.hardwareFailureItems = new List<StatusItem>();
            this.transducerStatusItems = new List<StatusItem>();
            this.configurationStatusItems = new List<StatusItem>();
            this.deviceInformationStatusItems = new List<StatusItem>();
            this.commDataList = new List<ICommunicationData>();
            // Order matters: CreateDeviceStatusData passes alarmList.Values to the config file, so
            // alarmList must already hold its five entries. Both Create methods return a bool, and
            // the constructor ignores it.
            CreateDeviceStatusList();
            CreateDeviceStatusData();
            CreateVariableList();
        }

        /// <summary>
        /// Gets or sets AlarmList
        /// </summary>
        public Dictionary<string, string> AlarmList
        {
            get
            {
                return alarmList;
            }

            set
            {
                // Setting a new dictionary after construction does not reload the status groups;
                // they were read once, using the original names.
                this.alarmList = value;
            }
        }

        /// <summary>
        ///  Gets or sets DeviceStatusItems
        /// </summary>
        public List<StatusItem> DeviceStatusItems
        {
            get
            {
                return deviceStatusItems;
            }

            set
            {
                this.deviceStatusItems = value;
            }
        }

        /// <summary>
        /// Gets or sets HardwareFailureItems
        /// </summary>
        public List<StatusItem> HardwareFailureItems
        {
            get
            {
                return hardwareFailureItems;
            }

            set
            {
                this.hardwareFailureItems = value;
            }
        }

        /// <summary>
        /// Gets or sets TransducerStatusItems
        /// </summary>
        public List<StatusItem> TransducerStatusItems
        {
            get
            {
                return transducerStatusItems;
            }

            set
            {
                this.transducerStatusItems = value;
            }
        }

        /// <summary>
        /// Gets or sets ConfigurationStatusItems
        /// </summary>
        public List<StatusItem> ConfigurationStatusItems
        {
            get
            {
                return configurationStatusItems;
            }

            set
            {
                this.configurationStatusItems = value;
            }
        }

        /// <summary>
        /// Gets or sets DeviceInformationStatusItems
        /// </summary>
        public List<StatusItem> DeviceInformationStatusItems
        {
            get
            {
                return deviceInformationStatusItems;
            }

            set
            {
                this.deviceInformationStatusItems = value;
            }
        }

        /// <summary>
        /// Gets or sets variableList
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get
            {
                return variableList;
            }

            set
            {
                this.variableList = value;
            }
        }

        /// <summary>
        /// Gets or sets preReadVariableList
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            get
            {
                return preReadVariableList;
            }

            set
            {
                this.preReadVariableList = value;
            }
        }

        /// <summary>
        /// Gets or sets comm data list.
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            get
            {
                return commDataList;
            }

            set
            {
                this.commDataList = value;
            }
        }

        /// <summary>
        /// Create Device Status List
        /// </summary>
        /// <returns>true</returns>
        private bool CreateDeviceStatusList()
        {
            // Keys are the names of this class's list properties. Values are the group names, and
            // they are exactly the strings CreateDeviceStatusData searches for, so renaming a
            // value here means changing the matching lookup too.
            alarmList.Add("DeviceStatusItems", "Device Status");
            alarmList.Add("HardwareFailureItems", "Hardware Failure");
            alarmList.Add("TransducerStatusItems", "Transducer Status");
            alarmList.Add("ConfigurationStatusItems", "Configuration");
            alarmList.Add("DeviceInformationStatusItems", "Device Information");
            return true;
        }

        /// <summary>
        /// Create Device Status Data from the device configuration file
        /// </summary>
        /// <returns>true if loaded, otherwise false</returns>
        private bool CreateDeviceStatusData()
        {
            try
            {
                // The resolver is built from the executing assembly's path and initialized before
                // its directory, device type id and revision are handed to the config file. The
                // config file is initialized with the group names before ConfigFileData is read.
                QualeNorDeviceIdentResolver identResolver = new QualeNorDeviceIdentResolver(System.Reflection.Assembly.GetExecutingAssembly().Location);
                identResolver.Initialize();
                DeviceStatusConfigFile configFile = new DeviceStatusConfigFile(identResolver.DeviceConfigDirInfo, identResolver.StrDevTypeId, identResolver.StrDevRev);
                configFile.Initialize(alarmList.Values);
                // Each group is found by an exact, case-sensitive == comparison on the key, taking
                // the first match. The Value of that entry replaces the list made in the
                // constructor.
                deviceStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Device Status").Value;
                hardwareFailureItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Hardware Failure").Value;
                transducerStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Transducer Status").Value;
                configurationStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Configuration").Value;
                deviceInformationStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Device Information").Value;
                // When the file supplies no communication data, a one-element list is used
                // instead, holding a single __DEVICE_STATUS entry built from the fixed arguments
                // shown. If an exception occurs before this line, commDataList keeps the empty
                // list from the constructor and gets no default entry.
                commDataList = configFile.ConfigFileData.CommunicationData;
                if (commDataList == null)
                {
                    commDataList = new List<ICommunicationData>();
                    commDataList.Add(new CommunicationData("__DEVICE_STATUS", 48, 1, 1));
                }
            }
            catch (Exception)
            {
                // Any failure ends the load here. Groups assigned before the exception keep the
                // file's lists, later ones keep the constructor's empty lists, and the caller
                // ignores the false result.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create Variable List
        /// </summary>
        private void CreateVariableList()
        {
            // These are the same four value pairs and four pre-read pairs as in
            // CondensedStatusConfigDataModel, with the value entries added in a different order.
            // Add would throw ArgumentException if any key repeated.
            variableList.Add("mass_flow_digital_value", "PROCESS_VAR_mass_flow");
            variableList.Add("density_digital_value", "PROCESS_VAR_density");
            variableList.Add("temperature_digital_value", "PROCESS_VAR_temperature");
            variableList.Add("volume_flow_digital_value", "PROCESS_VAR_vol_flow");

            preReadVariableList.Add("mass_flow_units", "MASS_FLOW_unit");
            preReadVariableList.Add("volume_flow_digital_unit", "VOLUME_FLOW_unit");
            preReadVariableList.Add("density_digital_unit", "DENSITY_unit");
            preReadVariableList.Add("temperature_digital_unit", "TEMPERATURE_unit");
        }
    }
}
