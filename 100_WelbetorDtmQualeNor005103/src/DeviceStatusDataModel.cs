/*
 * Builds a fixed catalogue of device status bits and the variable names to read alongside them,
 * all during construction. The constructor creates the collections and then runs three fill
 * methods in turn. The first fills the five group names, the second fills the five StatusItem
 * lists and the communication list, and the third fills the two variable maps. Each StatusItem
 * ties a status variable and a one-bit mask to a label, an alarm code, a description and a WARN or
 * ERROR level. Every status variable used by a StatusItem also has an entry in commDataList. The
 * public properties hand out the live collections.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._005103
{
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        /// <summary>
        /// Severity levels passed as the last StatusItem argument. In this file ERROR is used only
        /// for "Device Malfunction" and the hardware failure group, and every other item is WARN.
        /// </summary>
        private const uint WARN = 0x01;
        private const uint ERROR = 0x02;

        //item name, display name for group
        private Dictionary<string, string> alarmList = null;
        /// <summary>
        /// Each of these five lists holds the items of one group in alarmList. The keys in
        /// alarmList are the same words as the names of the properties that expose these lists, for
        /// example "DiagStatusItems" for diagStatusItems.
        /// </summary>
        private List<StatusItem> deviceStatusItems = null;
        private List<StatusItem> hardwareFailureItems = null;
        private List<StatusItem> transducerStatusItems = null;
        private List<StatusItem> diagStatusItems = null;
        private List<StatusItem> configurationStatusItems = null;

        /// <summary>
        /// Created at declaration, so it exists before the constructor body calls
        /// CreateVariableList. Every key equals its value here.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        /// <summary>
        /// Holds the three unit variables, kept apart from variableList. Like variableList, it is
        /// created at declaration, not in the constructor.
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        /// <summary>
        /// One entry per status variable, filled at the end of CreateDeviceStatusData.
        /// </summary>
        private List<ICommunicationData> commDataList = null;

        /// <summary>
        /// The collections have to be created before the three Create calls, because those methods
        /// call Add on them and a null field would throw NullReferenceException. Running the
        /// constructor is the only way the lists get filled, so a new instance always starts with
        /// the full catalogue.
        /// </summary>
        public DeviceStatusDataModel()
        {
            this.alarmList = new Dictionary<string, string>();
            this.deviceStatusItems = new List<StatusItem>();
            this.hardwareFailureItems = new List<StatusItem>();
            this.transducerStatusItems = new List<StatusItem>();
            this.diagStatusItems = new List<StatusItem>();
            this.configurationStatusItems = new List<StatusItem>();
            this.commDataList = new List<ICommunicationData>();

            CreateDeviceStatusList();
            CreateDeviceStatusData();
            CreateVariableList();
        }

        /// <summary>
        /// Maps each group key to its display name. Dictionary.Add throws ArgumentException on a
        /// repeated key, so a second call on the same instance would fail. The return value is
        /// always true, and the constructor ignores it.
        /// </summary>
        private bool CreateDeviceStatusList()
        {
            this.alarmList.Add("DeviceStatusItems", "Device Status");
            this.alarmList.Add("HardwareFailureItems", "Hardware Failure");
            this.alarmList.Add("TransducerStatusItems", "Transducer Status");
            this.alarmList.Add("DiagStatusItems", "Diag Status");
            this.alarmList.Add("ConfigurationStatusItems", "Configuration");

            return true;
        }

        /// <summary>
        /// Each mask is a single bit and is only meaningful together with its variable name. For
        /// example, 0x40 under xmtr_specific_status_2 is "Static Pressure Outside Limit", while
        /// 0x40 under xmtr_specific_status_3 is "Static Pressure Over Range". Within one variable,
        /// no mask is repeated. Items are appended mostly from the high bit down, and that order is
        /// the order the lists hold them in.
        /// </summary>
        private bool CreateDeviceStatusData()
        {
            // Standard device status byte. No item is defined for bit 0x40, and only 0x80 is
            // marked ERROR.
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x01, "PV Out of Limits", "", "Process applied to the primary variable is outside the operating limits of the field device", WARN));

            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x02, "Non PV Out of Limits", "", "Process applied to the non-primary variable is outside the operating limits of the field device", WARN));

            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x04, "PV Analog Output Saturated", "", "Analog output 1 and its digital representation are outside the operating range limits, and not responding to input", WARN));

            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x08, "PV Analog Output Fixed", "", "Analog output 1 and its digital representation are in fixed mode, and not responsive to input changes", WARN));

            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x10, "More Status Available", "", "Field device has more status available", WARN));

            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x20, "Cold Start", "", "A reset or self test of the field device has occurred, or power has been removed and reapplied", WARN));

            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x80, "Device Malfunction", "", "Field device has malfunctioned due to a hardware error or failure", ERROR));

            // Alarm codes are not unique per item. For example, three sensor or capsule faults in
            // xmtr_specific_status_0 all carry AL.01, and AL.02 is spread over status_0 and
            // status_1.
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_0", 0x80, "Pressure Sensor Error", "AL.01", "Sensor problem.(AL.01)", ERROR));
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_0", 0x20, "Capsule Temperature Sensor Error", "AL.01", "Capsule temperature sensor problem.(AL.01)", ERROR));
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_0", 0x10, "Capsule EEPROM Error", "AL.01", "Capsule EEPROM problem.(AL.01)", ERROR));
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_0", 0x04, "Amp Temp Sensor Error", "AL.02", "Amplifier temperature sensor problem.(AL.02)", ERROR));
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_0", 0x02, "Amp EEPROM Error", "AL.02", "Amplifier EEPROM problem.(AL.02)", ERROR));
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_1", 0x80, "CPU Board Error", "AL.02", "Amplifier problem.(AL.02)", ERROR));
            // This is the only hardware item with an empty alarm code, and its description has no
            // "(AL.xx)" suffix.
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_1", 0x04, "No Device ID", "", "Device ID is not entered.", ERROR));

            // Spans xmtr_specific_status_2, 3 and 4, and every item is WARN. Each description
            // repeats its alarm code in brackets.
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x80, "Pressure Outside Limit", "AL.10", "Input is outside measurement range limit of capsule.(AL.10)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x40, "Static Pressure Outside Limit", "AL.11", "Static pressure exceeds limit.(AL.11)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x20, "Cap Temp Outside Limit", "AL.12", "Capsule temperature is outside range (-50 to 130 degC).(AL.12)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x10, "Amp Temp Outside Limit", "AL.13", "Amplifier temperature is outside range (-50 to 95 degC).(AL.13)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_3", 0x80, "Pressure Over Range", "AL.30", "Output is outside upper or lower range limit value.(AL.30)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_3", 0x40, "Static Pressure Over Range", "AL.31", "Static pressure exceeds specified range.(AL.31)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x80, "Pressure High Alarm", "AL.35", "Input pressure exceeds specified threshold.(AL.35)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x40, "Pressure Low Alarm", "AL.36", "Input pressure exceeds specified threshold.(AL.36)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x20, "Static Pressure High Alarm", "AL.37", "Input static pressure exceeds specified threshold.(AL.37)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x10, "Static Pressure Low Alarm", "AL.38", "Input static pressure exceeds specified threshold.(AL.38)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x08, "Capsule Temperature High Alarm", "AL.39", "Detected temperature exceeds specified threshold.(AL.39)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x04, "Capsule Temperature Low Alarm", "AL.40", "Detected temperature exceeds specified threshold.(AL.40)", WARN));

            // Diagnostic bits come from xmtr_specific_status_7 and 8. AL.89 is shared by "Outside
            // Diagnosis Range" in status_7 and by all six blocking and fluctuation items in
            // status_8.
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x40, "Flg Temp High Alarm", "AL.87", "Flg Temp High Alarm.(AL.87)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x20, "Flg Temp Low Alarm", "AL.87", "Flg Temp Low Alarm.(AL.87)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x10, "Outside Diagnosis Range", "AL.89", "Outside Diagnosis Range.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x08, "Invalid Ref fDP", "AL.88", "Invalid Ref fDP.(AL.88)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x04, "Invalid Ref fSPl", "AL.88", "Invalid Ref fSPl.(AL.88)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x02, "Invalid Ref fSPh", "AL.88", "Invalid Ref fSPh.(AL.88)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x01, "Invalid Ref BlkF", "AL.88", "Invalid Ref BlkF.(AL.88)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x80, "B Blocking", "AL.89", "B blocking.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x40, "High Side Blocking", "AL.89", "High Side Blocking.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x20, "Low Side Blocking", "AL.89", "Low Side Blocking.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x10, "Large Fluctuation of High Side", "AL.89", "Large Fluctuation of High Side.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x08, "Large Fluctuation of Low Side", "AL.89", "Large Fluctuation of Low Side.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x04, "A Blocking", "AL.89", "A blocking.(AL.89)", WARN));

            // Configuration bits come from xmtr_specific_status_5, which uses all eight bits, and
            // from xmtr_specific_status_6.
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x80, "Illegal Pressure LRV", "AL.50", "Specified value is outside of setting range.(AL.50)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x40, "Illegal Pressure URV", "AL.51", "Specified value is outside of setting range.(AL.51)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x20, "Illegal Pressure SPAN", "AL.52", "Specified value is outside of setting range.(AL.52)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x10, "Pressure SPAN Trim Error", "AL.53", "Specified value is outside of setting range.(AL.53)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x08, "Pressure ZERO Trim Error", "AL.53", "Specified value is outside of setting range.(AL.53)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x04, "Illegal Static Pressure LRV", "AL.54", "Specified value is outside of setting range.(AL.54)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x02, "Illegal Static Pressure URV", "AL.54", "Specified value is outside of setting range.(AL.54)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x01, "Illegal Static Pressure SPAN", "AL.54", "Specified value is outside of setting range.(AL.54)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_6", 0x80, "Static Pressure SPAN Trim Error", "AL.55", "Specified value is outside of setting range.(AL.55)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_6", 0x40, "Static Pressure ZERO Trim Error", "AL.55", "Specified value is outside of setting range.(AL.55)", WARN));
            // Only bits 0x80, 0x40 and 0x08 of xmtr_specific_status_6 are defined. SCDataModel
            // also names this same variable.
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_6", 0x08, "Signal Characterizer Config Error", "AL.60", "Specified values or settings do not meet the conditions.(AL.60)", WARN));

            // Covers __DEVICE_STATUS and xmtr_specific_status_0 to 8, the same ten variables the
            // StatusItems use. The second argument is 0 for __DEVICE_STATUS and 48 for all others.
            // The third argument is distinct per entry and rises with the index, jumping from 0x07
            // to 0x10 at status_6.
            commDataList.Add(new CommunicationData("__DEVICE_STATUS", 0, 0x01, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_0", 48, 0x02, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_1", 48, 0x03, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_2", 48, 0x04, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_3", 48, 0x05, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_4", 48, 0x06, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_5", 48, 0x07, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_6", 48, 0x10, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_7", 48, 0x11, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_8", 48, 0x12, 1));

            return true;
        }

        /// <summary>
        /// This property and the ones below return the stored collection itself, so a caller that
        /// adds or removes entries changes this model's state. Their setters replace the reference
        /// without a null check.
        /// </summary>
        public Dictionary<string, string> AlarmList
        {
            get { return this.alarmList; }
            set { this.alarmList = value; }
        }

        public List<StatusItem> DeviceStatusItems
        {
            get { return this.deviceStatusItems; }
            set { this.deviceStatusItems = value; }
        }

        public List<StatusItem> HardwareFailureItems
        {
            get { return this.hardwareFailureItems; }
            set { this.hardwareFailureItems = value; }
        }

        public List<StatusItem> TransducerStatusItems
        {
            get { return this.transducerStatusItems; }
            set { this.transducerStatusItems = value; }
        }

        public List<StatusItem> DiagStatusItems
        {
            get { return this.diagStatusItems; }
            set { this.diagStatusItems = value; }
        }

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
        /// Registers the ten value variables and the three unit variables, each with its own name
        /// as the value. Dictionary.Add throws on a duplicate key, so each name may appear once per
        /// map.
        /// </summary>
        private void CreateVariableList()
        {

            variableList.Add("pressure_percent_range", "pressure_percent_range");
            variableList.Add("pressure_value", "pressure_value");
            variableList.Add("static_pressure_value", "static_pressure_value");
            variableList.Add("snsr_temp_value", "snsr_temp_value");
            variableList.Add("flg_temp_value", "flg_temp_value");
            variableList.Add("value_fdp", "value_fdp");
            variableList.Add("value_fsph", "value_fsph");
            variableList.Add("value_fspl", "value_fspl");
            variableList.Add("value_blkf", "value_blkf");
            variableList.Add("value_dpavg", "value_dpavg");

            this.preReadVariableList.Add("pressure_units", "pressure_units");
            this.preReadVariableList.Add("temperature_units", "temperature_units");
            this.preReadVariableList.Add("static_pressure_units", "static_pressure_units");
        }

    }
}
