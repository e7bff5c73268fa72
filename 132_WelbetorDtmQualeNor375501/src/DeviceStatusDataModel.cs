/*
 * Builds, once at construction, the fixed tables that describe a device's status. There are four
 * category captions, and four lists of StatusItem entries that each tie a status variable name and
 * one bit mask to a label, an alarm code, a description with a suggested action, and a WARN or
 * ERROR severity. A list of CommunicationData entries covers every status variable name those
 * items use. Two name-to-name dictionaries list measured values and their units. Three private
 * builders fill everything from the constructor, and the properties hand out the same mutable
 * collections.
 */
using System;
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor._375501.CondensedStatus;

namespace Welbetor.Dtm.QualeNor._375501
{
    /// <summary>
    /// The Device Status data model class.
    /// </summary>
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        /// <summary>
        /// Severity passed as the last StatusItem argument. WARN is 1 and ERROR is 2, which are
        /// different bits, so the two severities never compare equal.
        /// </summary>
        private const uint WARN = 0x01;
        /// <summary>
        /// Only the Device Malfunction item and the hardware failure items use ERROR. Every
        /// transducer and configuration item uses WARN.
        /// </summary>
        private const uint ERROR = 0x02;

        /// <summary>
        /// Maps each category key to its caption. The keys are spelled exactly like the four list
        /// property names, for example DeviceStatusItems.
        /// </summary>
        private Dictionary<string, string> alarmList;
        /// <summary>
        /// One entry is one bit of one status variable. Several entries in a list may share a
        /// variable, and several may share an alarm code.
        /// </summary>
        private List<StatusItem> deviceStatusItems;
        private List<StatusItem> hardwareFailureItems;
        private List<StatusItem> transducerStatusItems;
        private List<StatusItem> configurationStatusItems;
        /// <summary>
        /// Gets one CommunicationData entry for each status variable name used by the four
        /// StatusItem lists.
        /// </summary>
        private List<ICommunicationData> commDataList;

        /// <summary>
        /// Field initializers run before the constructor body, so this dictionary and
        /// preReadVariableList already exist when CreateVariableList adds to them. The other
        /// collections are created in the constructor instead.
        /// </summary>
        private Dictionary<string, string> variableList= new Dictionary<string,string>();
        /// <summary>
        /// PreReadvariableList.
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        /// <summary>
        /// Profile375501 device status pane constructor.
        /// </summary>
        public DeviceStatusDataModel()
        {
            // These collections must be created before the builder calls below. If a builder ran
            // first, its first Add would throw NullReferenceException.
            this.alarmList = new Dictionary<string, string>();

            this.deviceStatusItems = new List<StatusItem>();
            this.hardwareFailureItems = new List<StatusItem>();
            this.transducerStatusItems = new List<StatusItem>();
            this.configurationStatusItems = new List<StatusItem>();
            this.commDataList = new List<ICommunicationData>();
            // Each builder runs exactly once, here, and their boolean results are ignored because
            // both always return true. Running CreateDeviceStatusList or CreateVariableList again
            // would throw ArgumentException on duplicate dictionary keys. Running
            // CreateDeviceStatusData again would append a second copy of every item.
            this.CreateDeviceStatusList();
            this.CreateDeviceStatusData();
            this.CreateVariableList();

        }

        #region " Data "
        /// <summary>
        /// Create Device Status List.
        /// </summary>
        /// <returns>A System.Boolean value.</returns>
        private bool CreateDeviceStatusList()
        {
            // DeviceStatusDetails列ヘッダーを定義します。
            this.alarmList.Add("DeviceStatusItems", "Device Status"); // Device Status
            // The four keys are distinct. The captions need not match their keys:
            // ConfigurationStatusItems maps to just "Configuration".
            this.alarmList.Add("HardwareFailureItems", "Hardware Failure"); // Hardware Failure
            this.alarmList.Add("TransducerStatusItems", "Transducer Status"); // Transducer Status
            this.alarmList.Add("ConfigurationStatusItems", "Configuration"); // Configuration

            // There is no false path. A duplicate key would have made Dictionary.Add throw before
            // this point.
            return true;
        }

