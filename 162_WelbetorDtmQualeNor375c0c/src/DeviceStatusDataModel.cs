/*
 * Holds the data for a device status view: five named groups of status items, the communication
 * entries used to read them, and fixed tables of variable names. The constructor first creates
 * empty lists, then fills the group table, then loads the groups from a device status config file,
 * then fills the variable tables. The group table must be filled before loading, because its
 * display names are passed to the config file reader and are also the keys that pick each group
 * out of the parsed data. When loading throws, the exception is swallowed and each field keeps
 * whatever it held at that point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Xml.Serialization;

using Welbetor.Dtm.QualeNor;

namespace Welbetor.Dtm.QualeNor._375c0c
{
    /// <summary>
    /// DataModel class for DeviceStatus view
    /// </summary>
    public class DeviceStatusDataModel: IDeviceStatusDataModel
    {
        /// <summary>
        /// Keys are the names of this class's item list properties, and values are the group
        /// display names; the config data is keyed by the values, not the keys.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> alarmList;
        private List<StatusItem> deviceStatusItems;
        private List<StatusItem> hardwareFailureItems;
        private List<StatusItem> transducerStatusItems;
        private List<StatusItem> diagStatusItems;
        private List<StatusItem> configurationStatusItems;

        #region Constructor

        /// <summary>
        /// Constructor to init all objects in DataModel for DeviceStatus view
        /// </summary>
        public DeviceStatusDataModel()
        {
            alarmList = new System.Collections.Generic.Dictionary<string, string>();
            deviceStatusItems = new List<StatusItem>();
            hardwareFailureItems = new List<StatusItem>();
            transducerStatusItems = new List<StatusItem>();
            diagStatusItems = new List<StatusItem>();
            configurationStatusItems = new List<StatusItem>();
            // Starts as an empty list, so it is not null if loading throws before the config data
            // is assigned to it.
            commDataList = new List<ICommunicationData>();
            // Must follow CreateDeviceStatusList because it reads alarmList.Values; construction
            // finishes whether or not loading succeeds.
            CreateDeviceStatusList();
            CreateDeviceStatusData();
            CreateVariableList();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Creates alarm list - contins all GUI elements
        /// </summary>
        private bool CreateDeviceStatusList()
        {
            // Dictionary.Add throws on a repeated key, so each property name can appear only once;
            // otherwise the method returns true.
            alarmList.Add("DeviceStatusItems", "Device Status");
            alarmList.Add("HardwareFailureItems", "Hardware Failure");
            alarmList.Add("TransducerStatusItems", "Transducer Status");
            alarmList.Add("DiagStatusItems", "Diag Status");
            alarmList.Add("ConfigurationStatusItems", "Configuration");
            return true;
        }

        /// <summary>
        /// Parses status config file and creates device status data
        /// </summary>
        private bool CreateDeviceStatusData()
        {
            try
            {

                // The resolver starts from the on-disk path of the assembly containing this code;
                // after Initialize, its config directory, device type id and revision are handed
                // to the config file reader.
                Assembly callingAssembly = Assembly.GetExecutingAssembly();
                QualeNorDeviceIdentResolver ident = new QualeNorDeviceIdentResolver(callingAssembly.Location);
                ident.Initialize();

                DeviceStatusConfigFile configFile = new DeviceStatusConfigFile(
                    ident.DeviceConfigDirInfo,
                    ident.StrDevTypeId,
                    ident.StrDevRev);

                // Passes the display names, not the property-name keys, and the lookups below
                // match the same strings, so a name changed in CreateDeviceStatusList must also
                // change in the config data and in these lookups.
                configFile.Initialize(alarmList.Values);
                // Each group is picked by matching its display name against the entry key;
                // FirstOrDefault takes the first match, so a repeated key in the parsed data
                // yields only the first group's items.
                deviceStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Device Status").Value;
                hardwareFailureItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Hardware Failure").Value;
                transducerStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Transducer Status").Value;
                diagStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Diag Status").Value;
                configurationStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Configuration").Value;
                // The config file's communication entries replace the empty list created in the
                // constructor.
                commDataList = configFile.ConfigFileData.CommunicationData;

                // Only a null result triggers the fallback, and an empty list from the config file
                // is kept as it is; the fallback is a single read entry named __DEVICE_STATUS with
                // the values 1 and 1.
                if (commDataList == null)
                {
                    commDataList = new List<ICommunicationData>();
                    commDataList.Add(new CommunicationData(
                        "__DEVICE_STATUS", (short)CommandOperation.READ, 
                        1u,
                        1u));
                }
            }
            catch (Exception)
            {
                // Any exception from resolving, parsing or lookup ends here; groups assigned
                // before the exception keep their new values, and the rest keep the empty lists
                // from the constructor.
                return false;
            }

            return true;
        }

        #endregion

        #region Properties

        private const uint WARN = 1;
        private const uint ERROR = 2;

        /// <summary>
        /// Dictionary of alarm/fault GUI status elements - status name, status name
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> AlarmList
        {
            get { return alarmList; }
            set { alarmList = value; }
        }        

        /// <summary>
        /// Device Status Items - list of device status items
        /// </summary>
        public List<StatusItem> DeviceStatusItems
        {
            get { return deviceStatusItems; }
            set { deviceStatusItems = value; }
        }

        /// <summary>
        /// Hardware Failure Items - list of device hardware failure status items
        /// </summary>
        public List<StatusItem> HardwareFailureItems
        {
            get { return hardwareFailureItems; }
            set { hardwareFailureItems = value; }
        }

        /// <summary>
        /// Transducer Status Items - list of transducer status items
        /// </summary>
        public List<StatusItem> TransducerStatusItems
        {
            get { return transducerStatusItems; }
            set { transducerStatusItems = value; }
        }

        /// <summary>
        /// Diag Status Items - list of diag status items
        /// </summary>
        public List<StatusItem> DiagStatusItems
        {
            get { return diagStatusItems; }
            set { diagStatusItems = value; }
        }

        /// <summary>
        /// Configuration Status Items - list of configuration status items
        /// </summary>
        public List<StatusItem> ConfigurationStatusItems
        {
            get { return configurationStatusItems; }
            set { configurationStatusItems = value; }
        }

        private System.Collections.Generic.Dictionary<string, string> variableList = new System.Collections.Generic.Dictionary<string, string>();
        public System.Collections.Generic.Dictionary<string, string> VariableList
        {
            get
            { return this.variableList; }
            set
            { this.variableList = value; }
        }

        private System.Collections.Generic.Dictionary<string, string> preReadVariableList = new System.Collections.Generic.Dictionary<string, string>();
        public System.Collections.Generic.Dictionary<string, string> PreReadVariableList
        {
            get
            { return this.preReadVariableList; }
            set
            { this.preReadVariableList = value; }
        }

        private List<ICommunicationData> commDataList;
        public List<ICommunicationData> CommDataList
        {
            get { return commDataList; }
            set { commDataList = value; }
        }

        #endregion

        /// <summary>
        /// Creates variable list
        /// </summary>
        private void CreateVariableList()
        {
            // The percent range entry is the only one whose value differs from its key; the other
            // value names map to themselves, and the three unit names go into the separate
            // pre-read table.
            this.variableList.Add("pressure_percent_range", "percentRange");
            this.variableList.Add("pressure_value", "pressure_value");
            this.variableList.Add("static_pressure_value", "static_pressure_value");
            this.variableList.Add("snsr_temp_value", "snsr_temp_value");
            this.preReadVariableList.Add("pressure_units", "pressure_units");
            this.preReadVariableList.Add("temperature_units", "temperature_units");
            this.preReadVariableList.Add("static_pressure_units", "static_pressure_units");
        }
    }
}
