/*
 * Builds a fixed, in-memory catalogue of device status alarms and keeps it for the rest of the
 * program to read. Five category lists hold StatusItem entries, and each entry ties a status
 * variable name and a bit within that variable's value to a label, an alarm code, help text and a
 * severity. The constructor fills everything in a set order: the category titles first, then every
 * StatusItem along with the CommunicationData entries for the status variables, and last the value
 * and unit variable names. Every collection is exposed through read/write properties that hand out
 * the same instances the constructor filled. Nothing here reads a device or tests a bit itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dtm.QualeNor;
using System.Diagnostics;

namespace Welbetor.Dtm.QualeNor._37540b
{
    /// <summary>
    /// Implements IDeviceStatusDataModel. Its contents are built once in the constructor and never
    /// rebuilt, so changes made through the properties last for the life of the instance.
    /// </summary>
    public class DeviceStatusDataModel : IDeviceStatusDataModel 
    {
        /// <summary>
        /// Severity values passed as the last StatusItem argument. Every item below gets exactly
        /// one of them: ERROR goes only to Device Malfunction and to every hardware-failure entry,
        /// and WARN goes to all the rest.
        /// </summary>
        private const uint WARN = 0x1;
        private const uint ERROR = 0x2;

        /// <summary>
        /// Maps category keys to display titles. Each key is spelled exactly like the property that
        /// exposes the matching list, for example "HardwareFailureItems" and HardwareFailureItems.
        /// </summary>
        private Dictionary<string, string> alarmList;
        /// <summary>
        /// Category lists in the same order as the alarmList keys. A single status variable can
        /// feed more than one of these lists through different bits.
        /// </summary>
        private List<StatusItem> deviceStatusItems;
        private List<StatusItem> hardwareFailureItems;
        private List<StatusItem> transducerStatusItems;
        private List<StatusItem> diagStatusItems;
        private List<StatusItem> configurationStatusItems;
        /// <summary>
        /// Holds one CommunicationData per status variable name. The twelve entries cover each
        /// variable name used by a StatusItem below, exactly once.
        /// </summary>
        private List<ICommunicationData> commDataList;
        /// <summary>
        /// These two are created here rather than in the constructor body, but field initializers
        /// run first, so both already exist when CreateVariableList adds to them.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();

        /// <summary>
        /// Every list has to be allocated before the Create* calls that follow. Reordering them
        /// would throw NullReferenceException on the first Add.
        /// </summary>
        public DeviceStatusDataModel()
        {
            alarmList = new Dictionary<string, string>();
            deviceStatusItems = new List<StatusItem>();
            hardwareFailureItems = new List<StatusItem>();
            transducerStatusItems = new List<StatusItem>();
            diagStatusItems = new List<StatusItem>();
            configurationStatusItems = new List<StatusItem>();
            commDataList = new List<ICommunicationData>();

            // The bool results are ignored here. Both Create* methods that return a value always
            // return true, so no failure is ever signalled.
            CreateDeviceStatusList();
            CreateDeviceStatusData();
            CreateVariableList();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so this may run only once
        /// per instance. The constructor is the only caller.
        /// </summary>
        private bool CreateDeviceStatusList()
        {
            // The keys are fixed strings that must stay in step with the property names. Renaming
            // a property without updating its key leaves the two out of step.
            alarmList.Add("DeviceStatusItems", "Device Status");
            alarmList.Add("HardwareFailureItems", "Hardware Failure");
            alarmList.Add("TransducerStatusItems", "Transducer Status");
            alarmList.Add("DiagStatusItems", "Diag Status");
            alarmList.Add("ConfigurationStatusItems", "Configuration");
            return true;
        }

        /// <summary>
        /// Arguments to each StatusItem are, in order: status variable name, bit mask, label, alarm
        /// code (empty when the item has none), help text with an "[Action]" line, and severity.
        /// Items sharing a variable always use distinct bits, so a single set bit matches at most
        /// one entry. For example, device_specific_status_0 uses 0x80, 0x20, 0x10, 0x4 and 0x2 with
        /// no overlap.
        /// </summary>
        private bool CreateDeviceStatusData()
        {
            // __DEVICE_STATUS gets entries for bits 0x01 through 0x20 and for 0x80. Bit 0x40 has
            // no entry.
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", (0x0001),
              "PV Out of Limits",
              "",
                "Process applied to the primary variable is outside the operating limits of the field device", WARN));

            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", (0x0002),
                "Non PV Out of Limits",
                "",
                "Process applied to the non-primary variable is outside the operating limits of the field device", WARN)); 

            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", (0x0004),
                "PV Analog Output Saturated",
                "",
                "Analog output and its digital representation are outside the operating range limits, and not responding to input", WARN));

            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", (0x0008),
                "PV Analog Output Fixed",
                "",
                "Analog output and its digital representation are in fixed mode, and not responsive to input changes", WARN));

            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", (0x0010),
                "More Status Available",
                "",
                "Field device has more status available", WARN));
         
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", (0x0020),
                "Cold Start",
                "",
                "A reset or self test of the field device has occurred, or power has been removed and reapplied", WARN));

            // This is the only __DEVICE_STATUS item marked ERROR. The six bits above it are WARN.
            deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", (0x0080),
                "Device Malfunction",
                "",
                "Field device has malfunctioned due to a hardware error or failure", ERROR));  

    
            // Hardware failure list
            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", (0x80),
                "Pressure Sensor Error(AL.01)",
                "AL.01",
                "Sensor problem.(AL.01)\n" +
                "[Action]: Replace capsule if the error recurs after the transmitter is restarted. Contact the nearest sales office or service center.", ERROR));

            // Hardware entries are grouped by alarm code, not by variable. Their bits come from
            // device_specific_status_0, _1 and _3.
            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", (0x20),
                "Cap Temp Sensor Error(AL.01)",
                "AL.01",
                "Capsule temperature sensor problem.(AL.01)\n" +
                "[Action]: Replace capsule. Contact the nearest sales office or service center.", ERROR));

            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", (0x10),
                "Cap EEPROM Error(AL.01)",
                "AL.01",
                "Capsule EEPROM problem.(AL.01)\n" +
                "[Action]: Replace capsule. Contact the nearest sales office or service center.", ERROR));

            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", (0x4),
                "Amp Temp Sensor Error(AL.02)",
                "AL.02",
                "Amplifier temperature sensor problem.(AL.02)\n" +
                "[Action]: Replace amplifier. Or contact sales office or service center.", ERROR));

            hardwareFailureItems.Add(new StatusItem("device_specific_status_0", (0x2),
                "Amp EEPROM Error(AL.02)",
                "AL.02",
                "Amplifier EEPROM problem.(AL.02)\n" +
                "[Action]: Replace amplifier. Or contact sales office or service center.", ERROR));

            // device_specific_status_1 supplies two hardware entries, 0x80 here and 0x4 for No
            // Device ID further down. No other category uses this variable.
            hardwareFailureItems.Add(new StatusItem("device_specific_status_1", (0x80),
                "CPU Board Error(AL.02)",
                "AL.02",
                "Amplifier problem.(AL.02)\n" +
                "[Action]: Replace amplifier. Or contact sales office or service center.", ERROR));

            // device_specific_status_3 bits 0x1 and 0x2 are hardware failures. The high bits 0x80
            // to 0x10 of the same variable are transducer items, so this byte feeds two
            // categories.
            hardwareFailureItems.Add(new StatusItem("device_specific_status_3", (0x1),
                "A/D Converter Error(AL.02)",
                "AL.02",
                "A/D Converter problem.(AL.02)\n" +
                "[Action]: Replace amplifier. Or contact sales office or service center.", ERROR));  


            hardwareFailureItems.Add(new StatusItem("device_specific_status_3", (0x2),
                "External Temp Sensor Error(AL.03)",
                "AL.03",
                "External temperature sensor disconnection.(AL.03)\n" +
                "[Action]: Check the external temperature sensor, cable and connection.", ERROR));  

            // This entry has an empty alarm code, unlike the other hardware entries. Code that
            // shows or groups by code gets an empty string for it.
            hardwareFailureItems.Add(new StatusItem("device_specific_status_1", (0x4),
                "No Device ID",
                "",
                "No device ID is found.\n" +
                "[Action]: Replace amplifier. Or contact sales office or service center.", ERROR));  


            //Transducer status List
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", (0x80),
                "Pressure Outside Limit(AL.10)",
                "AL.10",
                "Differential pressure is outside measurement range limit of capsule.(AL.10)\n" +
                "[Action]: Check input or replace capsule when necessary.", WARN));

            // device_specific_status_2 is used only by transducer items. All seven bits from 0x80
            // down to 0x1 have entries, while 0x8 has none.
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", (0x40),
                "Static Pressure Outside Limit(AL.11)",
                "AL.11",
                "Static pressure exceeds limit.(AL.11)\n" +
                "[Action]: Check input or replace capsule when necessary.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_2", (0x20),
                "Cap Temp Outside Limit(AL.12)",
                "AL.12",
                "Capsule temperature is outside range.(AL.12)\n" +
                "[Action]: Use heat insulation or make lagging to keep temperature within range.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_2", (0x10),
                "Amp Temp Outside Limit(AL.13)",
                "AL.13",
                "Amplifier temperature is outside range.(AL.13)\n" +
                "[Action]: Use heat insulation or make lagging to keep temperature within range.", WARN));

            // Bits 0x1, 0x2 and 0x4 follow the alarm-code order AL.14, AL.15, AL.16 rather than
            // bit order. List position says nothing about bit value.
            transducerStatusItems.Add(new StatusItem("device_specific_status_2", (0x1),
                "External Temp Outside Limit(AL.14)",
                "AL.14",
                "External temperature is outside range.(AL.14)\n" +
                "[Action]: Check input.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_2", (0x2),
                "OHM Outside Limit(AL.15)",
                "AL.15",
                "External temperature sensor resistance is out specification.(AL.15)\n" +
                "[Action]: Check input.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_2", (0x4),
                "Pulse Range Outside Limit(AL.16)",
                "AL.16",
                "Pulse output is out specification.(AL.16)\n" +
                "[Action]: Check settings and change them.", WARN)); 

            // device_specific_status_3 bits 0x80 to 0x10 sit here. Its bits 0x1 and 0x2 are in
            // hardwareFailureItems.
            transducerStatusItems.Add(new StatusItem("device_specific_status_3", (0x80),
                "Pressure Over Range(AL.30)",
                "AL.30",
                "Differential pressure exceeds specified range.(AL.30)\n" +
                "[Action]: Check input and range setting, and change them as needed.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_3", (0x40),
                "Static Pressure Over Range(AL.31)",
                "AL.31",
                "Static pressure exceeds specified range.(AL.31)\n" +
                "[Action]: Check input and range setting, and change them as needed.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_3", (0x20),
                "Flow Over Range(AL.32)",
                "AL.32",
                "Flow exceeds specified range.(AL.32)\n" +
                "[Action]: Check input and range setting, and change them as needed.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_3", (0x10),
                "External Temp Over Range(AL.33)",
                "AL.33",
                "External temperature exceeds specified range.(AL.33)\n" +
                "[Action]: Check input and range setting, and change them as needed.", WARN));

            // device_specific_status_4 bits 0x80 to 0x10 are the pressure alarms. Bit 0x1 of the
            // same variable is added near the end of transducerStatusItems as Flow Simulation
            // Mode.
            transducerStatusItems.Add(new StatusItem("device_specific_status_4", (0x80),
                "Pressure High Alarm(AL.35)",
                "AL.35",
                "Input pressure exceeds specified threshold.(AL.35)\n" +
                "[Action]: Check input.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_4", (0x40),
                "Pressure Low Alarm(AL.36)",
                "AL.36",
                "Input pressure exceeds specified threshold.(AL.36)\n" +
                "[Action]: Check input.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_4", (0x20),
                "Static Pressure High Alarm(AL.37)",
                "AL.37",
                "Input static pressure exceeds specified threshold.(AL.37)\n" +
                "[Action]: Check input.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_4", (0x10),
                "Static Pressure Low Alarm(AL.38)",
                "AL.38",
                "Input static pressure exceeds specified threshold.(AL.38)\n" +
                "[Action]: Check input.", WARN));

            // device_specific_status_15 is split by nibble. The low bits 0x8 to 0x1 are flow and
            // external-temperature alarms here, and the high bits 0x80 to 0x10 are configuration
            // entries.
            transducerStatusItems.Add(new StatusItem("device_specific_status_15", (0x8),
                "Flow High Alarm(AL.41)",
                "AL.41",
                "Input flow exceeds specified threshold.(AL.41)\n" +
                "[Action]: Check input.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_15", (0x4),
                "Flow Low Alarm(AL.42)",
                "AL.42",
                "Input flow exceeds specified threshold.(AL.42)\n" +
                "[Action]: Check input.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_15", (0x2),
                "External Temp High Alarm(AL.43)",
                "AL.43",
                "Input external temperature exceeds specified threshold.(AL.43)\n" +
                "[Action]: Check input.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_15", (0x1),
                "External Temp Low Alarm(AL.44)",
                "AL.44",
                "Input external temperature exceeds specified threshold.(AL.44)\n" +
                "[Action]: Check input.", WARN));

            // Diagnosis status list
            diagStatusItems.Add(new StatusItem("device_specific_status_16", (0x40),
                "Flg Temp High Alarm(AL.87)",
                "AL.87",
                "Flange temperature exceeds the specified upper limit threshold.(AL.87)\n" +
                "[Action]: 1.Check heater malfunction and disconnection. 2.Check the capsule temp. and amplifier temp. 3.Adjust flange temperature coefficient(Flg temp coef).", WARN)); 

            // The high and low flange alarms share code AL.87 and differ only by bit: 0x40 is high
            // and 0x20 is low.
            diagStatusItems.Add(new StatusItem("device_specific_status_16", (0x20),
               "Flg Temp Low Alarm(AL.87)",
               "AL.87",
               "Flange temperature exceeds the specified lower limit threshold.(AL.87)\n" +
               "[Action]: 1.Check heater malfunction and disconnection. 2.Check the capsule temp. and amplifier temp. 3.Adjust flange temperature coefficient(Flg temp coef).", WARN));

            // AL.89 appears here on device_specific_status_16 and again on the blocking entries of
            // device_specific_status_17. An alarm code alone therefore does not identify one bit.
            diagStatusItems.Add(new StatusItem("device_specific_status_16", (0x10),
               "Outside Diagnosis Range(AL.89)",
               "AL.89",
               "Appointed the diagnosis range outside.(AL.89)\n" +
               "[Action]: Check process condition.", WARN));

            // Four entries, bits 0x8 to 0x1, share code AL.88. Together with 0x40 to 0x10 above,
            // device_specific_status_16 uses bits 0x40 through 0x1, and 0x80 has no entry.
            diagStatusItems.Add(new StatusItem("device_specific_status_16", (0x8),
               "Invalid Ref DP(AL.88)",
               "AL.88",
               "Differential pressure fluctuation does not reach the reference level required to blockage detection so that no blockage detection is carried out.(AL.88)\n" +
               "[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));

            diagStatusItems.Add(new StatusItem("device_specific_status_16", (0x4),
               "Invalid Ref SPl(AL.88)",
               "AL.88",
               "Low-pressure-side fluctuation does not reach the reference level required to blockage detection.(AL.88)\n" +
               "[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));

            diagStatusItems.Add(new StatusItem("device_specific_status_16", (0x2),
                "Invalid Ref SPh(AL.88)",
               "AL.88",
               "High-pressure-side fluctuation does not reach the reference level required to blockage detection.(AL.88)\n" +
               "[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));

            diagStatusItems.Add(new StatusItem("device_specific_status_16", (0x1),
               "Invalid Ref BlkF(AL.88)",
               "AL.88",
               "Blocking factor can not be used for blockage detection.(AL.88)\n" +
               "[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));

            // device_specific_status_17 uses bits 0x80 down to 0x4. Bits 0x2 and 0x1 have no
            // entry.
            diagStatusItems.Add(new StatusItem("device_specific_status_17", (0x80),
               "B Blocking(AL.89)",
               "AL.89",
               "B blocking (both-side blockage) is detected.(AL.89)\n" +
               "[Action]: 1.Check process and impulse line condition(both-side blockage). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));

            diagStatusItems.Add(new StatusItem("device_specific_status_17", (0x40),
                   "High Side Blocking(AL.89)",
                   "AL.89",
                   "High-pressure-side blockage is detected.(AL.89)\n" +
                   "[Action]: 1.Check process and impulse line condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));

            diagStatusItems.Add(new StatusItem("device_specific_status_17", (0x20),
               "Low Side Blocking(AL.89)",
               "AL.89",
               "Low-pressure-side blockage is detected.(AL.89)\n" +
               "[Action]: 1.Check process and impulse line condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));

            diagStatusItems.Add(new StatusItem("device_specific_status_17", (0x10),
               "Large Fluctuation of High Side(AL.89)",
               "AL.89",
               "High-pressure-side fluctuation amplitude is large.(AL.89)\n" +
               "[Action]: 1.Check process condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));

            diagStatusItems.Add(new StatusItem("device_specific_status_17", (0x8),
                "Large Fluctuation of Low Side(AL.89)",
                "AL.89",
                "Low-pressure-side fluctuation amplitude is large.(AL.89)\n" +
                "[Action]: 1.Check process condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));

            diagStatusItems.Add(new StatusItem("device_specific_status_17", (0x4),
                "A Blocking(AL.89)",
                "AL.89",
                "A blocking (single-side blockage) is detected.(AL.89)\n" +
                "[Action]: 1.Check process and impulse line condition(single-side blockage). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
      
            // Others(Maintenance status)list
            transducerStatusItems.Add(new StatusItem("device_specific_status_4", (0x1),
                "Flow Simulation Mode(AL.90)",
                "AL.90",
                "Under simulation mode for flow.(AL.90)\n" +
                "[Action]: Check Flow Simulation Mode.", WARN));

            // These simulation entries are added to transducerStatusItems, so they belong to the
            // list keyed TransducerStatusItems; alarmList has no separate key for them.
            // device_specific_status_18 has entries for every bit except 0x20.
            transducerStatusItems.Add(new StatusItem("device_specific_status_18", (0x80),
                "Pressure Simulate Mode(AL.91)",
                "AL.91",
                "Under simulation mode for device variable.(AL.91)\n" +
                "[Action]: Check simulation mode.", WARN));

            // All device_specific_status_18 entries share code AL.91 and identical help text. Only
            // the label and bit tell them apart.
            transducerStatusItems.Add(new StatusItem("device_specific_status_18", (0x40),
                "Static Pressure Simulate Mode(AL.91)",
                "AL.91",
                "Under simulation mode for device variable.(AL.91)\n" +
                "[Action]: Check simulation mode.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_18", (0x10),
                "External Temp Simulate Mode(AL.91)",
                "AL.91",
                "Under simulation mode for device variable.(AL.91)\n" +
                "[Action]: Check simulation mode.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_18", (0x8),
                "Flow Simulate Mode(AL.91)",
                "AL.91",
                "Under simulation mode for device variable.(AL.91)\n" +
                "[Action]: Check simulation mode.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_18", (0x4),
                "Total Flow Simulate Mode(AL.91)",
                "AL.91",
                "Under simulation mode for device variable.(AL.91)\n" +
                "[Action]: Check simulation mode.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_18", (0x2),
                "% of Range Simulate Mode(AL.91)",
                "AL.91",
                "Under simulation mode for device variable.(AL.91)\n" +
                "[Action]: Check simulation mode.", WARN));

            transducerStatusItems.Add(new StatusItem("device_specific_status_18", (0x1),
                "Analog Output Simulate Mode(AL.91)",
                "AL.91",
                "Under simulation mode for device variable.(AL.91)\n" +
                "[Action]: Check simulation mode.", WARN));


            //configuration status list
            configurationStatusItems.Add(new StatusItem("device_specific_status_5", (0x80),
                "Illegal Pressure LRV(AL.50)",
                "AL.50",
                "Specified value is outside of setting range.(AL.50)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            // device_specific_status_5 has all eight bits, 0x80 through 0x1, assigned to
            // configuration entries.
            configurationStatusItems.Add(new StatusItem("device_specific_status_5", (0x40),
                "Illegal Pressure URV(AL.51)",
                "AL.51",
                "Specified value is outside of setting range.(AL.51)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_5", (0x20),
                "Illegal Pressure SPAN(AL.52)",
                "AL.52",
                "Specified value is outside of setting range.(AL.52)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_5", (0x10),
                "Pressure SPAN Trim Error(AL.53)",
                "AL.53",
                "Specified value is outside of setting range.(AL.53)\n" +
                "[Action]: Adjust settings and change them as needed.", WARN));

            // SPAN and ZERO trim errors share AL.53 and differ by bit: 0x10 is SPAN and 0x8 is
            // ZERO. AL.55 and AL.57 below follow the same pairing.
            configurationStatusItems.Add(new StatusItem("device_specific_status_5", (0x8),
                "Pressure ZERO Trim Error(AL.53)",
                "AL.53",
                "Specified value is outside of setting range.(AL.53)\n" +
                "[Action]: Adjust settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_5", (0x4),
                "Illegal Static Pressure LRV(AL.54)",
                "AL.54",
                "Specified value is outside of setting range.(AL.54)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_5", (0x2),
                "Illegal Static Pressure URV(AL.54)",
                "AL.54",
                "Specified value is outside of setting range.(AL.54)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_5", (0x1),
                "Illegal Static Pressure SPAN(AL.54)",
                "AL.54",
                "Specified value is outside of setting range.(AL.54)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            // device_specific_status_14 is used only here. Its bits 0x80, 0x40, 0x20, 0x10, 0x4
            // and 0x2 are assigned, while 0x8 and 0x1 have no entry.
            configurationStatusItems.Add(new StatusItem("device_specific_status_14", (0x80),
                "Static Pressure SPAN Trim Error(AL.55)",
                "AL.55",
                "Specified value is outside of setting range.(AL.55)\n" +
                "[Action]: Adjust settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_14", (0x40),
                "Static Pressure ZERO Trim Error(AL.55)",
                "AL.55",
                "Specified value is outside of setting range.(AL.55)\n" +
                "[Action]: Adjust settings and change them as needed.", WARN));

            // These are the high-nibble bits of device_specific_status_15. The low nibble belongs
            // to the flow and external-temperature alarms in transducerStatusItems.
            configurationStatusItems.Add(new StatusItem("device_specific_status_15", (0x80),
                "Illegal External Temp LRV(AL.56)",
                "AL.56",
                "Specified value is outside of setting range.(AL.56)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_15", (0x40),
                "Illegal External Temp URV(AL.56)",
                "AL.56",
                "Specified value is outside of setting range.(AL.56)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_15", (0x20),
                "Illegal External Temp SPAN(AL.56)",
                "AL.56",
                "Specified value is outside of setting range.(AL.56)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_14", (0x20),
                "External Temp SPAN Trim Error(AL.57)",
                "AL.57",
                "Specified value is outside of setting range.(AL.57)\n" +
                "[Action]: Adjust settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_14", (0x10),
                "External Temp ZERO Trim Error(AL.57)",
                "AL.57",
                "Specified value is outside of setting range.(AL.57)\n" +
                "[Action]: Adjust settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_15", (0x10),
                "Flow set Outside Range(AL.58)",
                "AL.58",
                "Specified value is outside of setting range.(AL.58)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            configurationStatusItems.Add(new StatusItem("device_specific_status_14", (0x2),
                "Pulse Set Error(AL.59)",
                "AL.59",
                "Specified value is outside of setting pulse output.(AL.59)\n" +
                "[Action]: Check settings and change them as needed.", WARN));

            // Like No Device ID, this entry has an empty alarm code, and it is added after the 0x2
            // entry even though its bit is 0x4.
            configurationStatusItems.Add(new StatusItem("device_specific_status_14", (0x4),
                "External Temp Fixed Mode",
                "",
                "Under external temperature fixed mode.\n" +
                "[Action]: Check settings and leave from fixed mode as needed.", WARN));
            
            // Arguments are the variable name and three numbers. __DEVICE_STATUS uses 0 and 1.
            // Each device_specific_status_N uses 48 and then N + 2: status_0 gives 2, status_14
            // gives 16 and status_18 gives 20. The last argument is 1 for every entry.
            commDataList.Add(new CommunicationData("__DEVICE_STATUS", 0, 1, 1));
            // Entries follow the variable's numeric suffix. Suffixes 6 to 13 have no entry,
            // because no StatusItem uses them.
            commDataList.Add(new CommunicationData("device_specific_status_0", 48, 2, 1));
            commDataList.Add(new CommunicationData("device_specific_status_1", 48, 3, 1));
            commDataList.Add(new CommunicationData("device_specific_status_2", 48, 4, 1));
            commDataList.Add(new CommunicationData("device_specific_status_3", 48, 5, 1));
            commDataList.Add(new CommunicationData("device_specific_status_4", 48, 6, 1));
            commDataList.Add(new CommunicationData("device_specific_status_5", 48, 7, 1));
            commDataList.Add(new CommunicationData("device_specific_status_14", 48, 16, 1));
            commDataList.Add(new CommunicationData("device_specific_status_15", 48, 17, 1));
            commDataList.Add(new CommunicationData("device_specific_status_16", 48, 18, 1));
            commDataList.Add(new CommunicationData("device_specific_status_17", 48, 19, 1));
            commDataList.Add(new CommunicationData("device_specific_status_18", 48, 20, 1));

            // Always true; the constructor discards this result anyway.
            return true;
        }

        /// <summary>
        /// The getter returns the live dictionary, so a caller's Add or Remove changes this model
        /// directly. The setter replaces it without any check, null included.
        /// </summary>
        public Dictionary<string, string> AlarmList
        {
            get
            {
                return alarmList;
            }
            set
            {
                alarmList = value;
            }
        }
        /// <summary>
        /// Like every list property below, the getter returns the live list the constructor filled
        /// and the setter swaps in another instance unchecked. A replacement does not update
        /// alarmList or commDataList.
        /// </summary>
        public List<StatusItem> DeviceStatusItems
        {
            get
            {
                return deviceStatusItems;
            }
            set
            {
                deviceStatusItems = value;
            }
        }
        public List<StatusItem> HardwareFailureItems
        {
            get
            {
                return hardwareFailureItems;
            }
            set
            {
                hardwareFailureItems = value;
            }
        }
        public List<StatusItem> TransducerStatusItems
        {
            get
            {
                return transducerStatusItems;
            }
            set
            {
                transducerStatusItems = value;
            }
        }
        public List<StatusItem> DiagStatusItems
        {
            get
            {
                return diagStatusItems;
            }
            set
            {
                diagStatusItems = value;
            }
        }
        public List<StatusItem> ConfigurationStatusItems
        {
            get
            {
                return configurationStatusItems;
            }
            set
            {
                configurationStatusItems = value;
            }
        }

        /// <summary>
        /// Names of value variables. Keys and values are the same strings.
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get
            {
                return variableList;
            }
            set
            {
                variableList = value;
            }
        }
        /// <summary>
        /// Names of unit variables, kept apart from VariableList. Each one pairs by prefix with an
        /// entry there, for example flow_value with flow_units.
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            get
            {
                return preReadVariableList;
            }
            set
            {
                preReadVariableList = value;
            }
        }
        /// <summary>
        /// Returns the shared list of twelve CommunicationData entries built in
        /// CreateDeviceStatusData. Replacing it drops those entries for anyone reading through this
        /// property.
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            get
            {
                return commDataList;
            }
            set
            {
                commDataList = value;
            }
        }
        /// <summary>
        /// Fills both name maps with identical key and value strings. Dictionary.Add throws
        /// ArgumentException if this runs a second time on the same instance.
        /// </summary>
        private void CreateVariableList()
        {
            variableList.Add("flow_value", "flow_value");
            variableList.Add("pressure_value", "pressure_value");
            variableList.Add("static_pressure_value", "static_pressure_value");
            variableList.Add("et_value", "et_value");
            variableList.Add("total_flow_value", "total_flow_value");
            // The five unit names follow the same order and prefixes as the five value names
            // above: flow, pressure, static_pressure, et, total_flow.
            preReadVariableList.Add("flow_units", "flow_units");
            preReadVariableList.Add("pressure_units", "pressure_units");
            preReadVariableList.Add("static_pressure_units", "static_pressure_units");
            preReadVariableList.Add("et_units", "et_units");
            preReadVariableList.Add("total_flow_units", "total_flow_units");
        }
    }
}
