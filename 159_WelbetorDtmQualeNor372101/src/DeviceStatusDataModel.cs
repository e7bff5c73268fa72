/*
 * Builds the device status catalogue for one device type when it is constructed: five alarm
 * categories, the status items loaded for each category from the device's configuration file, the
 * communication requests for reading status, and tables of measured variables, their units and
 * variable codes. The category map is filled first because its display names are both handed to
 * the config loader and used to pick each category's item list back out. Loading resolves the
 * device identity from the location of the executing assembly. Any exception during loading is
 * caught and turned into a false return that the constructor does not inspect, so lists not yet
 * reassigned stay as the empty ones created earlier. Every table is exposed through read-write
 * properties that hand out the live collections.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Versioning;
using System.Linq;

using CondensedStatus.Infrastructure;

using Welbetor.Dtm.QualeNor;

namespace Welbetor.Dtm.QualeNor._372101
{
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        #region "Constants"
        private const UInt32 WARN = 1;
        private const UInt32 ERROR = 2;
        #endregion


        #region "Class properties"
        /// <summary>
        /// Maps a property-style key to a category display name; the display names, not the keys,
        /// are what the config file data is searched by.
        /// </summary>
        private Dictionary<string, string> alarmList = null;
        private List<StatusItem> deviceStatusItems = null;
        private List<StatusItem> hardwareFailureItems = null;
        private List<StatusItem> measurementAlarmItems = null;
        private List<StatusItem> maintenanceStatusItems = null;
        private List<StatusItem> otherStatusItems = null;
        /// <summary>
        /// These three maps are created inline rather than in the constructor, so
        /// CreateVariableList, which only adds entries, finds them ready; variableList maps each
        /// measured variable name to itself.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        /// <summary>
        /// Maps a unit key to the device variable that supplies that unit; several keys may share
        /// one value.
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        private Dictionary<string, string> deviceVariableCodeList = new Dictionary<string, string>();
        /// <summary>
        /// Status read requests. The list is replaced by the config file's communication data, or
        /// by a single default request when the file supplies none.
        /// </summary>
        private List<ICommunicationData> commDataList = null;
        #endregion


        #region "public Methods"
        public DeviceStatusDataModel()
        {
            alarmList = new Dictionary<string, string>();
            deviceStatusItems = new List<StatusItem>();
            hardwareFailureItems = new List<StatusItem>();
            measurementAlarmItems = new List<StatusItem>();
            maintenanceStatusItems = new List<StatusItem>();
            otherStatusItems = new List<StatusItem>();
            commDataList = new List<ICommunicationData>();

            // Created before any list is filled, and handed this object while it is still being
            // built.
            commDataModel = new DeviceStatusCommunicationDataModel372101(this);

            // Order matters: CreateDeviceStatusData reads alarmList.Values, so the categories must
            // exist first.
            CreateDeviceStatusList();
            CreateDeviceStatusData();
            CreateVariableList();
        }
        #endregion

        #region "private Methods"

        private bool CreateDeviceStatusList()
        {
            // Dictionary.Add throws on a duplicate key, so this method can run only once per
            // instance.
            alarmList.Add("DeviceStatusItems", "Device Status");
            alarmList.Add("HardwareFailureItems", "Hardware Failure");
            alarmList.Add("MeasurementAlarmItems", "Measurement Alarm");
            alarmList.Add("MaintenanceStatusItems", "Maintenance Status");
            alarmList.Add("OtherStatusItems", "Other Status");

            return true;
        }

        private bool CreateDeviceStatusData()
        {
            try
            {
                // The config directory, device type id and revision used below all come from a
                // resolver built on this assembly's location, so which status file is loaded
                // depends on where the assembly sits.
                QualeNorDeviceIdentResolver uiResolver = new QualeNorDeviceIdentResolver(Assembly.GetExecutingAssembly().Location);
                uiResolver.Initialize();

                DeviceStatusConfigFile fileDS = new DeviceStatusConfigFile(uiResolver.DeviceConfigDirInfo, uiResolver.StrDevTypeId, uiResolver.StrDevRev);

                // The loader is given the five display names. The lookups below repeat the same
                // literals, so renaming a category in alarmList also means changing its literal
                // here.
                fileDS.Initialize(alarmList.Values);

                // Each category takes the Value of the first entry whose Key equals its display
                // name, replacing the empty list set in the constructor.
                deviceStatusItems = fileDS.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Device Status").Value;
                hardwareFailureItems = fileDS.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Hardware Failure").Value;
                measurementAlarmItems = fileDS.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Measurement Alarm").Value;
                maintenanceStatusItems = fileDS.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Maintenance Status").Value;
                otherStatusItems = fileDS.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Other Status").Value;

                commDataList = fileDS.ConfigFileData.CommunicationData;
                // When the file gives no communication data, one request named __DEVICE_STATUS,
                // built with arguments 0, 1 and 1, is used instead.
                if (commDataList == null)
                {
                    commDataList = new List<ICommunicationData>();
                    commDataList.Add(new CommunicationData("__DEVICE_STATUS", 0, 1, 1));
                }
            }
            catch (Exception)
            {
                // Any failure, from resolving the device to reading the file, ends here.
                // Assignments made before the exception remain in place.
                return false;
            }
            return true;
        }
        #endregion




        #region IDeviceStatusDataModel î{èåã

        /// <summary>
        /// Each setter swaps the backing collection outright. Getters return the live objects, so
        /// changes made by callers are seen by this model.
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

        public List<StatusItem> MeasurementAlarmItems
        {
            get { return measurementAlarmItems; }
            set { measurementAlarmItems = value; }
        }

        public List<StatusItem> MaintenanceStatusItems
        {
            get { return maintenanceStatusItems; }
            set { maintenanceStatusItems = value; }
        }

        public List<StatusItem> OtherStatusItems
        {
            get { return otherStatusItems; }
            set { otherStatusItems = value; }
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

        public Dictionary<string, string> DeviceVariableCodeList
        {
            get { return deviceVariableCodeList; }
            set { deviceVariableCodeList = value; }
        }

        public List<ICommunicationData> CommDataList
        {
            get { return commDataList; }
            set { commDataList = value; }
        }

        private DeviceStatusCommunicationDataModel commDataModel;
        /// <summary>
        /// Holds the communication model created in the constructor unless a caller replaces it.
        /// </summary>
        public DeviceStatusCommunicationDataModel CommDataModel
        {
            get { return commDataModel; }
            set{ commDataModel = value; }
        }

        private void CreateVariableList()
        {
            // Each measured variable maps to itself, so keys and values are interchangeable in
            // this table.
            variableList.Add("v_oxygen_conc", "v_oxygen_conc");
            variableList.Add("v_humidity_conc", "v_humidity_conc");
            variableList.Add("v_mixing_ratio", "v_mixing_ratio");
            variableList.Add("v_relative_humidity", "v_relative_humidity");
            variableList.Add("v_dew_point", "v_dew_point");
            variableList.Add("v_exces_air_ratio", "v_exces_air_ratio");
            variableList.Add("v_moisture_content", "v_moisture_content");
            variableList.Add("v_cell_temperature", "v_cell_temperature");
            variableList.Add("v_cj_temperature", "v_cj_temperature");
            variableList.Add("v_exhaust_temperature", "v_exhaust_temperature");
            variableList.Add("v_exhaust_pressure", "v_exhaust_pressure");
            variableList.Add("v_cell_voltage", "v_cell_voltage");
            variableList.Add("v_thermo_voltage", "v_thermo_voltage");
            variableList.Add("v_cj_pt1000_resistance", "v_cj_pt1000_resistance");
            variableList.Add("v_cj_tr_voltage", "v_cj_tr_voltage");
            variableList.Add("v_ai_current", "v_ai_current");
            variableList.Add("v_simple_cell_measure", "v_simple_cell_measure");

            preReadVariableList.Add("v_oxygen_conc_unit", "v_oxygen_conc_unit");
            preReadVariableList.Add("v_humidity_conc_unit", "v_humidity_conc_unit");
            preReadVariableList.Add("v_mixing_ratio_unit", "v_mixing_ratio_unit");
            preReadVariableList.Add("v_relative_humidity_unit", "v_relative_humidity_unit");
            // Unit keys may share a source: the dew point, cell, cj and exhaust temperature units
            // all read v_temperature_dev_var_unit, so one device value sets the unit for four
            // displayed variables.
            preReadVariableList.Add("vv_dew_point_unit", "v_temperature_dev_var_unit");
            preReadVariableList.Add("v_exces_air_ratio_unit", "v_exces_air_ratio_unit");
            preReadVariableList.Add("v_moisture_content_unit", "v_moisture_content_unit");
            preReadVariableList.Add("v_cell_temperature_unit", "v_temperature_dev_var_unit");
            preReadVariableList.Add("v_cj_temperature_unit", "v_temperature_dev_var_unit");
            preReadVariableList.Add("v_exhaust_temperature_unit", "v_temperature_dev_var_unit");
            preReadVariableList.Add("v_exhaust_pressure_unit", "v_pressure_dev_var_unit");
            preReadVariableList.Add("v_cell_voltage_unit", "v_cell_voltage_unit");
            preReadVariableList.Add("v_thermo_voltage_unit", "v_tc_voltage_unit");
            preReadVariableList.Add("v_cj_pt1000_resistance_unit", "v_cj_resist_unit");
            preReadVariableList.Add("v_cj_voltage_unit", "v_cj_voltage_unit");
            preReadVariableList.Add("v_ai_current_unit", "v_ai_current_unit");
            preReadVariableList.Add("v_simple_cell_measure_unit", "v_simple_cell_resist_unit");

            // The four variable code entries map to themselves, in primary to quaternary order.
            deviceVariableCodeList.Add("primary_variable_code", "primary_variable_code");
            deviceVariableCodeList.Add("secondary_variable_code", "secondary_variable_code");
            deviceVariableCodeList.Add("tertiary_variable_code", "tertiary_variable_code");
            deviceVariableCodeList.Add("quaternary_variable_code", "quaternary_variable_code");
        }

        #endregion



    }
}
