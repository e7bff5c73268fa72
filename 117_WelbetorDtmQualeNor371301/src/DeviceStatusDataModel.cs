namespace Welbetor.Dtm.QualeNor._371301
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Reflection;

    #endregion using

    /// <summary>
    /// This class create a list of all variables need to call WR
    /// </summary>
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        #region private fields

        /// <summary>
        /// Alarm's value representing WARN condition;
        /// </summary>
        private const uint WARN = 0x01;

        /// <summary>
        /// Alarm's value representing ERROR condition;
        /// </summary>
        private const uint ERROR = 0x02;

        /// <summary>
        /// A list of all alarm which will be check by EDDL
        /// </summary>
        private Dictionary<string, string> alarmList;

        /// <summary>
        /// Source text of status items of current status
        /// </summary>
        private List<StatusItem> deviceStatusItems;

        /// <summary>
        /// Source text of status items representing hardware faillare
        /// </summary>
        private List<StatusItem> hardwareFailureItems;

        /// <summary>
        /// Transducer Status Items: This value represents the transducer status
        /// </summary>
        private List<StatusItem> transducerStatusItems;

        /// <summary>
        /// Configuration Status Items. This status item relates to the 21CFR part 11 regulation.Wrong settings will lead to bad measurement values.
        /// </summary>
        private List<StatusItem> configurationStatusItems;
        /// <summary>
        /// The dictionary of variables will be used to call GET_DD_VARIABLE_BY_NAME
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();

        /// <summary>
        /// The dictionary of pre-read variables will be used to call GET_DD_VARIABLE_BY_NAME
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();

        /// <summary>
        /// List of communication data for updating variables
        /// </summary>
        private List<ICommunicationData> commDataList;

        #endregion private fields

        #region public properties

        /// <summary>
        /// Initializes a new instance of the DeviceStatusDataModel class.
        /// </summary>
        public DeviceStatusDataModel()
        {
            // Every list starts empty, so the properties are not null when the configuration load
            // below fails before its assignments.
            this.alarmList = new Dictionary<string, string>();
            this.deviceStatusItems = new List<StatusItem>();
            this.hardwareFailureItems = new List<StatusItem>();
            this.transducerStatusItems = new List<StatusItem>();
            this.configurationStatusItems = new List<StatusItem>();
            this.commDataList = new List<ICommunicationData>();

            // CreateDeviceStatusList and CreateVariableList fill their dictionaries with
            // Dictionary.Add, which throws on a duplicate key, so neither may run twice on one
            // instance. The result of CreateDeviceStatusData is discarded here, and a failed load
            // shows only as the empty lists set above.
            this.CreateDeviceStatusList();
            this.CreateDeviceStatusData();
            this.CreateVariableList();
        }

        #endregion public properties

        #region private methods

        /// <summary>
        /// Create a list of supported alarm
        /// </summary>
        /// <returns>Return True </returns>
        private bool CreateDeviceStatusList()
        {
            // Keys match the names of the four status group properties of this class, and values
            // are the display captions. There is one entry per group.
            this.alarmList.Add("DeviceStatusItems", "Device Status");
            this.alarmList.Add("HardwareFailureItems", "Hardware Failure");
            this.alarmList.Add("TransducerStatusItems", "Transducer Status");
            this.alarmList.Add("ConfigurationStatusItems", "Configuration");

            return true;
        }

        /// <summary>
        /// Create the alarm status items
        /// </summary>
        /// <returns>Return true if success, return false if something wrong happens</returns>
        private bool CreateDeviceStatusData()
        {
            // Any exception from resolving the device identity or reading the file is swallowed
            // and reported only as false. Fields not yet reassigned keep the empty lists set in
            // the constructor.
            try
            {
                // The device configuration is located from the path of this assembly, so the
                // result depends on where the plug-in is loaded from.
                var devIdentResolver = new QualeNorDeviceIdentResolver(Assembly.GetExecutingAssembly().Location);
                devIdentResolver.Initialize();
                var statusConfigFile = new DeviceStatusConfigFile(devIdentResolver.DeviceConfigDirInfo, devIdentResolver.StrDevTypeId, devIdentResolver.StrDevRev);
                statusConfigFile.Initialize();

                this.deviceStatusItems = statusConfigFile.ConfigFileData.DeviceStatusItems;
                this.hardwareFailureItems = statusConfigFile.ConfigFileData.HardwareFailureItems;
                this.transducerStatusItems = statusConfigFile.ConfigFileData.TransducerStatusItems;
                // The file data names this group ConfigurationItems. Here it is stored as
                // ConfigurationStatusItems, matching the key "ConfigurationStatusItems" in the
                // alarm list.
                this.configurationStatusItems = statusConfigFile.ConfigFileData.ConfigurationItems;
                this.commDataList = statusConfigFile.ConfigFileData.CommunicationData;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create a list of all variables which need to call GET_DD_VARIABLE_BY_NAME
        /// </summary>
        private void CreateVariableList()
        {
            // Key and value differ for two entries: "flow_rate_per_value" holds "flow_rate_per"
            // and "totalizer_value" holds "total_digital_value". Lookups must use the key, not the
            // variable name.
            this.variableList.Add("flow_rate_digital_value", "flow_rate_digital_value");
            this.variableList.Add("flow_rate_per_value", "flow_rate_per");
            this.variableList.Add("totalizer_value", "total_digital_value");
            // The unit names go into the separate pre-read dictionary, not into the value list
            // above.
            this.preReadVariableList.Add("flow_rate_digital_unit", "flow_rate_digital_unit");
            this.preReadVariableList.Add("total_digital_unit", "total_digital_unit");
        }
        #endregion  private methods
        #region Accessors and mutators
        /// <summary>
        /// Gets or sets Alarm List and status of alarm
        /// </summary>
        public Dictionary<string, string> AlarmList
        {
            get
            {
                return this.alarmList;
            }

            // A new dictionary replaces the four groups added by CreateDeviceStatusList.
            set
            {
                this.alarmList = value;
            }
        }

        /// <summary>
        /// Gets or sets Source text of status items of current status
        /// </summary>
        public List<StatusItem> DeviceStatusItems
        {
            get
            {
                return this.deviceStatusItems;
            }

            set
            {
                this.deviceStatusItems = value;
            }
        }

        /// <summary>
        /// Gets or sets Source text of status items representing hardware failailare
        /// </summary>
        public List<StatusItem> HardwareFailureItems
        {
            get
            {
                return this.hardwareFailureItems;
            }

            set
            {
                this.hardwareFailureItems = value;
            }
        }

        /// <summary>
        /// Gets or sets Transducer Status Items: This value represents the transducer status
        /// </summary>
        public List<StatusItem> TransducerStatusItems
        {
            get
            {
                return this.transducerStatusItems;
            }

            set
            {
                this.transducerStatusItems = value;
            }
        }
        /// <summary>
        /// Gets or sets Configuration Status Items. This status item relates to the 21CFR part 11 regulation.Wrong settings will lead to bad measurement values.
        /// </summary>
        public List<StatusItem> ConfigurationStatusItems
        {
            get
            {
                return this.configurationStatusItems;
            }

            set
            {
                this.configurationStatusItems = value;
            }
        }

        /// <summary>
        /// Gets or sets The list of variables will be used to call GET_DD_VARIABLE_BY_NAME
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get
            {
                return this.variableList;
            }

            // A new dictionary replaces the three entries added by CreateVariableList.
            set
            {
                this.variableList = value;
            }
        }
        /// <summary>
        /// Gets or sets The dictionary of pre-read variables will be used to call GET_DD_VARIABLE_BY_NAME
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            get
            {
                return this.preReadVariableList;
            }

            set
            {
                this.preReadVariableList = value;
            }
        }

        /// <summary>
        /// Gets or sets a list of communication data structure
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            get
            {
                return this.commDataList;
            }
            set
            {
                this.commDataList = value;
            }
        }



        #endregion Accessors and mutators
    }
}
