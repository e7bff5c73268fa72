/*
 * Builds, once at construction, the data behind a device status page. It holds three status group
 * names, the status items and communication entries read from a device configuration file, and
 * fixed tables of variable names for values, their units and variable codes. The constructor
 * creates the collections, then the communication data model, then fills everything in a set
 * order. Group names come first because the config file read is keyed by them, then the config
 * data, then the variable tables. Later access goes through get/set properties that return the
 * live collections, so changes callers make to them are held by this object too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Welbetor.Dtm.QualeNor._371201
{
    /// <summary>
    /// Device Status page data model
    /// </summary>
	public class DeviceStatusDataModel : IDeviceStatusDataModel
	{
		/// <summary>
		/// Warn
		/// </summary>
		private const uint WARN = 0x0001;

		/// <summary>
		/// Error
		/// </summary>
		private const uint ERROR = 0x0002;

		/// <summary>
		/// Alarm list
		/// </summary>
		private Dictionary<string,string> alarmList;

		/// <summary>
		/// DeviceStatusItems list
		/// </summary>
		private List<StatusItem> deviceStatusItems;

		/// <summary>
		/// HousingStatusItems list
		/// </summary>
		private List<StatusItem> housingStatusItems;

		/// <summary>
		/// SensorStatusItems list
		/// </summary>
		private List<StatusItem> sensorStatusItems;

        /// <summary>
        /// The variable list(for variable communication)
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        /// <summary>
        /// Unit variable table, filled by CreateVariableList in the same pass as variableList; see
        /// there for how its entries line up with variableList position by position.
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();

        /// <summary>
        /// The variable code list
        /// </summary>
        private Dictionary<string, string> deviceVariableCodeList = new Dictionary<string, string>();

		/// <summary>
		/// Communication entries taken from the configuration file, or a one-entry fallback list
		/// when a successful read supplies none.
		/// </summary>
		private List<ICommunicationData> commDataList;

		/// <summary>
		/// Communication data model created in the constructor; the shown 371201 subclass sets
		/// IsAssignedDeviceVariables to true when it is built.
		/// </summary>
		private DeviceStatusCommunicationDataModel commDataModel;

		/// <summary>
		/// Order matters here: the collections must exist before the Create methods add to or
		/// replace them. CreateDeviceStatusList must also run before CreateDeviceStatusData,
		/// because the latter passes alarmList.Values to the config file and looks items up by the
		/// same names. The boolean results of the Create methods are not examined, so construction
		/// completes even when the config read fails.
		/// </summary>
		public DeviceStatusDataModel()
		{
			// These empty defaults are what the properties return for any field that
			// CreateDeviceStatusData does not reach before an exception.
			this.alarmList = new Dictionary<string, string>();
			this.deviceStatusItems = new List<StatusItem>();
			this.housingStatusItems = new List<StatusItem>();
			this.sensorStatusItems = new List<StatusItem>();
			// If the config read throws, this list stays empty: the one-entry fallback in
			// CreateDeviceStatusData is only added when the read succeeds but yields a null list.
			this.commDataList = new List<ICommunicationData>();

			// Built before any list is filled and handed this object while it is still being
			// constructed.
			this.commDataModel = new DeviceStatusCommunicationDataModel371201(this);

			this.CreateDeviceStatusList();
			this.CreateDeviceStatusData();
			// Does not depend on the config file, so the variable tables are filled even when
			// CreateDeviceStatusData returned false.
			this.CreateVariableList();
		}

		/// <summary>
		/// Create the device variables assigning list.
		/// </summary>
		/// <returns>True:succeed  False:failed</returns>
		private bool CreateDeviceStatusList()
		{
			// Keys name the three item lists and values are the display names that
			// CreateDeviceStatusData passes to the config file and matches on; for example "Device
			// Status" selects what becomes deviceStatusItems. Dictionary.Add throws on a repeated
			// key, so this must run only once per instance, as the constructor does.
			alarmList.Add("DeviceStatusItems", "Device Status");
			alarmList.Add("HousingStatusItems", "Housing Status");
			alarmList.Add("SensorStatusItems", "Sensor Status");

			// Always returns true; an exception from Add would propagate to the constructor rather
			// than become false.
			return true;
		}

		/// <summary>
		/// Create Device Status Data
		/// </summary>
		/// <returns>True:succeed  False:failed</returns>
		private bool CreateDeviceStatusData()
		{
			// Any exception from resolving the device, loading the file or the lookups below is
			// caught and turned into false. Fields assigned before the throw keep their new
			// values, and the rest keep the constructor's empty defaults.
			try
			{
                // The resolver gets the file path of the assembly containing this code and must be
                // initialized before its config directory, type id and revision are read for the
                // config file.
                QualeNorDeviceIdentResolver deviceResolver = new QualeNorDeviceIdentResolver(System.Reflection.Assembly.GetExecutingAssembly().Location);
                deviceResolver.Initialize();
                DeviceStatusConfigFile configFile = new DeviceStatusConfigFile(deviceResolver.DeviceConfigDirInfo, deviceResolver.StrDevTypeId, deviceResolver.StrDevRev);
				// The three display names from alarmList go to the loader, and the lookups below
				// use the same literal names, so a name changed in one place must be changed in
				// the other.
				configFile.Initialize(this.alarmList.Values);

				//List : StatusItemList
				this.deviceStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Device Status").Value;	// Device Status
				// As with Device Status, FirstOrDefault takes the first collection entry whose key
				// equals the display name, so if several entries share a name only the first one's
				// Value is kept.
				this.housingStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Housing Status").Value;	// Housing Status
				this.sensorStatusItems = configFile.ConfigFileData.StatusItemsCollection.FirstOrDefault(s => s.Key == "Sensor Status").Value;	// Sensor Status

				this.commDataList = configFile.ConfigFileData.CommunicationData;
				// A null list from the file is replaced by a single entry, so after a successful
				// read commDataList is never null; the values 0x0000, 1 and 1 are passed as given.
				if (this.commDataList == null)
				{
					this.commDataList = new List<ICommunicationData>();
					this.commDataList.Add(new CommunicationData("__DEVICE_STATUS", 0x0000, 1, 1));
				}

			}
			catch (Exception)
			{
				// The exception is discarded, and callers learn of the failure only through this
				// return value.
				return false;
			}
			return true;
		}


		// -------- Public ------------

		/// <summary>
		/// Gets or sets Alarm List
		/// </summary>
		public Dictionary<string, string> AlarmList
		{
			// Returns the live dictionary. Setting it swaps the reference only and does not redo
			// the config lookups, which already used the names present at construction.
			get { return this.alarmList; }
			set { this.alarmList = value; }
		}

		/// <summary>
		/// Gets or sets Device Status Items List
		/// </summary>
		public List<StatusItem> DeviceStatusItems
		{
			// The setter replaces the list reference without re-reading the config file; the
			// getter hands out the same list that CreateDeviceStatusData stored.
			get { return this.deviceStatusItems; }
			set { this.deviceStatusItems = value; }
		}

		/// <summary>
		/// Gets or sets Housing Status Items List
		/// </summary>
		public List<StatusItem> HousingStatusItems
		{
			// Same pattern as DeviceStatusItems: holds the Housing Status list from the config
			// file, or the constructor's empty list if the read failed first.
			get { return this.housingStatusItems; }
			set { this.housingStatusItems = value; }
		}

		/// <summary>
		/// Gets or sets Sensor Status Items List
		/// </summary>
		public List<StatusItem> SensorStatusItems
		{
			// Same pattern: holds the Sensor Status list from the config file, or the empty
			// default if the read failed before this assignment.
			get { return this.sensorStatusItems; }
			set { this.sensorStatusItems = value; }
		}

        /// <summary>
        /// Gets or sets the variable list(for variable communication)
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get
            {
                // Returns the table filled by CreateVariableList; entries added or removed by a
                // caller change this object's table directly.
                return this.variableList;
            }
            set
            {
                this.variableList = value;
            }
        }
        /// <summary>
        /// Gives direct access to the unit table; a replacement set here is not checked against
        /// variableList, so any position-by-position match is up to the caller.
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            get { return this.preReadVariableList; }
            set { this.preReadVariableList = value; }
        }

        /// <summary>
        /// Gets or sets the variable code list
        /// </summary>
        public Dictionary<string, string> DeviceVariableCodeList
        {
            get
            {
                // Holds the four code names added at the end of CreateVariableList unless a caller
                // replaces the dictionary.
                return this.deviceVariableCodeList;
            }
            set
            {
                this.deviceVariableCodeList = value;
            }
        }

		/// <summary>
		/// May hold the config file's list, the one-entry fallback, or the constructor's empty
		/// list, depending on how CreateDeviceStatusData ended.
		/// </summary>
		public List<ICommunicationData> CommDataList
		{
			get { return this.commDataList; }
			set { this.commDataList = value; }
		}

		/// <summary>
		/// The model created in the constructor; the setter allows a different
		/// DeviceStatusCommunicationDataModel to be swapped in later.
		/// </summary>
		public DeviceStatusCommunicationDataModel CommDataModel
		{
			get { return this.commDataModel; }
			set { this.commDataModel = value; }
		}


		/// <summary>
		/// Create variableList(for variable communication)
		/// </summary>
		private void CreateVariableList()
		{
            // Every key equals its value, so the key doubles as the variable name. The 110 entries
            // form 25 leading entries (v_ao_0, v_ai_val, 15 v_script entries, then eight
            // programmed values) plus five sensor blocks of 17. The blocks come in the order
            // sensor1, sensor5, sensor2, sensor3, sensor4, giving 25 + 5 × 17 = 110.
            this.variableList.Add("v_ao_0", "v_ao_0");
            this.variableList.Add("v_ai_val", "v_ai_val");
            this.variableList.Add("v_script_differential_ph", "v_script_differential_ph");
            this.variableList.Add("v_script_differential_orp", "v_script_differential_orp");
            this.variableList.Add("v_script_differential_conduct", "v_script_differential_conduct");
            this.variableList.Add("v_script_differential_resist", "v_script_differential_resist");
            this.variableList.Add("v_script_differential_do", "v_script_differential_do");
            this.variableList.Add("v_script_average_ph", "v_script_average_ph");
            this.variableList.Add("v_script_average_orp", "v_script_average_orp");
            this.variableList.Add("v_script_average_conduct", "v_script_average_conduct");
            this.variableList.Add("v_script_average_resist", "v_script_average_resist");
            this.variableList.Add("v_script_average_do", "v_script_average_do");
            this.variableList.Add("v_script_ratio", "v_script_ratio");
            this.variableList.Add("v_script_passage", "v_script_passage");
            this.variableList.Add("v_script_rejection", "v_script_rejection");
            this.variableList.Add("v_script_deviation", "v_script_deviation");
            this.variableList.Add("v_script_ph_calc", "v_script_ph_calc");
            // v_programmed_value_0 is at zero-based position 17, so the eight programmed values
            // fill positions 17 to 24. These match the dummy_unit_17 to dummy_unit_24 keys at the
            // same positions in preReadVariableList.
            this.variableList.Add("v_programmed_value_0", "v_programmed_value_0");
            this.variableList.Add("v_programmed_value_1", "v_programmed_value_1");
            this.variableList.Add("v_programmed_value_2", "v_programmed_value_2");
            this.variableList.Add("v_programmed_value_3", "v_programmed_value_3");
            this.variableList.Add("v_programmed_value_4", "v_programmed_value_4");
            this.variableList.Add("v_programmed_value_5", "v_programmed_value_5");
            this.variableList.Add("v_programmed_value_6", "v_programmed_value_6");
            this.variableList.Add("v_programmed_value_7", "v_programmed_value_7");
            // Each sensor block has the same 17-entry layout: one temperature value, six ph1
            // values, two conductivity and two resistivity values, four sc values and two do
            // values. Only the sensor number and the temp, cond and resist indices change between
            // blocks.
            this.variableList.Add("v_temp1_1_val", "v_temp1_1_val");
            this.variableList.Add("v_sensor1_dv_sensor_ph1_ph", "v_sensor1_dv_sensor_ph1_ph");
            this.variableList.Add("v_sensor1_dv_sensor_ph1_orp", "v_sensor1_dv_sensor_ph1_orp");
            this.variableList.Add("v_sensor1_dv_sensor_ph1_rh", "v_sensor1_dv_sensor_ph1_rh");
            this.variableList.Add("v_sensor1_dv_sensor_ph1_v_ph", "v_sensor1_dv_sensor_ph1_v_ph");
            this.variableList.Add("v_sensor1_dv_sensor_ph1_v_orp1", "v_sensor1_dv_sensor_ph1_v_orp1");
            this.variableList.Add("v_sensor1_dv_sensor_ph1_v_orp2", "v_sensor1_dv_sensor_ph1_v_orp2");
            this.variableList.Add("v_cond1_1_1_val", "v_cond1_1_1_val");
            this.variableList.Add("v_cond2_1_1_val", "v_cond2_1_1_val");
            this.variableList.Add("v_resist1_1_1_val", "v_resist1_1_1_val");
            this.variableList.Add("v_resist2_1_1_val", "v_resist2_1_1_val");
            this.variableList.Add("v_sensor1_dv_sensor_sc_concentration1", "v_sensor1_dv_sensor_sc_concentration1");
            this.variableList.Add("v_sensor1_dv_sensor_sc_concentration2", "v_sensor1_dv_sensor_sc_concentration2");
            this.variableList.Add("v_sensor1_dv_sensor_sc_usp", "v_sensor1_dv_sensor_sc_usp");
            this.variableList.Add("v_sensor1_dv_sensor_sc_sensor_ohm", "v_sensor1_dv_sensor_sc_sensor_ohm");
            this.variableList.Add("v_sensor1_dv_sensor_do_do_value", "v_sensor1_dv_sensor_do_do_value");
            this.variableList.Add("v_sensor1_dv_sensor_do_sensor_current", "v_sensor1_dv_sensor_do_sensor_current");
            // This second block pairs sensor5 with temp2_1 and the _2_1 cond/resist suffixes; the
            // later blocks for sensor2 to sensor4 use temp1_2 to temp1_4 and the _1_2 to _1_4
            // suffixes.
            this.variableList.Add("v_temp2_1_val", "v_temp2_1_val");
            this.variableList.Add("v_sensor5_dv_sensor_ph1_ph", "v_sensor5_dv_sensor_ph1_ph");
            this.variableList.Add("v_sensor5_dv_sensor_ph1_orp", "v_sensor5_dv_sensor_ph1_orp");
            this.variableList.Add("v_sensor5_dv_sensor_ph1_rh", "v_sensor5_dv_sensor_ph1_rh");
            this.variableList.Add("v_sensor5_dv_sensor_ph1_v_ph", "v_sensor5_dv_sensor_ph1_v_ph");
            this.variableList.Add("v_sensor5_dv_sensor_ph1_v_orp1", "v_sensor5_dv_sensor_ph1_v_orp1");
            this.variableList.Add("v_sensor5_dv_sensor_ph1_v_orp2", "v_sensor5_dv_sensor_ph1_v_orp2");
            this.variableList.Add("v_cond1_2_1_val", "v_cond1_2_1_val");
            this.variableList.Add("v_cond2_2_1_val", "v_cond2_2_1_val");
            this.variableList.Add("v_resist1_2_1_val", "v_resist1_2_1_val");
            this.variableList.Add("v_resist2_2_1_val", "v_resist2_2_1_val");
            this.variableList.Add("v_sensor5_dv_sensor_sc_concentration1", "v_sensor5_dv_sensor_sc_concentration1");
            this.variableList.Add("v_sensor5_dv_sensor_sc_concentration2", "v_sensor5_dv_sensor_sc_concentration2");
            this.variableList.Add("v_sensor5_dv_sensor_sc_usp", "v_sensor5_dv_sensor_sc_usp");
            this.variableList.Add("v_sensor5_dv_sensor_sc_sensor_ohm", "v_sensor5_dv_sensor_sc_sensor_ohm");
            this.variableList.Add("v_sensor5_dv_sensor_do_do_value", "v_sensor5_dv_sensor_do_do_value");
            this.variableList.Add("v_sensor5_dv_sensor_do_sensor_current", "v_sensor5_dv_sensor_do_sensor_current");
            this.variableList.Add("v_temp1_2_val", "v_temp1_2_val");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_ph", "v_sensor2_dv_sensor_ph1_ph");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_orp", "v_sensor2_dv_sensor_ph1_orp");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_rh", "v_sensor2_dv_sensor_ph1_rh");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_v_ph", "v_sensor2_dv_sensor_ph1_v_ph");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_v_orp1", "v_sensor2_dv_sensor_ph1_v_orp1");
            this.variableList.Add("v_sensor2_dv_sensor_ph1_v_orp2", "v_sensor2_dv_sensor_ph1_v_orp2");
            this.variableList.Add("v_cond1_1_2_val", "v_cond1_1_2_val");
            this.variableList.Add("v_cond2_1_2_val", "v_cond2_1_2_val");
            this.variableList.Add("v_resist1_1_2_val", "v_resist1_1_2_val");
            this.variableList.Add("v_resist2_1_2_val", "v_resist2_1_2_val");
            this.variableList.Add("v_sensor2_dv_sensor_sc_concentration1", "v_sensor2_dv_sensor_sc_concentration1");
            this.variableList.Add("v_sensor2_dv_sensor_sc_concentration2", "v_sensor2_dv_sensor_sc_concentration2");
            this.variableList.Add("v_sensor2_dv_sensor_sc_usp", "v_sensor2_dv_sensor_sc_usp");
            this.variableList.Add("v_sensor2_dv_sensor_sc_sensor_ohm", "v_sensor2_dv_sensor_sc_sensor_ohm");
            this.variableList.Add("v_sensor2_dv_sensor_do_do_value", "v_sensor2_dv_sensor_do_do_value");
            this.variableList.Add("v_sensor2_dv_sensor_do_sensor_current", "v_sensor2_dv_sensor_do_sensor_current");
            this.variableList.Add("v_temp1_3_val", "v_temp1_3_val");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_ph", "v_sensor3_dv_sensor_ph1_ph");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_orp", "v_sensor3_dv_sensor_ph1_orp");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_rh", "v_sensor3_dv_sensor_ph1_rh");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_v_ph", "v_sensor3_dv_sensor_ph1_v_ph");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_v_orp1", "v_sensor3_dv_sensor_ph1_v_orp1");
            this.variableList.Add("v_sensor3_dv_sensor_ph1_v_orp2", "v_sensor3_dv_sensor_ph1_v_orp2");
            this.variableList.Add("v_cond1_1_3_val", "v_cond1_1_3_val");
            this.variableList.Add("v_cond2_1_3_val", "v_cond2_1_3_val");
            this.variableList.Add("v_resist1_1_3_val", "v_resist1_1_3_val");
            this.variableList.Add("v_resist2_1_3_val", "v_resist2_1_3_val");
            this.variableList.Add("v_sensor3_dv_sensor_sc_concentration1", "v_sensor3_dv_sensor_sc_concentration1");
            this.variableList.Add("v_sensor3_dv_sensor_sc_concentration2", "v_sensor3_dv_sensor_sc_concentration2");
            this.variableList.Add("v_sensor3_dv_sensor_sc_usp", "v_sensor3_dv_sensor_sc_usp");
            this.variableList.Add("v_sensor3_dv_sensor_sc_sensor_ohm", "v_sensor3_dv_sensor_sc_sensor_ohm");
            this.variableList.Add("v_sensor3_dv_sensor_do_do_value", "v_sensor3_dv_sensor_do_do_value");
            this.variableList.Add("v_sensor3_dv_sensor_do_sensor_current", "v_sensor3_dv_sensor_do_sensor_current");
            this.variableList.Add("v_temp1_4_val", "v_temp1_4_val");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_ph", "v_sensor4_dv_sensor_ph1_ph");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_orp", "v_sensor4_dv_sensor_ph1_orp");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_rh", "v_sensor4_dv_sensor_ph1_rh");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_v_ph", "v_sensor4_dv_sensor_ph1_v_ph");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_v_orp1", "v_sensor4_dv_sensor_ph1_v_orp1");
            this.variableList.Add("v_sensor4_dv_sensor_ph1_v_orp2", "v_sensor4_dv_sensor_ph1_v_orp2");
            this.variableList.Add("v_cond1_1_4_val", "v_cond1_1_4_val");
            this.variableList.Add("v_cond2_1_4_val", "v_cond2_1_4_val");
            this.variableList.Add("v_resist1_1_4_val", "v_resist1_1_4_val");
            this.variableList.Add("v_resist2_1_4_val", "v_resist2_1_4_val");
            this.variableList.Add("v_sensor4_dv_sensor_sc_concentration1", "v_sensor4_dv_sensor_sc_concentration1");
            this.variableList.Add("v_sensor4_dv_sensor_sc_concentration2", "v_sensor4_dv_sensor_sc_concentration2");
            this.variableList.Add("v_sensor4_dv_sensor_sc_usp", "v_sensor4_dv_sensor_sc_usp");
            this.variableList.Add("v_sensor4_dv_sensor_sc_sensor_ohm", "v_sensor4_dv_sensor_sc_sensor_ohm");
            this.variableList.Add("v_sensor4_dv_sensor_do_do_value", "v_sensor4_dv_sensor_do_do_value");
            this.variableList.Add("v_sensor4_dv_sensor_do_sensor_current", "v_sensor4_dv_sensor_do_sensor_current");


            // The 110 unit entries follow variableList position by position. For example, position
            // 0 is v_ao1_current_unit against v_ao_0, and position 16 is v_ph_calc_unit against
            // v_script_ph_calc. After that comes one 17-entry unit block per sensor block, in the
            // same sensor order.
            this.preReadVariableList.Add("v_ao1_current_unit", "v_ao1_current_unit");
            this.preReadVariableList.Add("v_ai_unit", "v_ai_unit");
            this.preReadVariableList.Add("v_diff_ph_unit", "v_diff_ph_unit");
            this.preReadVariableList.Add("v_diff_orp_unit", "v_diff_orp_unit");
            this.preReadVariableList.Add("v_diff_conduct_unit", "v_diff_conduct_unit");
            this.preReadVariableList.Add("v_diff_resist_unit", "v_diff_resist_unit");
            this.preReadVariableList.Add("v_diff_do_unit", "v_diff_do_unit");
            this.preReadVariableList.Add("v_average_ph_unit", "v_average_ph_unit");
            this.preReadVariableList.Add("v_average_orp_unit", "v_average_orp_unit");
            this.preReadVariableList.Add("v_average_conduct_unit", "v_average_conduct_unit");
            this.preReadVariableList.Add("v_average_resist_unit", "v_average_resist_unit");
            this.preReadVariableList.Add("v_average_do_unit", "v_average_do_unit");
            this.preReadVariableList.Add("v_ratio_unit", "v_ratio_unit");
            this.preReadVariableList.Add("v_passage_unit", "v_passage_unit");
            this.preReadVariableList.Add("v_rejection_unit", "v_rejection_unit");
            this.preReadVariableList.Add("v_deviation_unit", "v_deviation_unit");
            this.preReadVariableList.Add("v_ph_calc_unit", "v_ph_calc_unit");
            // Dictionary keys must be unique and Add throws on a repeat, so the eight placeholders
            // get distinct keys numbered by their positions 17 to 24 while all sharing the value
            // dummy_unit.
            this.preReadVariableList.Add("dummy_unit_17", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_18", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_19", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_20", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_21", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_22", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_23", "dummy_unit");
            this.preReadVariableList.Add("dummy_unit_24", "dummy_unit");
            // Each 17-entry unit block follows the value block's layout position by position.
            // Temperature comes first, then ph, orp, rh and three sns_mv units where the six ph1
            // values sit, then cond1, cond2, resist1 and resist2. Next are conc1, conc2, usp and
            // sns_ohm where the sc values sit, then oxygen and sns_crrnt where the two do values
            // sit.
            this.preReadVariableList.Add("v_temp1_1_unit", "v_temp1_1_unit");
            this.preReadVariableList.Add("v_ph1_1_unit", "v_ph1_1_unit");
            this.preReadVariableList.Add("v_orp1_1_unit", "v_orp1_1_unit");
            this.preReadVariableList.Add("v_rh1_1_unit", "v_rh1_1_unit");
            this.preReadVariableList.Add("v_sns_mv1_1_1_unit", "v_sns_mv1_1_1_unit");
            this.preReadVariableList.Add("v_sns_mv2_1_1_unit", "v_sns_mv2_1_1_unit");
            this.preReadVariableList.Add("v_sns_mv3_1_1_unit", "v_sns_mv3_1_1_unit");
            this.preReadVariableList.Add("v_cond1_1_1_unit", "v_cond1_1_1_unit");
            this.preReadVariableList.Add("v_cond2_1_1_unit", "v_cond2_1_1_unit");
            this.preReadVariableList.Add("v_resist1_1_1_unit", "v_resist1_1_1_unit");
            this.preReadVariableList.Add("v_resist2_1_1_unit", "v_resist2_1_1_unit");
            this.preReadVariableList.Add("v_conc1_1_1_unit", "v_conc1_1_1_unit");
            this.preReadVariableList.Add("v_conc2_1_1_unit", "v_conc2_1_1_unit");
            this.preReadVariableList.Add("v_usp_1_1_unit", "v_usp_1_1_unit");
            this.preReadVariableList.Add("v_sns_ohm_1_1_unit", "v_sns_ohm_1_1_unit");
            this.preReadVariableList.Add("v_oxygen_1_1_unit", "v_oxygen_1_1_unit");
            this.preReadVariableList.Add("v_sns_crrnt_1_1_unit", "v_sns_crrnt_1_1_unit");
            // This second unit block uses the _2_1 indices (temp2_1, ph2_1, cond1_2_1 and so on),
            // lining up with the sensor5 value block at positions 42 to 58.
            this.preReadVariableList.Add("v_temp2_1_unit", "v_temp2_1_unit");
            this.preReadVariableList.Add("v_ph2_1_unit", "v_ph2_1_unit");
            this.preReadVariableList.Add("v_orp2_1_unit", "v_orp2_1_unit");
            this.preReadVariableList.Add("v_rh2_1_unit", "v_rh2_1_unit");
            this.preReadVariableList.Add("v_sns_mv1_2_1_unit", "v_sns_mv1_2_1_unit");
            this.preReadVariableList.Add("v_sns_mv2_2_1_unit", "v_sns_mv2_2_1_unit");
            this.preReadVariableList.Add("v_sns_mv3_2_1_unit", "v_sns_mv3_2_1_unit");
            this.preReadVariableList.Add("v_cond1_2_1_unit", "v_cond1_2_1_unit");
            this.preReadVariableList.Add("v_cond2_2_1_unit", "v_cond2_2_1_unit");
            this.preReadVariableList.Add("v_resist1_2_1_unit", "v_resist1_2_1_unit");
            this.preReadVariableList.Add("v_resist2_2_1_unit", "v_resist2_2_1_unit");
            this.preReadVariableList.Add("v_conc1_2_1_unit", "v_conc1_2_1_unit");
            this.preReadVariableList.Add("v_conc2_2_1_unit", "v_conc2_2_1_unit");
            this.preReadVariableList.Add("v_usp_2_1_unit", "v_usp_2_1_unit");
            this.preReadVariableList.Add("v_sns_ohm_2_1_unit", "v_sns_ohm_2_1_unit");
            this.preReadVariableList.Add("v_oxygen_2_1_unit", "v_oxygen_2_1_unit");
            this.preReadVariableList.Add("v_sns_crrnt_2_1_unit", "v_sns_crrnt_2_1_unit");
            this.preReadVariableList.Add("v_temp1_2_unit", "v_temp1_2_unit");
            this.preReadVariableList.Add("v_ph1_2_unit", "v_ph1_2_unit");
            this.preReadVariableList.Add("v_orp1_2_unit", "v_orp1_2_unit");
            this.preReadVariableList.Add("v_rh1_2_unit", "v_rh1_2_unit");
            this.preReadVariableList.Add("v_sns_mv1_1_2_unit", "v_sns_mv1_1_2_unit");
            this.preReadVariableList.Add("v_sns_mv2_1_2_unit", "v_sns_mv2_1_2_unit");
            this.preReadVariableList.Add("v_sns_mv3_1_2_unit", "v_sns_mv3_1_2_unit");
            this.preReadVariableList.Add("v_cond1_1_2_unit", "v_cond1_1_2_unit");
            this.preReadVariableList.Add("v_cond2_1_2_unit", "v_cond2_1_2_unit");
            this.preReadVariableList.Add("v_resist1_1_2_unit", "v_resist1_1_2_unit");
            this.preReadVariableList.Add("v_resist2_1_2_unit", "v_resist2_1_2_unit");
            this.preReadVariableList.Add("v_conc1_1_2_unit", "v_conc1_1_2_unit");
            this.preReadVariableList.Add("v_conc2_1_2_unit", "v_conc2_1_2_unit");
            this.preReadVariableList.Add("v_usp_1_2_unit", "v_usp_1_2_unit");
            this.preReadVariableList.Add("v_sns_ohm_1_2_unit", "v_sns_ohm_1_2_unit");
            this.preReadVariableList.Add("v_oxygen_1_2_unit", "v_oxygen_1_2_unit");
            this.preReadVariableList.Add("v_sns_crrnt_1_2_unit", "v_sns_crrnt_1_2_unit");
            this.preReadVariableList.Add("v_temp1_3_unit", "v_temp1_3_unit");
            this.preReadVariableList.Add("v_ph1_3_unit", "v_ph1_3_unit");
            this.preReadVariableList.Add("v_orp1_3_unit", "v_orp1_3_unit");
            this.preReadVariableList.Add("v_rh1_3_unit", "v_rh1_3_unit");
            this.preReadVariableList.Add("v_sns_mv1_1_3_unit", "v_sns_mv1_1_3_unit");
            this.preReadVariableList.Add("v_sns_mv2_1_3_unit", "v_sns_mv2_1_3_unit");
            this.preReadVariableList.Add("v_sns_mv3_1_3_unit", "v_sns_mv3_1_3_unit");
            this.preReadVariableList.Add("v_cond1_1_3_unit", "v_cond1_1_3_unit");
            this.preReadVariableList.Add("v_cond2_1_3_unit", "v_cond2_1_3_unit");
            this.preReadVariableList.Add("v_resist1_1_3_unit", "v_resist1_1_3_unit");
            this.preReadVariableList.Add("v_resist2_1_3_unit", "v_resist2_1_3_unit");
            this.preReadVariableList.Add("v_conc1_1_3_unit", "v_conc1_1_3_unit");
            this.preReadVariableList.Add("v_conc2_1_3_unit", "v_conc2_1_3_unit");
            this.preReadVariableList.Add("v_usp_1_3_unit", "v_usp_1_3_unit");
            this.preReadVariableList.Add("v_sns_ohm_1_3_unit", "v_sns_ohm_1_3_unit");
            this.preReadVariableList.Add("v_oxygen_1_3_unit", "v_oxygen_1_3_unit");
            this.preReadVariableList.Add("v_sns_crrnt_1_3_unit", "v_sns_crrnt_1_3_unit");
            this.preReadVariableList.Add("v_temp1_4_unit", "v_temp1_4_unit");
            this.preReadVariableList.Add("v_ph1_4_unit", "v_ph1_4_unit");
            this.preReadVariableList.Add("v_orp1_4_unit", "v_orp1_4_unit");
            this.preReadVariableList.Add("v_rh1_4_unit", "v_rh1_4_unit");
            this.preReadVariableList.Add("v_sns_mv1_1_4_unit", "v_sns_mv1_1_4_unit");
            this.preReadVariableList.Add("v_sns_mv2_1_4_unit", "v_sns_mv2_1_4_unit");
            this.preReadVariableList.Add("v_sns_mv3_1_4_unit", "v_sns_mv3_1_4_unit");
            this.preReadVariableList.Add("v_cond1_1_4_unit", "v_cond1_1_4_unit");
            this.preReadVariableList.Add("v_cond2_1_4_unit", "v_cond2_1_4_unit");
            this.preReadVariableList.Add("v_resist1_1_4_unit", "v_resist1_1_4_unit");
            this.preReadVariableList.Add("v_resist2_1_4_unit", "v_resist2_1_4_unit");
            this.preReadVariableList.Add("v_conc1_1_4_unit", "v_conc1_1_4_unit");
            this.preReadVariableList.Add("v_conc2_1_4_unit", "v_conc2_1_4_unit");
            this.preReadVariableList.Add("v_usp_1_4_unit", "v_usp_1_4_unit");
            this.preReadVariableList.Add("v_sns_ohm_1_4_unit", "v_sns_ohm_1_4_unit");
            this.preReadVariableList.Add("v_oxygen_1_4_unit", "v_oxygen_1_4_unit");
            this.preReadVariableList.Add("v_sns_crrnt_1_4_unit", "v_sns_crrnt_1_4_unit");
            // The code table is filled in the same method, so the constructor's single call fills
            // all three tables. Calling CreateVariableList again would throw on its first repeated
            // Add.
            deviceVariableCodeList.Add("primary_variable_code", "primary_variable_code");
            deviceVariableCodeList.Add("secondary_variable_code", "secondary_variable_code");
            deviceVariableCodeList.Add("tertiary_variable_code", "tertiary_variable_code");
            deviceVariableCodeList.Add("quaternary_variable_code", "quaternary_variable_code");
        }
	}
}
