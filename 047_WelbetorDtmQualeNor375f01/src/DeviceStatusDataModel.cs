/*
 * Builds, once per instance, a fixed catalogue for decoding device status: a caption per status
 * group, the bit-mask items of each group with their severity, the read entries for the status
 * variables, and name maps for process values and their units. The constructor fills everything.
 * The public properties then hand the live collections to callers, who can also replace them. Each
 * StatusItem names a status variable by string, and the CommunicationData entries register those
 * same strings under command 48, so the two tables are linked only by matching text. Nothing in
 * the class reads a device; it only holds data.
 */
using System;
using System.Collections.Generic;
using CondensedStatus.Infrastructure;

namespace Welbetor.Dtm.QualeNor._375f01
{
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        /// <summary>
        /// Severity flags passed as the last StatusItem argument. They are distinct single bits
        /// (0x0001 and 0x0002), so testing for one never matches the other.
        /// </summary>
        private const UInt32 WARN = 0x0001;
        private const UInt32 ERROR = 0x0002;

        /// <summary>
        /// Maps each group key to its caption. It is filled by CreateDeviceStatusList, and its keys
        /// spell the names of the four item-list properties below.
        /// </summary>
        private Dictionary<string, string> alarmList;
        /// <summary>
        /// These two maps are created by field initializers, which run before the constructor body,
        /// so CreateVariableList can add to them straight away.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        /// <summary>
        /// One list per status group. The constructor must create all four, plus commDataList,
        /// before CreateDeviceStatusData runs, because that method only adds to existing lists.
        /// </summary>
        private List<StatusItem> deviceStatusItems;
        private List<StatusItem> hardwareFailureItems;
        private List<StatusItem> transducerStatusItems;
        private List<StatusItem> configurationStatusItems;
        /// <summary>
        /// Read entries for the status variables: one for each distinct variable name used by the
        /// StatusItems, nine in all.
        /// </summary>
        private List<ICommunicationData> commDataList;

        #region "Constructor"
        /// <summary>
        /// Creates the collections and then fills them, so after construction every list and map is
        /// non-empty.
        /// </summary>
        public DeviceStatusDataModel()
        {
            alarmList = new Dictionary<string, string>();
            deviceStatusItems = new List<StatusItem>();
            hardwareFailureItems = new List<StatusItem>();
            transducerStatusItems = new List<StatusItem>();
            configurationStatusItems = new List<StatusItem>();
            commDataList = new List<ICommunicationData>();

            // The three calls fill separate collections, so their order among themselves does not
            // matter. Dictionary.Add throws on a repeated key, so running any of them a second
            // time on the same instance would fail.
            CreateDeviceStatusList();
            CreateDeviceStatusData();
            CreateVariableList();
        }
        #endregion

        #region "Public Procedures"
        /// <summary>
        /// Adds the four group captions and returns true. Each key matches a property name such as
        /// DeviceStatusItems.
        /// </summary>
        private bool CreateDeviceStatusList()
        {
            alarmList.Add("DeviceStatusItems", "Device Status");
            alarmList.Add("HardwareFailureItems", "Hardware Failure");
            alarmList.Add("TransducerStatusItems", "Transducer Status");
            alarmList.Add("ConfigurationStatusItems", "Configuration");

            return true;
        }

