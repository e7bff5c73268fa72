/*
 * Holds the data for the device status view. It keeps four category labels, four lists of status
 * items plus communication data loaded from a device status config file, and the same value and
 * unit name maps as the condensed status model. The constructor first sets every list to an empty
 * instance, then loads the file, then fills the name maps. Because of that order, a failed load
 * leaves empty lists rather than nulls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Welbetor.Dtm.QualeNor._371b03;

namespace Welbetor.Dtm.QualeNor._371b03
{
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        /// <summary>
        /// Define status value.
        /// </summary>
        private const uint WARN = 1;
        private const uint ERROR = 2;

        /// <summary>
        /// With no access modifier these fields are private; the VariableList and
        /// PreReadVariableList properties expose them.
        /// </summary>
        Dictionary<string, string> variableList = new Dictionary<string, string>();
        Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();

        /// <summary>
        /// The keys are the names of this class's four status list properties, and the values are
        /// their display labels.
        /// </summary>
        private Dictionary<string, string> alarmList;
        private List<StatusItem> deviceStatusItems;
        private List<StatusItem> hardwareFailureItems;
        private List<StatusItem> transducerStatusItems;
        private List<StatusItem> configurationStatusItems;
        private List<ICommunicationData> commDataList;

        public DeviceStatusDataModel()
        {
            // Starting with empty collections means the getters return empty lists, not null, when
            // CreateDeviceStatusData fails part way or fully.
            this.alarmList = new Dictionary<string, string>();
            this.deviceStatusItems = new List<StatusItem>();
            this.hardwareFailureItems = new List<StatusItem>();
            this.transducerStatusItems = new List<StatusItem>();
            this.configurationStatusItems = new List<StatusItem>();
            this.commDataList = new List<ICommunicationData>();
            // The bool results of both Create calls are ignored, so a failed load leaves no trace
            // beyond the lists staying empty.
            this.CreateDeviceStatusList();
            this.CreateDeviceStatusData();
            // CreateVariableList is not wrapped in a try, so a duplicate key thrown by Add escapes
            // the constructor.
            this.CreateVariableList();
        }

        /// <summary>
        /// Creates the device status list.
        /// </summary>
        /// <returns>Result.</returns>
        private bool CreateDeviceStatusList()
        {
            // Each key can be added only once; a second call on the same dictionary throws
            // ArgumentException at this first Add.
            this.alarmList.Add("DeviceStatusItems", "Device Status");
            this.alarmList.Add("HardwareFailureItems", "Hardware Failure");
            this.alarmList.Add("TransducerStatusItems", "Transducer Status");
            this.alarmList.Add("ConfigurationStatusItems", "Configuration");
            return true;
        }

        /// <summary>
        /// Creates the device status data.
        /// </summary>
        /// <returns>Result.</returns>
        private bool CreateDeviceStatusData()
        {
            try
            {
                // The resolver is built from the executing assembly's path. Initialize must run
                // before DeviceConfigDirInfo, StrDevTypeId and StrDevRev are read below.
                QualeNorDeviceIdentResolver deviceIdentResolver = new QualeNorDeviceIdentResolver(Assembly.GetExecutingAssembly().Location);
                deviceIdentResolver.Initialize();
                // The file is chosen by the config directory together with the device type id and
                // revision strings.
                DeviceStatusConfigFile deviceStatusConfigFile = new DeviceStatusConfigFile(deviceIdentResolver.DeviceConfigDirInfo
                                                                                         , deviceIdentResolver.StrDevTypeId
                                                                                         , deviceIdentResolver.StrDevRev);
                deviceStatusConfigFile.Initialize();
                // These assignments replace the empty lists set in the constructor. If one of them
                // throws, the earlier fields keep the loaded lists and the later ones stay empty.
                this.deviceStatusItems = deviceStatusConfigFile.ConfigFileData.DeviceStatusItems;
                this.hardwareFailureItems = deviceStatusConfigFile.ConfigFileData.HardwareFailureItems;
                this.transducerStatusItems = deviceStatusConfigFile.ConfigFileData.TransducerStatusItems;
                this.configurationStatusItems = deviceStatusConfigFile.ConfigFileData.ConfigurationItems;
                this.commDataList = deviceStatusConfigFile.ConfigFileData.CommunicationData;
            }
            catch (Exception)
            {
                // Any exception from resolving or loading ends up here, and the constructor
                // ignores the false result.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets or sets the alarm list.
        /// </summary>
        public Dictionary<string, string> AlarmList
        {
            // The setter accepts any dictionary, including null, and replaces the label map built
            // in the constructor.
            get { return this.alarmList; }
            set { this.alarmList = value; }
        }

        /// <summary>
        /// Gets or sets the device status items.
        /// </summary>
        public List<StatusItem> DeviceStatusItems
        {
            get { return this.deviceStatusItems; }
            set { this.deviceStatusItems = value; }
        }

        /// <summary>
        /// Gets or sets the hardware failure items.
        /// </summary>
        public List<StatusItem> HardwareFailureItems
        {
            get { return this.hardwareFailureItems; }
            set { this.hardwareFailureItems = value; }
        }

        /// <summary>
        /// Gets or sets the transducer status items.
        /// </summary>
        public List<StatusItem> TransducerStatusItems
        {
            get { return this.transducerStatusItems; }
            set { this.transducerStatusItems = value; }
        }

        /// <summary>
        /// Gets or sets the configuration status items.
        /// </summary>
        public List<StatusItem> ConfigurationStatusItems
        {
            get { return this.configurationStatusItems; }
            set { this.configurationStatusItems = value; }
        }

        public Dictionary<string, string> VariableList
        {
            get { return this.variableList; }
            set { this.variableList = value; }
        }

        public Dictionary<string, string> PreReadVariableList
        {
            get { return this.preReadVariableList; }
            set { this.preReadVariableList = value; }
        }

        public List<ICommunicationData> CommDataList
        {
            get { return this.commDataList; }
            set { this.commDataList = value; }
        }

        /// <summary>
        /// These are the same pairs as in the condensed status model; keys must stay distinct
        /// because Add throws on a repeat.
        /// </summary>
        private void CreateVariableList()
        {
            variableList.Add("disp_flowrate_value", "disp_flowrate");                   //DISPLAY_FLOWRATE
            variableList.Add("disp_flowrate_per_value", "disp_flowrate_per");           //DISPLAY_FLOWRATE_PER
            variableList.Add("velocity_value", "Velocity_var");                         //VELOCITY
            variableList.Add("volume_flow_value", "Volume_var");                        //VOLUME_FLOW
            variableList.Add("mass_flow_value", "Mass_var");                            //MASS
            variableList.Add("totalizer1_value", "Totalizer_1");                        //TOTALIZER1
            variableList.Add("totalizer2_value", "Totalizer_2");                        //TOTALIZER2
            variableList.Add("totalizer3_value", "Totalizer_3");                        //TOTALIZER3

            preReadVariableList.Add("disp_flowrate_unit", "PV_user_unit_array");
            preReadVariableList.Add("disp_flowrate_per_unit", "%");
            preReadVariableList.Add("velocity_unit", "Vel_user_unit_array");
            preReadVariableList.Add("volume_flow_unit", "Vol_user_unit_array");
            preReadVariableList.Add("mass_flow_unit", "Mass_user_unit_array");
            preReadVariableList.Add("totalizer1_unit", "Total_1_unit");
            preReadVariableList.Add("totalizer2_unit", "Total_2_unit");
            preReadVariableList.Add("totalizer3_unit", "Total_3_unit");
        }

    }
}
