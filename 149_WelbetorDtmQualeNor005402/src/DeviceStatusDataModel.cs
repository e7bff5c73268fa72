/*
 * Builds the fixed catalogue behind the device status screen, once per instance. It holds five
 * groups of status entries, a caption per group, one communication entry per variable those
 * entries read, and two name dictionaries for values and their units. Each entry ties a variable
 * name and a single-bit value to a label, an alarm code string, a description and a severity of
 * WARN (1) or ERROR (2). The constructor fills every collection, and no other method adds to them.
 * The properties hand out the live collections, so a change a caller makes through them is seen by
 * every other holder of this model.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._005402
{
    /// <summary>
    /// DeviceStatus画面のデータモデル
    /// </summary>
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        /// <summary>
        /// Status's severity level warn
        /// </summary>
        private const uint WARN = 1;

        /// <summary>
        /// Status's severity level error
        /// </summary>
        private const uint ERROR = 2;

        #region フィールド
        /// <summary>
        /// Alarm一覧
        /// </summary>
        private Dictionary<string, string> alarmList;

        /// <summary>
        /// DeviceStatusItemの一覧
        /// </summary>
        private List<StatusItem> deviceStatusItems;

        /// <summary>
        /// HardwareFailureItemsの一覧
        /// </summary>
        private List<StatusItem> hardwareFailureItems;

        /// <summary>
        /// TransducerStatusItemsの一覧
        /// </summary>
        private List<StatusItem> transducerStatusItems;

        /// <summary>
        /// DiagStatusItemsの一覧
        /// </summary>
        private List<StatusItem> diagStatusItems;

        /// <summary>
        /// ConfigurationStatusItemsの一覧
        /// </summary>
        private List<StatusItem> configurationStatusItems;

        /// <summary>
        /// (初期化用)画面上の変数名の一覧
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();

        /// <summary>
        /// (事前読込用)画面上の変数名の一覧
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();

        /// <summary>
        /// CommDataの一覧
        /// </summary>
        private List<ICommunicationData> commDataList;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DeviceStatusDataModel()
        {
            // The five status lists, the caption dictionary and the communication list must exist
            // before the Create calls below, which add to them with no null checks. variableList
            // and preReadVariableList are already created by their field initializers, which run
            // before this body.
            alarmList = new Dictionary<string, string>();
            deviceStatusItems = new List<StatusItem>();
            hardwareFailureItems = new List<StatusItem>();
            transducerStatusItems = new List<StatusItem>();
            diagStatusItems = new List<StatusItem>();
            configurationStatusItems = new List<StatusItem>();
            commDataList = new List<ICommunicationData>();

            // CreateDeviceStatusList and CreateDeviceStatusData return true on every path, so the
            // ignored results carry no information. The three calls fill separate collections, so
            // their order among themselves does not change the result.
            CreateDeviceStatusList();
            CreateDeviceStatusData();
            CreateVariableList();
        }

        /// <summary>
        /// Create Device Status List
        /// </summary>
        private bool CreateDeviceStatusList()
        {
            // Keys are spelled exactly like the five list properties of this class, and values are
            // the caption text for each group. A new group needs both a new list and a matching
            // key here. A repeated key makes Dictionary.Add throw ArgumentException during
            // construction.
            alarmList.Add("DeviceStatusItems", "Device Status");
            alarmList.Add("HardwareFailureItems", "Hardware Failure");
            alarmList.Add("TransducerStatusItems", "Transducer Status");
            alarmList.Add("DiagStatusItems", "Diag Status");
            alarmList.Add("ConfigurationStatusItems", "Configuration");

            return true;
        }

        /// <summary>
        /// Create Device Status Data
        /// </summary>
        private bool CreateDeviceStatusData()
        {
            // Device Status
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x01, "PV Out of Limits",
                "", "Process applied to the primary variable is outside the operating limits of the field device",
                WARN));
            // In every StatusItem in this method the arguments run: variable name, single-bit
            // value, label, AL code string (empty when the entry has none), description, severity.
            // The __DEVICE_STATUS entries use 0x01, 0x02, 0x04, 0x08, 0x10, 0x20 and 0x80; 0x40
            // has no entry.
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x02, "Non PV Out of Limits",
                "", "Process applied to the non-primary variable is outside the operating limits of the field device",
                WARN));
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x04, "PV Analog Output Saturated",
                "", "Analog output 1 and its digital representation are outside the operating range limits, and not responding to input",
                WARN));
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x08, "PV Analog Output Fixed",
                "", "Analog output 1 and its digital representation are in fixed mode, and not responsive to input changes",
                WARN));
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x10, "More Status Available",
                "", "Field device has more status available",
                WARN));
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x20, "Cold Start",
                "", "A reset or self test of the field device has occurred, or power has been removed and reapplied",
                WARN));
            // Device Malfunction is the only __DEVICE_STATUS entry with ERROR severity; the other
            // six are WARN.
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 0x80, "Device Malfunction",
                "", "Field device has malfunctioned due to a hardware error or failure",
                ERROR));

            // HardwareFailure
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_0", 0x80, "Pressure Sensor Error(AL.01)",
                "AL.01", "Sensor problem.(AL.01)",ERROR));
            // Every hardware failure entry is ERROR, the only group where that holds for all
            // entries. Codes are shared: AL.01 covers three entries and AL.02 covers four, so the
            // code string alone does not identify an entry. No two entries in this method share
            // the same variable and bit pair.
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_0", 0x20, "Cap Temp Sensor Error(AL.01)",
                "AL.01", "Capsule temperature sensor problem.(AL.01)", ERROR));
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_0", 0x10, "Cap EEPROM Error(AL.01)",
                "AL.01", "Capsule EEPROM problem.(AL.01)", ERROR));
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_0", 0x04, "Amp Temp Sensor Error(AL.02)",
                "AL.02", "Amplifier temperature sensor problem.(AL.02)", ERROR));
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_0", 0x02, "Amp EEPROM Error(AL.02)",
                "AL.02", "Amplifier EEPROM problem.(AL.02)", ERROR));
            // One group can read several variables; this one draws from xmtr_specific_status_0, 1
            // and 3. Entries are kept in the order of these Add calls, not grouped by variable.
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_1", 0x80, "CPU Board Error(AL.02)",
                "AL.02", "Amplifier problem.(AL.02)", ERROR));
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_3", 0x01, "A/D Converter Error(AL.02)",
                "AL.02", "A/D Converter problem.(AL.02)", ERROR));
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_3", 0x02, "External Temp Sensor Error(AL.03)",
                "AL.03", "External Temp Sensor problem.(AL.03)", ERROR));
            // No Device ID has an empty code and a label without the (AL.nn) suffix, unlike the
            // rest of this group.
            hardwareFailureItems.Add(new StatusItem("xmtr_specific_status_1", 0x04, "No Device ID",
                "", "Device ID is not entered.", ERROR));

            // TransducerStatusItems
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x80, "Pressure Outside Limit(AL.10)",
                "AL.10", "Input is outside measurement range limit of capsule.(AL.10)", WARN));
            // All transducer entries are WARN and read xmtr_specific_status_2, 3, 4 and 7. The
            // status_2 bits are added as 0x80, 0x40, 0x20, 0x10, 0x01, 0x02, 0x04, which follows
            // AL.10 to AL.16 rather than bit order.
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x40, "Static Pressure Outside Limit(AL.11)",
                "AL.11", "Static pressure exceeds limit.(AL.11)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x20, "Cap Temp Outside Limit(AL.12)",
                "AL.12", "Capsule temperature is outside range (-50 to 130 degC).(AL.12)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x10, "Amp Temp Outside Limit(AL.13)",
                "AL.13", "Amplifier temperature is outside range (-50 to 95 degC).(AL.13)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x01, "External Temp Outside Limit(AL.14)",
                "AL.14", "External Temp is outside range.(AL.14)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x02, "OHM Outside Limit(AL.15)",
                "AL.15", "OHM is outside range (0 to 409.5 ohm).(AL.15)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_2", 0x04, "PLS RNG Outside Limit(AL.16)",
                "AL.16", "PLS exceeds limit ( over 10kHz).(AL.16)", WARN));
            // xmtr_specific_status_3 is split between groups: bits 0x01 and 0x02 belong to the
            // hardware failure list, and bits 0x10 to 0x80 belong to this one.
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_3", 0x80, "Pressure Over Range(AL.30)",
                "AL.30", "Output is outside upper or lower range limit value.(AL.30)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_3", 0x40, "Static Pressure Over Range(AL.31)",
                "AL.31", "Static pressure exceeds specified range.(AL.31)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_3", 0x20, "Flow Over Range(AL.32)",
                "AL.32", "Flow exceeds specified range.(AL.32)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_3", 0x10, "External Temp Over Range(AL.33)",
                "AL.33", "External Temp exceeds specified range.(AL.33)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x80, "Pressure High Alarm(AL.35)",
                "AL.35", "Input pressure exceeds specified threshold.(AL.35)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x40, "Pressure Low Alarm(AL.36)",
                "AL.36", "Input pressure exceeds specified threshold.(AL.36)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x20, "Static Pressure High Alarm(AL.37)",
                "AL.37", "Input static pressure exceeds specified threshold.(AL.37)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x10, "Static Pressure Low Alarm(AL.38)",
                "AL.38", "Input static pressure exceeds specified threshold.(AL.38)", WARN));
            // xmtr_specific_status_7 is also split. Bits 0x01 to 0x08 are transducer alarms here,
            // and bits 0x10 to 0x80 are configuration entries further down, so all eight of its
            // bits have an entry.
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x08, "Flow High Alarm(AL.41)",
                "AL.41", "Input flow exceeds specified threshold.(AL.41)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x04, "Flow Low Alarm(AL.42)",
                "AL.42", "Input flow exceeds specified threshold.(AL.42)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x02, "External Temp High Alarm(AL.43)",
                "AL.43", "Input External Temp  exceeds specified threshold.(AL.43)", WARN));
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x01, "External Temp Low Alarm(AL.44)",
                "AL.44", "Input External Temp exceeds specified threshold.(AL.44)", WARN));
            // Flow Simulation mode comes last although it reads xmtr_specific_status_4 bit 0x01,
            // so entries for one variable are not always adjacent in the list.
            transducerStatusItems.Add(new StatusItem("xmtr_specific_status_4", 0x01, "Flow Simulation mode(AL.90)",
                "AL.90", "Flow Simulation mode.(AL.90)", WARN));

            // DiagStatusItems
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x40, "Flg Temp High Alarm(AL.87)",
                "AL.87", "Flg Temp High Alarm.(AL.87)", WARN));
            // All diag entries are WARN. They read xmtr_specific_status_8 (bits 0x01 to 0x40) and
            // xmtr_specific_status_9 (bits 0x04 to 0x80). AL.87, AL.88 and AL.89 each cover
            // several entries, so only the labels tell those entries apart.
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x20, "Flg Temp Low Alarm(AL.87)",
                "AL.87", "Flg Temp Low Alarm.(AL.87)", WARN));
            // Outside Diagnosis Range carries AL.89 yet sits between the AL.87 and AL.88 entries.
            // The order follows the status_8 bits from 0x40 down to 0x01, not the code numbers.
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x10, "Outside Diagnosis Range(AL.89)",
                "AL.89", "Outside Diagnosis Range.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x08, "Invalid Ref DP(AL.88)",
                "AL.88", "Invalid Ref DP.(AL.88)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x04, "Invalid Ref SPl(AL.88)",
                "AL.88", "Invalid Ref SPl.(AL.88)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x02, "Invalid Ref SPh(AL.88)",
                "AL.88", "Invalid Ref SPh.(AL.88)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_8", 0x01, "Invalid Ref BlkF(AL.88)",
                "AL.88", "Invalid Ref BlkF.(AL.88)", WARN));
            // The status_9 entries follow its bits downward from 0x80, which is why A Blocking at
            // 0x04 is added after B Blocking at 0x80.
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_9", 0x80, "B Blocking(AL.89)",
                "AL.89", "B blocking.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_9", 0x40, "High Side Blocking(AL.89)",
                "AL.89", "High Side Blocking.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_9", 0x20, "Low Side Blocking(AL.89)",
                "AL.89", "Low Side Blocking.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_9", 0x10, "Large Fluctuation of High Side(AL.89)",
               "AL.89", "Large Fluctuation of High Side.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_9", 0x08, "Large Fluctuation of Low Side(AL.89)",
                "AL.89", "Large Fluctuation of Low Side.(AL.89)", WARN));
            diagStatusItems.Add(new StatusItem("xmtr_specific_status_9", 0x04, "A Blocking(AL.89)",
                "AL.89", "A blocking.(AL.89)", WARN));

            // ConfigurationStatusItems
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x80, "Illegal Pressure LRV(AL.50)",
                "AL.50", "Specified value is outside of setting range.(AL.50)",WARN));
            // All configuration entries are WARN and read xmtr_specific_status_5 (all eight bits),
            // 6 and 7. Most share one description text and differ only in the AL code in
            // parentheses.
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x40, "Illegal Pressure URV(AL.51)",
                "AL.51", "Specified value is outside of setting range.(AL.51)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x20, "Illegal Pressure SPAN(AL.52)",
                "AL.52", "Specified value is outside of setting range.(AL.52)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x10, "Pressure SPAN Trim Error(AL.53)",
                "AL.53", "Specified value is outside of setting range.(AL.53)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x08, "Pressure ZERO Trim Error(AL.53)",
                "AL.53", "Specified value is outside of setting range.(AL.53)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x04, "Illegal Static Pressure LRV(AL.54)",
                "AL.54", "Specified value is outside of setting range.(AL.54)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x02, "Illegal Static Pressure URV(AL.54)",
                "AL.54", "Specified value is outside of setting range.(AL.54)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_5", 0x01, "Illegal Static Pressure SPAN(AL.54)",
                "AL.54", "Specified value is outside of setting range.(AL.54)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_6", 0x80, "Static Pressure SPAN Trim Error(AL.55)",
                "AL.55", "Specified value is outside of setting range.(AL.55)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_6", 0x40, "Static Pressure ZERO Trim Error(AL.55)",
                "AL.55", "Specified value is outside of setting range.(AL.55)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x80, "Illegal External Temp LRV(AL.56)",
                "AL.56", "Specified value is outside of setting range.(AL.56)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x40, "Illegal External Temp URV(AL.56)",
                "AL.56", "Specified value is outside of setting range.(AL.56)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x20, "Illegal External Temp SPAN(AL.56)",
                "AL.56", "Specified value is outside of setting range.(AL.56)", WARN));
            // The status_6 entries are split around the status_7 LRV, URV and SPAN entries, so the
            // order in this group follows the codes AL.55, AL.56, AL.57 rather than the variable
            // name.
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_6", 0x20, "External Temp SPAN Trim Error(AL.57)",
                "AL.57", "Specified value is outside of setting range.(AL.57)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_6", 0x10, "External Temp ZERO Trim Error(AL.57)",
                "AL.57", "Specified value is outside of setting range.(AL.57)", WARN));
            // External Temp Fixed Mode has an empty code and no (AL.nn) suffix, like No Device ID
            // in the hardware group.
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_6", 0x04, "External Temp Fixed Mode",
                "", "External Temp Fixed Mode.", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_7", 0x10, "Flow set Outside Range(AL.58)",
                "AL.58", "Specified value is outside of setting range.(AL58)", WARN));
            configurationStatusItems.Add(new StatusItem("xmtr_specific_status_6", 0x02, "PLS set Error(AL.59)",
                "AL.59", "PLS set Error( over 10kHz at 100%).(AL.59)", WARN));

            // commDataList gets eleven entries, one for each variable the status items read:
            // __DEVICE_STATUS and xmtr_specific_status_0 to 9. __DEVICE_STATUS is the only one
            // whose second argument is 0 rather than 0x30.
            commDataList.Add(new CommunicationData("__DEVICE_STATUS", 0, 0x01, 1));

            // The numeric arguments differ per variable while the size is the same 1 byte for
            // all; note the third value jumps from 0x07 to 0x10, so these values are not a simple
            // running index.
            commDataList.Add(new CommunicationData("xmtr_specific_status_0", 0x30, 0x02, 1));
            // Inside this class, a communication entry is tied to its status items only by this
            // name string, so it must match the first StatusItem argument exactly.
            commDataList.Add(new CommunicationData("xmtr_specific_status_1", 0x30, 0x03, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_2", 0x30, 0x04, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_3", 0x30, 0x05, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_4", 0x30, 0x06, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_5", 0x30, 0x07, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_6", 0x30, 0x10, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_7", 0x30, 0x11, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_8", 0x30, 0x12, 1));
            commDataList.Add(new CommunicationData("xmtr_specific_status_9", 0x30, 0x13, 1));

            // No path returns false; a failure during the Adds surfaces as an exception instead.
            return true;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// AlarmList
        /// </summary>
        public Dictionary<string, string> AlarmList
        {
            // The getter returns the live dictionary, not a copy, so a caller that adds or removes
            // captions changes this model for every other holder.
            get { return alarmList; }
            // The setter stores the given reference as is, null included; readers then see that
            // object instead of the five built-in captions.
            set { alarmList = value; }
        }

        /// <summary>
        /// DeviceStatusItems
        /// </summary>
        public List<StatusItem> DeviceStatusItems
        {
            // Each list built in CreateDeviceStatusData is handed out by reference. A list
            // assigned through the setter takes effect at once, and the built-in entries are then
            // no longer reachable through this property.
            get { return deviceStatusItems; }
            set { deviceStatusItems = value; }
        }

        /// <summary>
        /// HardwareFailureItems
        /// </summary>
        public List<StatusItem> HardwareFailureItems
        {
            get { return hardwareFailureItems; }
            set { hardwareFailureItems = value; }
        }

        /// <summary>
        /// TransducerStatusItems
        /// </summary>
        public List<StatusItem> TransducerStatusItems
        {
            get { return transducerStatusItems; }
            set { transducerStatusItems = value; }
        }
        /// <summary>
        /// DiagStatusItems
        /// </summary>
        public List<StatusItem> DiagStatusItems
        {
            get { return diagStatusItems; }
            set { diagStatusItems = value; }
        }
        /// <summary>
        /// ConfigurationStatusItems
        /// </summary>
        public List<StatusItem> ConfigurationStatusItems
        {
            get { return configurationStatusItems; }
            set { configurationStatusItems = value; }
        }

        /// <summary>
        /// (初期化用)画面上の変数名の一覧
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get { return variableList; }
            set { variableList = value; }
        }

        /// <summary>
        /// (事前読込用)画面上の変数名の一覧
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            get { return preReadVariableList; }
            set { preReadVariableList = value; }
        }

        /// <summary>
        /// CommDataの一覧
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            // Replacing this list drops the eleven built-in entries; the status items still name
            // those eleven variables.
            get { return commDataList; }
            set { commDataList = value; }
        }
        #endregion

        /// <summary>
        /// Create variable list
        /// </summary>
        private void CreateVariableList()
        {
            // The two dictionaries pair up by prefix (flow, pressure, static_pressure, et,
            // total_flow): each _value name here has a _units name below. Keys equal values in
            // both, so a lookup gives back the same name.
            variableList.Add("flow_value", "flow_value");
            variableList.Add("pressure_value", "pressure_value");
            variableList.Add("static_pressure_value", "static_pressure_value");
            variableList.Add("et_value", "et_value");
            variableList.Add("total_flow_value", "total_flow_value");
            // The same five unit entries, plus variable_code, also appear in LoopTestDataModel's
            // pre-read dictionary.
            preReadVariableList.Add("flow_units", "flow_units");
            preReadVariableList.Add("pressure_units", "pressure_units");
            preReadVariableList.Add("static_pressure_units", "static_pressure_units");
            preReadVariableList.Add("et_units", "et_units");
            preReadVariableList.Add("total_flow_units", "total_flow_units");
        }

    }
}