        /// <summary>
        /// Populates the four group lists and the command 48 read list, then returns true. Each
        /// StatusItem pairs a status variable name with a single-bit mask (0x1 to 0x80) inside that
        /// variable, followed by a short label, a code such as AL-00 (empty for the __DEVICE_STATUS
        /// bits), a long text and a severity flag.
        /// </summary>
        private bool CreateDeviceStatusData()
        {
            // Device Status
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x1, "PV Out of Limits", "", "Process applied to the primary variable is outside the operating limits of the field device.", WARN));
            // Bits 0x1 through 0x20 and bit 0x80 of __DEVICE_STATUS each get one item; no item
            // here uses 0x40. Only the 0x80 item is ERROR; the rest are WARN.
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x2, "Non-PV out of Limits", "", "Process applied to the non-primary variable is outside the operating limits of the field device.", WARN));
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x4, "AO Saturated", "", "Analog output 1 and its digital representation are outside the operating range limits, and not responding to input.", WARN));
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x8, "AO Fixed", "", "Analog output 1 and its digital representation are in fixed mode, and not responsive to input changes.", WARN));
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x10, "More Sts Available", "", "Field device has more status available.", WARN));
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x20, "Cold Start", "", "A reset or self test of the field device has occurred, or power has been removed and reapplied.", WARN));
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x80, "Device Malfunction", "", "Field device has malfunctioned due to a hardware error or failure.", ERROR));

            // Hardware Failure
            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 0x1, "CPU Fail", "AL-00", "CPU failed.(AL-00)\n[Action]: Contact our service personnel.", ERROR));
            // Within device_specific_status_0, all eight bits from 0x1 to 0x80 are used, and every
            // item is ERROR.
            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 0x2, "Sensor NV Fail", "AL-01", "Sensor non volatile is failed.(AL-01)\n[Action]: Contact our service personnel.", ERROR));
            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 0x4, "Temp NV Fail", "AL-02", "Temp assy non volatile memory is failed.(AL-02)\n[Action]: Contact our service personnel.", ERROR));
            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 0x8, "AD Conv Fail", "AL-03", "AD converter is failed.(AL-03)\n[Action]: Contact our service personnel.", ERROR));
            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 0x10, "Main Rvrs Calc Fail", "AL-04", "Main assy reverse calculation is failed.(AL-04)\n[Action]: Contact our service personnel.", ERROR));
            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 0x20, "Temp Rvrs Calc Fail", "AL-05", "Temp assy reverse calculation is failed.(AL-05)\n[Action]: Contact our service personnel.", ERROR));
            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 0x40, "Temp Voltage Fail", "AL-06", "Temp assy voltage is failed.(AL-06)\n[Action]: Contact our service personnel.", ERROR));
            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 0x80, "Comm NV Fail", "AL-07", "Communication non volatile memory is failed.(AL-07)\n[Action]: Contact our service personnel.", ERROR));

            // device_specific_status_1 contributes only two bits, and their severity differs: 0x1
            // is WARN and 0x2 is ERROR.
            hardwareFailureItems.Add(new StatusItem("device_specific_status_1", 0x1, "Temp NV Warning", "AL-08", "Temp Assy non volatile memory is warning.(AL-08)\n[Action]: Contact our service personnel.", WARN));
            hardwareFailureItems.Add(new StatusItem("device_specific_status_1", 0x2, "Int Comm Fail", "AL-09", "Internal communication is failed.(AL-09)\n[Action]: Contact our service personnel.", ERROR));

            // Transducer Status
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", 0x1, "Sensor1 Failure", "AL-10", "Sensor1 is disconnected.(AL-10)\n[Action]: Check sensor for damage and connection.", ERROR));
            // The transducer group spans three variables. device_specific_status_2 and
            // device_specific_status_4 use all eight bits, while device_specific_status_3 uses 0x1
            // to 0x20. In device_specific_status_2, bits 0x1 to 0x8 are ERROR and 0x10 to 0x80 are
            // WARN.
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", 0x2, "Sensor2 Failure", "AL-11", "Sensor2 is disconnected.(AL-11)\n[Action]: Check sensor for damage and connection.", ERROR));
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", 0x4, "Sensor1 Short", "AL-12", "Sensor1 is shorted.(AL-12)\n[Action]: Check sensor for damage and connection.", ERROR));
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", 0x8, "Sensor2 Short", "AL-13", "Sensor2 is shorted.(AL-13)\n[Action]: Check sensor for damage and connection.", ERROR));
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", 0x10, "Sensor1 Corrosion", "AL-14", "Sensor1 has been corroded.(AL-14)\n[Action]: Check damage of terminal and connection.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", 0x20, "Sensor2 Corrosion", "AL-15", "Sensor2 has been corroded.(AL-15)\n[Action]: Check damage of terminal and connection.", WARN));
            // The code strings skip numbers, for example AL-15 followed by AL-20, so a code cannot
            // be computed from its bit position and must be read from the item.
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", 0x40, "Sensor1 Signal Error", "AL-20", "The input of sensor1 is out of measurable range.(AL-20)\n[Action]: Check sensor type and connection.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", 0x80, "Sensor2 Signal Error", "AL-21", "The input of sensor2 is out of measurable range.(AL-21)\n[Action]: Check sensor type and connection.", WARN));

            // In device_specific_status_3, only bit 0x1 is ERROR; the other five bits are WARN.
            transducerStatusItems.Add(new StatusItem("device_specific_status_3", 0x1, "Terminal Sensor Fail", "AL-22", "Terminal block temperature is abnormal.(AL-22)\n[Action]: Contact our service personnel.", ERROR));
            transducerStatusItems.Add(new StatusItem("device_specific_status_3", 0x2, "Backup Sensor1 Fail", "AL-23", "Since sensor1 of backup sensor fails, the input of sensor2 is enabled.(AL-23)\n[Action]: Implement the restoration process after replace sensor1.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_3", 0x4, "Backup Sensor2 Fail", "AL-24", "Sensor2 of backup sensor fails.(AL-24)\n[Action]: Implement the restoration process after replace sensor2.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_3", 0x8, "Sensor Drift", "AL-25", "Difference of temperature between 2sensors is over the threshold.(AL-25)\n[Action]: Check sensor fail.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_3", 0x10, "Sensor1 Temp Cycle", "AL-26", "Temperature cycle count of sensor1 is over the threshold.(AL-26)\n[Action]: Check sensor deterioration.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_3", 0x20, "Sensor2 Temp Cycle", "AL-27", "Temperature cycle count of sensor2 is over the threshold.(AL-27)\n[Action]: Check sensor deterioration.", WARN));

            // Every item of device_specific_status_4 is WARN.
            transducerStatusItems.Add(new StatusItem("device_specific_status_4", 0x1, "Output Too Low", "AL-30", "Loop current level is under the lower limit.(AL-30)\n[Action]: Check LRV setting and adjust.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_4", 0x2, "Output Too High", "AL-31", "Loop current level is over the upper limit.(AL-31)\n[Action]: Check URV setting and adjust.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_4", 0x4, "Sensor1 Temp Low", "AL-40", "Measured temperature of sensor1 is too low.(AL-40)\n[Action]: Check sensor setting.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_4", 0x8, "Sensor1 Temp High", "AL-41", "Measured temperature of sensor1 is too high.(AL-41)\n[Action]: Check sensor setting.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_4", 0x10, "Sensor2 Temp Low", "AL-42", "Measured temperature of sensor2 is too low.(AL-42)\n[Action]: Check sensor setting.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_4", 0x20, "Sensor2 Temp High", "AL-43", "Measured temperature of sensor2 is too high.(AL-43)\n[Action]: Check sensor setting.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_4", 0x40, "Amb Temp Low", "AL-44", "Ambient temperature is too low.(AL-44)\n[Action]: Use a heater to raise the ambient temperature, or reset to a higher level.", WARN));
            transducerStatusItems.Add(new StatusItem("device_specific_status_4", 0x80, "Amb Temp High", "AL-45", "Ambient temperature is too high.(AL-45)\n[Action]: Take enough distance from the source of heat, or reset to a lower level.", WARN));

            // Configuration Status
            configurationStatusItems.Add(new StatusItem("device_specific_status_5", 0x2, "LRV Too Low", "AL-50", "LRV setting is set lower than range of sensor specification temperature. (AL-50)\n[Action]: Check LRV setting.", WARN));
            // device_specific_status_5 starts at bit 0x2; no item here uses 0x1. All configuration
            // items are WARN.
            configurationStatusItems.Add(new StatusItem("device_specific_status_5", 0x4, "LRV Too High", "AL-51", "LRV setting is set higher than range of sensor specification temperature. (AL-51)\n[Action]: Check LRV setting.", WARN));
            configurationStatusItems.Add(new StatusItem("device_specific_status_5", 0x8, "URV Too Low", "AL-52", "URV setting is set lower than range of sensor specification temperature. (AL-52)\n[Action]: Check URV setting.", WARN));
            configurationStatusItems.Add(new StatusItem("device_specific_status_5", 0x10, "URV Too High", "AL-53", "URV setting is set higher than range of sensor specification temperature. (AL-53)\n[Action]: Check URV setting.", WARN));
            configurationStatusItems.Add(new StatusItem("device_specific_status_5", 0x20, "Span Too Small", "AL-54", "Span between LRV and URV is set smaller than recommended minimum value.(AL-54)\n[Action]: Check LRV and URV setting.", WARN));

            // device_specific_status_14 uses bits 0x1 to 0x4, and device_specific_status_15 uses
            // only 0x1.
            configurationStatusItems.Add(new StatusItem("device_specific_status_14", 0x1, "Illegal PV Cfg", "AL-60", "There is incorrect item in setting of Device Variable mapped on PV.(AL-60)\n[Action]: Check PV mapping.", WARN));
            configurationStatusItems.Add(new StatusItem("device_specific_status_14", 0x2, "Illegal Sensor1 Cfg", "AL-61", "There is incorrect item in setting of Sensor1.(AL-61)\n[Action]: Check setting of Sensor1.", WARN));
            configurationStatusItems.Add(new StatusItem("device_specific_status_14", 0x4, "Illegal Sensor2 Cfg", "AL-62", "There is incorrect item in setting of Sensor2.(AL-62)\n[Action]: Check setting of Sensor2.", WARN));

            // Unlike the other long texts, this one carries no [Action] line.
            configurationStatusItems.Add(new StatusItem("device_specific_status_15", 0x1, "Output Manual Mode", "AL-70", "Device is operating in loop test mode.(AL-70)", WARN));

            // Create command 48
            commDataList.Add(new CommunicationData("__DEVICE_STATUS", 48, 1, 1));
            // The first string must equal a StatusItem variable name for that variable's items to
            // be tied to this read. The third argument is 1 for __DEVICE_STATUS and N + 2 for
            // device_specific_status_N, for example 0 gives 2, 5 gives 7, 14 gives 16 and 15 gives
            // 17. The fourth argument is 1 in every entry.
            commDataList.Add(new CommunicationData("device_specific_status_0", 48, 2, 1));
            commDataList.Add(new CommunicationData("device_specific_status_1", 48, 3, 1));
            commDataList.Add(new CommunicationData("device_specific_status_2", 48, 4, 1));
            commDataList.Add(new CommunicationData("device_specific_status_3", 48, 5, 1));
            commDataList.Add(new CommunicationData("device_specific_status_4", 48, 6, 1));
            commDataList.Add(new CommunicationData("device_specific_status_5", 48, 7, 1));
            commDataList.Add(new CommunicationData("device_specific_status_14", 48, 16, 1));
            commDataList.Add(new CommunicationData("device_specific_status_15", 48, 17, 1));

            return true;
        }
        #endregion

        #region Property
        /// <summary>
        /// The getters return the live objects, so edits made through them change this model. The
        /// setters replace the whole collection, so swapping one out drops the constructor-built
        /// content for that property.
        /// </summary>
        public Dictionary<string, string> AlarmList { get { return alarmList; } set { alarmList = value; } }
        public List<StatusItem> DeviceStatusItems { get { return deviceStatusItems; } set { deviceStatusItems = value; } }
        public List<StatusItem> HardwareFailureItems { get { return hardwareFailureItems; } set { hardwareFailureItems = value; } }
        public List<StatusItem> TransducerStatusItems { get { return transducerStatusItems; } set { transducerStatusItems = value; } }
        public List<StatusItem> ConfigurationStatusItems { get { return configurationStatusItems; } set { configurationStatusItems = value; } }
        public Dictionary<string, string> VariableList { get { return variableList; } set { variableList = value; } }
        public Dictionary<string, string> PreReadVariableList { get { return preReadVariableList; } set { preReadVariableList = value; } }
        public List<ICommunicationData> CommDataList { get { return commDataList; } set { commDataList = value; } }
        #endregion
        #region "Private Procedures"
        /// <summary>
        /// Fills the value-name map and the unit-name map. Each value key has a partner in the unit
        /// map formed by appending _units, for example sensor2 pairs with sensor2_units. The
        /// exception is terminal, whose partner is terminal_pressure_units.
        /// </summary>
        private void CreateVariableList()
        {
            // The values are names rather than readings; for example, sensor1 maps to
            // sensor1Value.
            variableList.Add("sensor1", "sensor1Value");
            variableList.Add("sensor1_Terminal", "s1_terminalValue");
            variableList.Add("terminal", "terminalValue");
            variableList.Add("sensor2", "sensor2Value");
            variableList.Add("sensor2_Terminal", "s2_terminalValue");
            variableList.Add("sensor1_sensor2", "s1_s2Value");
            variableList.Add("sensor2_sensor1", "s2_s1Value");
            variableList.Add("average", "averageValue");
            variableList.Add("sensor_back", "sensor_backValue");

            // Unit values follow the same stem as the value names but end in Units; for example,
            // s1_terminalValue pairs with s1_terminalUnits.
            preReadVariableList.Add("sensor1_units", "sensor1Units");
            preReadVariableList.Add("sensor1_Terminal_units", "s1_terminalUnits");
            preReadVariableList.Add("terminal_pressure_units", "terminalUnits");
            preReadVariableList.Add("sensor2_units", "sensor2Units");
            preReadVariableList.Add("sensor2_Terminal_units", "s2_terminalUnits");
            preReadVariableList.Add("sensor1_sensor2_units", "s1_s2Units");
            preReadVariableList.Add("sensor2_sensor1_units", "s2_s1Units");
            preReadVariableList.Add("average_units", "averageUnits");
            preReadVariableList.Add("sensor_back_units", "sensor_backUnits");

        }
        #endregion
    }

}