        /// <summary>
        /// Create Device Status Data.
        /// </summary>
        /// <returns>A System.Boolean value.</returns>
        private bool CreateDeviceStatusData()
        {
            // デフォルトのステータスデータを作成します。
            // 必要であれば、それに機能またはデータソースを指定して、規定サブクラスを作成することが可能です。
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 1, "PV out of Limits", "", "Process applied to the primary variable is outside the operating limits of the field device", WARN));
            // Masks in this list are single bits of __DEVICE_STATUS: 1, 2, 4, 8, 16, 32 and 128.
            // No entry uses 64, so seven of the eight bits have an item. These items pass an empty
            // alarm code, matching labels that carry no AL number.
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 2, "Non PV out of Limits", "", "Process applied to the non-primary variable is outside the operating limits of the field device", WARN));
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 4, "Loop current Saturated", "", "Analog output and its digital representation are outside the operating range limits, and not responding to input", WARN));
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 8, "Loop current Fixed", "", "Analog output and its digital representation are in fixed mode, and not responsive to input changes", WARN));
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 16, "More Status Available", "", "Field device has more status available", WARN));
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 32, "Cold Start", "", "A reset or self test of the field device has occurred, or power has been removed and reapplied", WARN));
            // Bit 128 is the only ERROR in this list; the six lower bits above are WARN.
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 128, "Device Malfunction", "", "Field device has malfunctioned due to a hardware error or failure", ERROR));

            // Hardware failure bits come from device_specific_status_0, _1 and _18. Entries are
            // grouped by variable but not sorted by mask, so for _0 the list order is 128, 32, 4,
            // 16, 2.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 128, "Pres 1 Sensor Failure (AL-01)", "AL.01", "Module-1: Pressure sensor failed.(AL-01)\n[Action]: Contact the nearest sales office or service center.", ERROR));
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 32, "Temp 1 Sensor Failure (AL-01)", "AL.01", "Module-1: Capsule temperature sensor failed.(AL-01)\n[Action]: Contact the nearest sales office or service center.", ERROR));
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 4, "Amp T Sensor Failure (AL-02)", "AL.02", "Module-1: Amplifier temperature sensor failed.(AL-02)\n[Action]: Replace the amplifier. Or contact sales office or service center.", ERROR));
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 16, "Cap 1 EEPROM Failure (AL-01)", "AL.01", "Module-1: Capsule EEPROM failed.(AL-01)\n[Action]: Contact the nearest sales office or service center.", ERROR));
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 2, "Amp 1 EEPROM Failure (AL-02)", "AL.02", "Module-1: Amplifier EEPROM failed.(AL-02)\n[Action]: Replace the amplifier. Or contact sales office or service center.", ERROR));
            // The alarm code argument is the label's AL number written with a dot, so AL-02
            // becomes "AL.02". Different bits can share a code: masks 4 and 2 of _0 and mask 128
            // of _1 are all AL.02.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_1", 128, "CPU 1 Board Failure (AL-02)", "AL.02", "Module-1: CPU board failed.(AL-02)\n[Action]: Replace the amplifier. Or contact sales office or service center.", ERROR));
            // Module-2 failures in _18 reuse Module-1's bit positions for pressure (128), capsule
            // temperature (32), capsule EEPROM (16) and amplifier EEPROM (2). Bit 4 differs: in
            // _18 it means Module 2 Failure, while in _0 it is the amplifier temperature sensor.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_18", 128, "Pres 2 Sensor Failure (AL-03)", "AL.03", "Module-2: Pressure sensor failed.(AL-03)\n[Action]: Contact the nearest sales office or service center.", ERROR));
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_18", 32, "Temp 2 Sensor Failure (AL-03)", "AL.03", "Module-2: Capsule temperature sensor failed.(AL-03)\n[Action]: Contact the nearest sales office or service center.", ERROR));
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_18", 16, "Cap 2 EEPROM Failure (AL-03)", "AL.03", "Module-2: Capsule EEPROM failed.(AL-03)\n[Action]: Contact the nearest sales office or service center.", ERROR));
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_18", 2, "Amp 2 EEPROM Failure (AL-04)", "AL.04", "Module-2: Amplifier EEPROM failed.(AL-04)\n[Action]: Replace the amplifier. Or contact sales office or service center.", ERROR));
            // Bits 8, 4 and 1 of _18 have no counterpart in _0. With the four shared bits, _18
            // uses every bit except 64.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_18", 8, "CPU 2 Board Failure (AL-04)", "AL.04", "Module-2: CPU board failed.(AL-04)\n[Action]: Replace the amplifier. Or contact sales office or service center.", ERROR));
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_18", 4, "Module 2 Failure (AL-05)", "AL.05", "Module-2: Start-up sequence, power supply failed.(AL-05)\n[Action]: 1.Check the cable and connection. 2.Carry out reduction measures of the communication noise. 3.Replace the amplifier. Or contact sales office or service center.", ERROR));
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_18", 1, "Intercom Failure (AL-06)", "AL.06", "Module-2: Internal communication failed.(AL-06)\n[Action]: 1.Check the cable and connection. 2.Carry out reduction measures of the communication noise. 3.Replace the amplifier. Or contact sales office or service center.", ERROR));
            // Out of grouping order: this is a second bit (4) of device_specific_status_1, added
            // after the _18 block. Its alarm code is empty because its label has no AL number.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_1", 4, "No Device ID", "", "Module-1: No Device ID is found.\n[Action]: Replace the amplifier. Or contact sales office or service center.", ERROR));

            // Transducer entries read device_specific_status_2, 3, 4, 15, 16, 17, 19, 20 and 21.
            // The range text in these descriptions is fixed wording and is not checked against any
            // value here.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 128, "DP outside Limit (AL-10)", "AL.10", "Differential pressure exceeds limit.(AL-10)\n[Action]: Check input or replace capsule when necessary.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 64, "Pres 1 outside Limit (AL-11)", "AL.11", "Module-1: Input pressure is outside measurement range limit of capsule.(AL-11)\n[Action]: Check input or replace capsule when necessary.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 32, "Temp 1 outside Limit (AL-12)", "AL.12", "Module-1: Capsule temperature is outside range (-50 to 130 degC).(AL-12)\n[Action]: Use heat insulation or make lagging to keep temperature within range.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 16, "Amp T outside Limit (AL-13)", "AL.13", "Module-1: Amplifier temperature is outside range (-50 to 95 degC).(AL-13)\n[Action]: Use heat insulation or make lagging to keep temperature within range.", WARN));
            // Module-2 pressure and capsule temperature limits sit in _19 at 64 and 32, the same
            // bits Module-1 uses in _2.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_19", 64, "Pres 2 outside Limit (AL-14)", "AL.14", "Module-2: Input pressure is outside measurement range limit of capsule.(AL-14)\n[Action]: Check input or replace capsule when necessary.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_19", 32, "Temp 2 outside Limit (AL-15)", "AL.15", "Module-2: Capsule temperature is outside range (-50 to 130 degC).(AL-15)\n[Action]: Use heat insulation or make lagging to keep temperature within range.", WARN));
            // Over-range flags come from _3 (DP at 128, Pres 1 at 64) and _20 (Pres 2 at 64). The
            // matching pressure keeps the same bit across the two variables.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_3", 128, "DP over Range (AL-30)", "AL.30", "Differential pressure exceeds specified range.(AL-30)\n[Action]: Check input and range setting, and change them as needed.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_3", 64, "Pres 1 over Range (AL-31)", "AL.31", "Module-1: Input pressure exceeds specified range.(AL-31)\n[Action]: Check input and range setting, and change them as needed.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_20", 64, "Pres 2 over Range (AL-32)", "AL.32", "Module-2: Input pressure exceeds specified range.(AL-32)\n[Action]: Check input and range setting, and change them as needed.", WARN));
            // _4 packs six threshold alarms into bits 128 down to 4, each with its own code from
            // AL.35 to AL.40; bits 2 and 1 have no entry. The Module-2 pressure and temperature
            // alarms are in _21 at 32 down to 4.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 128, "DP High Alarm (AL-35)", "AL.35", "Differential pressure exceeds specified threshold.(AL-35)\n[Action]: Check input.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 64, "DP Low Alarm (AL-36)", "AL.36", "Differential pressure exceeds specified threshold.(AL-36)\n[Action]: Check input.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 32, "Pres 1 High Alarm (AL-37)", "AL.37", "Module-1: Input pressure exceeds specified threshold.(AL-37)\n[Action]: Check input.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 16, "Pres 1 Low Alarm (AL-38)", "AL.38", "Module-1: Input pressure exceeds specified threshold.(AL-38)\n[Action]: Check input.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 8, "Temp 1 High Alarm (AL-39)", "AL.39", "Module-1: Capsule temperature exceeds specified threshold.(AL-39)\n[Action]: Check input.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 4, "Temp 1 Low Alarm (AL-40)", "AL.40", "Module-1: Capsule temperature exceeds specified threshold.(AL-40)\n[Action]: Check input.", WARN));
            // _21 leaves bits 128, 64, 2 and 1 without an entry.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_21", 32, "Pres 2 High Alarm (AL-41)", "AL.41", "Module-2: Input pressure exceeds specified threshold.(AL-41)\n[Action]: Check input.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_21", 16, "Pres 2 Low Alarm (AL-42)", "AL.42", "Module-2: Input pressure exceeds specified threshold.(AL-42)\n[Action]: Check input.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_21", 8, "Temp 2 High Alarm (AL-43)", "AL.43", "Module-2: Capsule temperature exceeds specified threshold.(AL-43)\n[Action]: Check input.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_21", 4, "Temp 2 Low Alarm (AL-44)", "AL.44", "Module-2: Capsule temperature exceeds specified threshold.(AL-44)\n[Action]: Check input.", WARN));
            // High (64) and low (32) flange alarms share code AL.87, so the code alone cannot tell
            // them apart; only the mask distinguishes them.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 64, "Flg Temp High Alarm (AL-87)", "AL.87", "Module-1: Flange temperature exceeds specified threshold.(AL-87)\n[Action]: 1.Check the heater failure. 2.Check the capsule temp. and amplifier temp. 3.Adjust flange temperature coefficient(Flg temp coef).", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 32, "Flg Temp Low Alarm (AL-87)", "AL.87", "Module-1: Flange temperature exceeds specified threshold.(AL-87)\n[Action]: 1.Check the heater failure. 2.Check the capsule temp. and amplifier temp. 3.Adjust flange temperature coefficient(Flg temp coef).", WARN));
            // Bit 16 of _15 carries AL.89 while bits 8, 4, 2 and 1 of the same variable carry
            // AL.88. AL.89 is otherwise used only by the _16 entries.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 16, "TORSADEX over Range (AL-89)", "AL.89", "Appointed the diagnosis range outside.(AL-89)\n[Action]: Check process condition.", WARN));
            // Added in mask order 8, 2, 4, 1, so Pres 1 (2) precedes Pres 2 (4). Only list order
            // is affected; the masks stay distinct.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 8, "Invalid Ref DP (AL-88)", "AL.88", "Differential pressure fluctuation does not reach the reference level required to blockage detection so that no blockage detection is carried out.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 2, "Invalid Ref Pres 1 (AL-88)", "AL.88", "Module-1: Pressure fluctuation does not reach the reference level required to blockage detection.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 4, "Invalid Ref Pres 2 (AL-88)", "AL.88", "Module-2: Pressure fluctuation does not reach the reference level required to blockage detection.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));
            // Bit 128 of _15 has no entry, and bit 64 belongs to the flange alarm above.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 1, "Invalid Ref BlkF (AL-88)", "AL.88", "Blocking factor can not be used for blockage detection.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));
            // _16 holds six blockage and fluctuation flags at 128, 64, 32, 16, 8 and 4, all with
            // code AL.89. Bits 2 and 1 have no entry.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_16", 128, "B Blocking (AL-89)", "AL.89", "B blocking (both-side blockage) is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition(both-side blockage). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_16", 64, "Pres 1 Side Blocking (AL-89)", "AL.89", "Module-1 side blockage is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition(Module-1 side). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_16", 32, "Pres 2 Side Blocking (AL-89)", "AL.89", "Module-2 side blockage is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition(Module-2 side). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_16", 16, "Large Fluct Pres 1 (AL-89)", "AL.89", "Module-1: Pressure fluctuation amplitude is large.(AL-89)\n[Action]: 1.Check process condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_16", 8, "Large Fluct Pres 2 (AL-89)", "AL.89", "Module-2: Pressure fluctuation amplitude is large.(AL-89)\n[Action]: 1.Check process condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_16", 4, "A Blocking (AL-89)", "AL.89", "A blocking (single-side blockage) is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition(single-side blockage). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
            // _17 uses all eight bits. Bits 128 down to 2 share AL.91 for simulated values, and
            // bit 1 alone carries AL.92 for simulated status.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 128, "DP Simulate Mode (AL-91)", "AL.91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 64, "Pres 1 Simulate Mode (AL-91)", "AL.91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 32, "Pres 2 Simulate Mode (AL-91)", "AL.91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 16, "Temp 1 Simulate Mode (AL-91)", "AL.91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 8, "Temp 2 Simulate Mode (AL-91)", "AL.91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 4, "PV % rnge Sim Mode (AL-91)", "AL.91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 2, "Loop current Sim Mode (AL-91)", "AL.91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
            // Last transducer entry. It is the only AL.92 item in any list.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 1, "Status Sim Mode (AL-92)", "AL.92", "Under simulation mode for status.(AL-92)\n[Action]: Check simulation mode.", WARN));

            // Configuration entries read _5, _14, _22 and _23, all with WARN. _5 ends up using all
            // eight bits across the entries below.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 128, "Illegal DP LRV (AL-50)", "AL.50", "Specified value is outside of setting range.(AL-50)\n[Action]: Check settings and change them as needed.", WARN));
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 64, "Illegal DP URV (AL-51)", "AL.51", "Specified value is outside of setting range.(AL-51)\n[Action]: Check settings and change them as needed.", WARN));
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 32, "Illegal DP Span (AL-52)", "AL.52", "Specified value is outside of setting range.(AL-52)\n[Action]: Check settings and change them as needed.", WARN));
            // Zero trim (8) is added before span trim (16), and both share AL.53, so their order
            // in the list is not mask order.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 8, "DP Zero Trim Err (AL-53)", "AL.53", "Specified value is outside of setting range.(AL-53)\n[Action]: Adjust settings and change them as needed.", WARN));
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 16, "DP Span Trim Err (AL-53)", "AL.53", "Specified value is outside of setting range.(AL-53)\n[Action]: Adjust settings and change them as needed.", WARN));
            // Bits 4, 2 and 1 of _5 are the Module-1 LRV, URV and span checks, all sharing AL.54.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 4, "Illegal Pres 1 LRV (AL-54)", "AL.54", "Module-1: Specified value is outside of setting range.(AL-54)\n[Action]: Check settings and change them as needed.", WARN));
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 2, "Illegal Pres 1 URV (AL-54)", "AL.54", "Module-1: Specified value is outside of setting range.(AL-54)\n[Action]: Check settings and change them as needed.", WARN));
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 1, "Illegal Pres 1 Span (AL-54)", "AL.54", "Module-1: Specified value is outside of setting range.(AL-54)\n[Action]: Check settings and change them as needed.", WARN));
            // In _14, zero trim is the lower bit (64) and span trim the higher (128), added in
            // that order. This is the reverse of the bit order used in _5; _23 follows the _14
            // pattern for Module-2.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_14", 64, "Pres 1 Zero Trim Err (AL-55)", "AL.55", "Module-1: Specified value is outside of setting range.(AL-55)\n[Action]: Adjust settings and change them as needed.", WARN));
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_14", 128, "Pres 1 Span Trim Err (AL-55)", "AL.55", "Module-1: Specified value is outside of setting range.(AL-55)\n[Action]: Adjust settings and change them as needed.", WARN));
            // Module-2 LRV, URV and span occupy bits 4, 2 and 1 of _22, the same bits Module-1
            // uses in _5, and share AL.56.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_22", 4, "Illegal Pres 2 LRV (AL-56)", "AL.56", "Module-2: Specified value is outside of setting range.(AL-56)\n[Action]: Check settings and change them as needed.", WARN));
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_22", 2, "Illegal Pres 2 URV (AL-56)", "AL.56", "Module-2: Specified value is outside of setting range.(AL-56)\n[Action]: Check settings and change them as needed.", WARN));
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_22", 1, "Illegal Pres 2 Span (AL-56)", "AL.56", "Module-2: Specified value is outside of setting range.(AL-56)\n[Action]: Check settings and change them as needed.", WARN));
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_23", 64, "Pres 2 Zero Trim Err (AL-57)", "AL.57", "Module-2: Specified value is outside of setting range.(AL-57)\n[Action]: Adjust settings and change them as needed.", WARN));
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_23", 128, "Pres 2 Span Trim Err (AL-57)", "AL.57", "Module-2: Specified value is outside of setting range.(AL-57)\n[Action]: Adjust settings and change them as needed.", WARN));
            // Bit 4 of _23 has an empty alarm code because its label carries no AL number.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_23", 4, "Pres 2 Fixed Mode", "", "Module-2: Under pressure and temperature fix mode.\n[Action]: Check fixed value mode.", WARN));
            // Bit 8 of _14 belongs to this list even though it sits apart from the _14 trim
            // entries above. Its position in the list does not change the variable or mask it is
            // built with.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_14", 8, "S.C. Config Error (AL-60)", "AL.60", "Set points of signal characterization do not increase monotonically.(AL-60)\n[Action]: Check settings and change them.", WARN));
            
            // DeviceStatus用のコマンド構成アイテムを格納するために、CommunicationDataクラスのインスタンスを作成します。
            // 最初の引数は、比較された名前空間値のための名前を記録します。データは、比較結果が一致した時にこの値に保存されます。そして、それは比較されたオブジェクト自身から見つかる必要があります。
            // 名前空間はStatusItemsにおけるに名前空間を示す必要があります。
            // 二つ目の引数は名前空間に含まれるデータ部分のオフセットを記録します。
            // 名前空間が指定されていない場合は、空の文字列値を指定します。
            this.commDataList.Add(new CommunicationData("__DEVICE_STATUS", 0, 1, 1));
            // For every device_specific_status_N entry the third argument is N + 2: 2 for _0, 16
            // for _14 and 25 for _23. __DEVICE_STATUS uses 0 and 1 instead. The second argument is
            // 48 for all sixteen device-specific entries, and the last argument is 1 for all
            // seventeen entries.
            this.commDataList.Add(new CommunicationData("device_specific_status_0", 48, 2, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_1", 48, 3, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_2", 48, 4, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_3", 48, 5, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_4", 48, 6, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_5", 48, 7, 1));
            // The third argument jumps from 7 to 16 because _6 through _13 have no StatusItem and
            // no entry here. From _14 onward the N + 2 pattern continues.
            this.commDataList.Add(new CommunicationData("device_specific_status_14", 48, 16, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_15", 48, 17, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_16", 48, 18, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_17", 48, 19, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_18", 48, 20, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_19", 48, 21, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_20", 48, 22, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_21", 48, 23, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_22", 48, 24, 1));
            // Every name in this list is used by at least one StatusItem above, and every
            // StatusItem name appears here. A new status variable needs both its items and an
            // entry in this list.
            this.commDataList.Add(new CommunicationData("device_specific_status_23", 48, 25, 1));
            
            // There is no false path. List.Add does not reject duplicates, so nothing here fails
            // on repeated entries.
            return true;
        }
        #endregion

        #region " Property "
        /// <summary>
        /// Gets or sets Device Status AlarmList.
        /// </summary>
        /// <value>The System.Collections.Generic.Dictionary< string, string > value.</value>
        public Dictionary<string, string> AlarmList
        {
            // Returns the field itself, not a copy, so a caller that adds or removes keys changes
            // this model's captions.
            get { return this.alarmList; }
            // Accepts any reference, including null, with no check. The four lists are left
            // untouched, so keys and lists can fall out of step.
            set { this.alarmList = value; }
        }

        /// <summary>
        /// Gets or sets the list of Device Status Items.
        /// </summary>
        /// <value>The System.Collections.Generic.List< StatusItem > value.</value>
        /// <returns>The list of Device Status Items.</returns>
        public List<StatusItem> DeviceStatusItems
        {
            // The list returned is the one filled by CreateDeviceStatusData. Edits through it
            // change this model directly.
            get { return this.deviceStatusItems; }
            // Replacing a list only swaps this category. CommDataList is not updated, so names
            // used by the new items must already have CommunicationData entries.
            set { this.deviceStatusItems = value; }
        }

        /// <summary>
        /// Gets or sets the list of Hardware Failure Items.
        /// </summary>
        /// <value>The System.Collections.Generic.List< StatusItem > value.</value>
        /// <returns>The list of Hardware Failure Items.</returns>
        public List<StatusItem> HardwareFailureItems
        {
            // Same live list as the field. Clearing it removes every hardware failure item for all
            // holders of this reference.
            get { return this.hardwareFailureItems; }
            set { this.hardwareFailureItems = value; }
        }

        /// <summary>
        /// Gets or sets the list of Transducer Status Items.
        /// </summary>
        /// <value>The System.Collections.Generic.List< StatusItem > value.</value>
        /// <returns>The list of Transducer Status Items.</returns>
        public List<StatusItem> TransducerStatusItems
        {
            get { return this.transducerStatusItems; }
            // The setter stores the given reference as is. A null value leaves
            // TransducerStatusItems returning null.
            set { this.transducerStatusItems = value; }
        }

        /// <summary>
        /// Gets or sets the list of Configuration Status Items.
        /// </summary>
        /// <value>The System.Collections.Generic.List< StatusItem > value.</value>
        /// <returns>The list of Configuration Status Items.</returns>
        public List<StatusItem> ConfigurationStatusItems
        {
            get { return this.configurationStatusItems; }
            // No validation is done. Masks and names in a replacement list are not checked against
            // CommDataList.
            set { this.configurationStatusItems = value; }
        }

        /// <summary>
        /// Gets or sets VariableList .
        /// </summary>
        /// <value>The System.Collections.Generic.Dictionary< string, string> value.</value>
        public Dictionary<string, string> VariableList
        {
            // Filled once by CreateVariableList and handed out as the same dictionary instance.
            get { return this.variableList; }
            set { this.variableList = value; }
        }

        /// <summary>
        /// Gets or sets PreReadVariableList .
        /// </summary>
        /// <value>A System.Collections.Generic.Dictionary< string, string> value.</value>
        public Dictionary<string, string> PreReadVariableList
        {
            // The setter replaces the unit-name dictionary wholesale. The measured-value
            // dictionary is not changed to match.
            get { return this.preReadVariableList; }
            set { this.preReadVariableList = value; }
        }

        /// <summary>
        /// Gets or sets CommDataList.
        /// </summary>
        /// <value>The System.Collections.Generic.List< ICommunicationData > value.</value>
        public List<ICommunicationData> CommDataList
        {
            // Returns the live list. Removing an entry leaves the StatusItems that use its name
            // without a matching CommunicationData entry.
            get { return this.commDataList; }
            set { this.commDataList = value; }
        }
        #endregion

        /// <summary>
        /// Create Variable list data .
        /// </summary>
        private void CreateVariableList()
        {
            // Each key maps to an identical value string. Together they name five measured values:
            // one differential, two pressures and two temperatures.
            this.variableList.Add("dp_value", "dp_value");
            this.variableList.Add("pres1_value", "pres1_value");
            this.variableList.Add("pres2_value", "pres2_value");
            this.variableList.Add("temperature1_value", "temperature1_value");
            this.variableList.Add("temperature2_value", "temperature2_value");

            //PreRead Variables dictionary.
            this.preReadVariableList.Add("dp_units", "dp_units");
            // The unit keys spell pressure in full, while the value keys above use pres1 and
            // pres2. There is one temperature_units key for the two temperature values.
            this.preReadVariableList.Add("pressure1_units", "pressure1_units");
            this.preReadVariableList.Add("pressure2_units", "pressure2_units");
            this.preReadVariableList.Add("temperature_units", "temperature_units");

        }
    }
}
