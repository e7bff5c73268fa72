using System;
using System.Collections.Generic;
using System.Reflection;

namespace Welbetor.Dtm.QualeNor._371a01
{
    /// <summary>
    /// DeviceStatusDataModel : IDeviceStatusDataModel
    /// </summary>
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        /// <summary>
        /// Bit filed define
        /// </summary>
        private const uint WARN = 0x00000001;
        private const uint ERROR = 0x00000002;

        /// <summary>
        /// Keys match the names of the item list properties of this class, and values are the group
        /// captions.
        /// </summary>
        private Dictionary<string, string> alarmList;
        private List<StatusItem> deviceStatusItems;
        private List<StatusItem> hardwareFailureItems;
        private List<StatusItem> transducerStatusItems;
        private List<StatusItem> configurationStatusItems;
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        private List<ICommunicationData> commDataList;

        /// <summary>
        /// DeviceStatusDataModel
        /// </summary>
        public DeviceStatusDataModel()
        {
            // Initialize container
            this.alarmList = new Dictionary<string, string>();
            // Empty lists are created first, so each property is a non-null list even when the
            // config file cannot be read.
            this.deviceStatusItems = new List<StatusItem>();
            this.hardwareFailureItems = new List<StatusItem>();
            this.transducerStatusItems = new List<StatusItem>();
            this.configurationStatusItems = new List<StatusItem>();
            this.commDataList = new List<ICommunicationData>();

            // Create device status list
            this.CreateDeviceStatusList();

            // Create device status data
            this.CreateDeviceStatusData();

            // Create variable list
            this.CreateVariableList();
        }

        /// <summary>
        /// Create device status list
        /// </summary>
        private bool CreateDeviceStatusList()
        {
            // List of DeviceStatus	
            this.alarmList.Add("DeviceStatusItems", "Device Status");
            // List of HardwareFailure	
            this.alarmList.Add("HardwareFailureItems", "Hardware Failure");
            // List of TransducerStatus	
            this.alarmList.Add("TransducerStatusItems", "Transducer Status");
            // List of Configuration	
            this.alarmList.Add("ConfigurationStatusItems", "Configuration");

            // Always true, and the constructor ignores the result.
            return true;
        }
        /// <summary>
        /// Create device status data
        /// </summary>
        private bool CreateDeviceStatusData()
        {
            // Returns false only when something in this block throws. The assignments run in
            // order, so a throw part way through leaves the earlier lists taken from the file and
            // the later ones as the empty lists made in the constructor.
            try
            {
                Assembly assm = Assembly.GetExecutingAssembly();
                // Unlike the condensed status file, this one receives the module name and the
                // assembly location rather than a finished path.
                DeviceStatusConfigFile ConfigFile = new DeviceStatusConfigFile(assm.ManifestModule.Name, assm.Location);
                if (!ConfigFile.Initialize())
                {
                }

                // These assign the config file's list instances, not copies, so a change made
                // through either side is seen by both.
                this.DeviceStatusItems = ConfigFile.ConfigFileData.DeviceStatusItems;
                this.HardwareFailureItems = ConfigFile.ConfigFileData.HardwareFailureItems;
                this.TransducerStatusItems = ConfigFile.ConfigFileData.TransducerStatusItems;
                this.ConfigurationStatusItems = ConfigFile.ConfigFileData.ConfigurationItems;
                // Replaces the empty list made in the constructor.
                this.CommDataList = ConfigFile.ConfigFileData.CommunicationData;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Alarm list
        /// </summary>
        /// <value>Alarm List</value>
        public Dictionary<string, string> AlarmList
        {
            get { return this.alarmList; }
            set { this.alarmList = value; }
        }
        /// <summary>
        /// Device Status items
        /// </summary>
        /// <value>Device Status</value>
        public List<StatusItem> DeviceStatusItems
        {
            get { return this.deviceStatusItems; }
            set { this.deviceStatusItems = value; }
        }
        /// <summary>
        /// Hardware Failure items
        /// </summary>
        /// <value>Hardware Failure</value>
        public List<StatusItem> HardwareFailureItems
        {
            get { return this.hardwareFailureItems; }
            set { this.hardwareFailureItems = value; }
        }
        /// <summary>
        /// Transducer Status items
        /// </summary>
        /// <value>Transducer Status</value>
        public List<StatusItem> TransducerStatusItems
        {
            get { return this.transducerStatusItems; }
            set { this.transducerStatusItems = value; }
        }
        /// <summary>
        /// Configuration Status items
        /// </summary>
        /// <value>Configuration</value>
        public List<StatusItem> ConfigurationStatusItems
        {
            get { return this.configurationStatusItems; }
            set { this.configurationStatusItems = value; }
        }

        /// <summary>
        /// Gets or sets the variable list.
        /// </summary>
        /// <value>
        /// The variable list.
        /// </value>
        public Dictionary<string, string> VariableList
        {
            get { return this.variableList; }
            set { this.variableList = value; }
        }

        /// <summary>
        /// Gets or sets the variable list for prereading.
        /// </summary>
        /// <value>
        /// The variable list.
        /// </value>
		public Dictionary<string, string> PreReadVariableList
		{
            get { return this.preReadVariableList; }
            set { this.preReadVariableList = value; }
        }

        /// <summary>
        /// Gets or sets the communication data list.
        /// </summary>
        /// <value>
        /// The communication data list.
        /// </value>
        public List<ICommunicationData> CommDataList
        {
            get {  return commDataList; }
            set {  commDataList = value; }
        }

        /// <summary>
        /// Same entries as in CondensedStatusConfigDataModel, so keep the two in step.
        /// Dictionary.Add throws on a repeated key, so this may run only once per set of
        /// dictionaries.
        /// </summary>
        private void CreateVariableList()
        {
            variableList.Add("velocity_value", "Velocity_var");            //speed
            variableList.Add("volume_flow_value", "Volume_var");           //volume_flow_rate
            variableList.Add("mass_flow_value", "Mass_var");               //mass_flow_rate
            variableList.Add("totalizer1_value", "Totalizer_1");          //totalflow value T1
            variableList.Add("totalizer2_value", "Totalizer_2");          //totalflow value T2
            variableList.Add("totalizer3_value", "Totalizer_3");          //totalflow value T3
            variableList.Add("noise_level_value", "Flow_noise_value");        //noise level value

            // Each _value key in variableList has a matching _unit key here.
            preReadVariableList.Add("velocity_unit", "Velocity_flow_unit");       //measurement unit of speed
            preReadVariableList.Add("volume_flow_unit", "Volume_flow_unit");   //measurement unit of volume flow rate
            preReadVariableList.Add("mass_flow_unit", "Mass_flow_unit");       //measurement unit of Mass flow rate
            preReadVariableList.Add("totalizer1_unit", "Total_1_unit");//measurement unit of totalflow T1
            preReadVariableList.Add("totalizer2_unit", "Total_2_unit");//measurement unit of totalflow T2
            preReadVariableList.Add("totalizer3_unit", "Total_3_unit");//measurement unit of totalflow T3
            preReadVariableList.Add("noise_level_unit", "noise_level_digital_unit");    //Flow Noise Unit display of noise level
        }
    }
}
