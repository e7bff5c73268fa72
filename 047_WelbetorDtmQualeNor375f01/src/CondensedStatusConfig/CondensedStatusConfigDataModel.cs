/*
 * Builds the default condensed-status configuration: a table of 208 rows covering bytes 0 through
 * 25, eight rows per byte with masks 0x01 up to 0x80, plus two name dictionaries and a
 * communication-settings object. The constructor first sets two settings flags, then fills both
 * dictionaries through CreateVariableList, then appends every table row in byte-then-mask order.
 * Each row gets a parent array from one of the two NewParentArray overloads, and the pairs in
 * those arrays name other rows of the same table by byte and mask. The properties expose the
 * collection, the dictionaries, the settings and a communication-data list that starts null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using System.Collections.ObjectModel;

namespace Welbetor.Dtm.QualeNor._375f01.CondensedStatusConfig
{
    /// <summary>
    /// Holds state only and sends nothing to a device. All table contents are fixed at
    /// construction. Later changes come only through the property setters or by editing the
    /// ConfigData collection in place.
    /// </summary>
    public class CondensedStatusConfigDataModel
    {
        /// <summary>
        /// Builds a parent array from two parallel arrays, where entry i pairs bytes[i] with the
        /// mask bits[i]. For example, bytes {9, 0} with bits {0x40, 0x80} yields ParentInfo(9,
        /// 0x40) followed by ParentInfo(0, 0x80). Every call in the constructor passes arrays of
        /// equal length, from one pair up to three.
        /// </summary>
        ParentInfo[] NewParentArray(uint[] bytes, uint[] bits)
        {
            // The result is sized from bytes, while the loop below is bounded by bits, so the two
            // lengths have to agree for every slot to be filled.
            ParentInfo[] parentInfo = new ParentInfo[bytes.Length];
            for (int i = 0; i < bits.Length; i++)
            {
                // Each pair gets its own ParentInfo instance, so no two rows share parent objects.
                parentInfo[i] = new ParentInfo(bytes[i], bits[i]);
            }

            // The array has one entry per element of bytes. The constructor never passes empty
            // arrays, so no row receives an empty parent array from this overload.
            return parentInfo;
        }

        /// <summary>
        /// Builds the parent array for rows that list no parent: a single ParentInfo(0, 0) rather
        /// than an empty array, so every row's parent array has at least one entry. A fresh array
        /// is created on each call, so rows never share one.
        /// </summary>
        ParentInfo[] NewParentArray()
        {
            ParentInfo[] parentInfo = new ParentInfo[1];
            // Mask 0 matches none of the rows in this table, since every row's mask is a single
            // bit from 0x01 to 0x80.
            parentInfo[0] = new ParentInfo(0, 0);
            return parentInfo;
        }

        /// <summary>
        /// Inside Welbetor.Dtm the bare name CondensedStatus resolves to the namespace
        /// Welbetor.Dtm.CondensedStatus before the using directive is consulted. That is why the
        /// type is always spelled CondensedStatus.Infrastructure.CondensedStatus in this file.
        /// </summary>
        private ObservableCollection<CondensedStatus.Infrastructure.CondensedStatus> configData = new ObservableCollection<CondensedStatus.Infrastructure.CondensedStatus>();
        /// <summary>
        /// Maps nine base variable names to names ending in Value. It is filled once by
        /// CreateVariableList during construction.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        /// <summary>
        /// Uses the same nine base names with a _units suffix as keys, mapped to names ending in
        /// Units. It is also filled by CreateVariableList.
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        /// <summary>
        /// Created together with the instance, so CommunicationSetting is not null when the
        /// constructor sets its flags.
        /// </summary>
        private CondensedStatusCommunicationSetting communicationSetting = new CondensedStatusCommunicationSetting();
        /// <summary>
        /// Has no initializer, so CommDataList returns null until a caller assigns a list.
        /// </summary>
        List<ICommunicationData> commDataList;

        /// <summary>
        /// Fills the model in a fixed order: settings flags, then the dictionaries, then the 208
        /// table rows. None of the rows is built from the dictionaries or the settings. The order
        /// matters only among the rows themselves, whose positions follow the order of the Add
        /// calls.
        /// </summary>
        public CondensedStatusConfigDataModel()
        {
            // Both flags are written on the settings object made by the field initializer, before
            // any row exists. Neither flag is read anywhere in this class.
            CommunicationSetting.IsSendCmd526Constantly = false;
            CommunicationSetting.IsBasedOnFCGSample = false;
            // Runs on the freshly created dictionaries, so none of its Add calls can meet a key
            // that is already present.
            CreateVariableList();

            // Rows go in byte order and, within a byte, in mask order 0x01, 0x02 up to 0x80. A
            // row's position therefore equals byte times eight plus the bit number of its mask.
            // This row is position 0, and Device Malfunction (byte 0, mask 0x80) is position 7.
            // Inserting or dropping a row shifts every later position.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(0, 0x01, StatusMap.S, NewParentArray(), Use.Used, "PV Out of Limits", "Process applied to the primary variable is outside the operating limits of the field device", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(0, 0x02, StatusMap.S, NewParentArray(), Use.Used, "Non-PV Out of Limits", "Process applied to the non-primary variable is outside the operating limits of the field device", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(0, 0x04, StatusMap.S, NewParentArray(), Use.Used, "AO Saturated", "Analog output and its digital representation are outside the operating range limits, and not responding to input", ""));
            // StatusMap and Use are set independently. AO Fixed is Used but mapped to NoEffect,
            // while further down Watchdog reset is mapped to F yet NotUsed.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(0, 0x08, StatusMap.NoEffect, NewParentArray(), Use.Used, "AO Fixed", "Analog output and its digital representation are in fixed mode, and not responsive to input changes", ""));
            // This row has text but defaults to Use.NotUsed, as do Config Changed, Maintenance
            // required, Failure, Out of Specification, Function Check, Watchdog reset and Status
            // sim active. Having a name and description does not imply Use.Used.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(0, 0x10, StatusMap.NoEffect, NewParentArray(), Use.NotUsed, "More Sts Available", "Field device has more status available", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(0, 0x20, StatusMap.NoEffect, NewParentArray(), Use.Used, "Cold Start", "A reset or self test of the field device has occurred, or power has been removed and reapplied", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(0, 0x40, StatusMap.NoEffect, NewParentArray(), Use.NotUsed, "Config Changed", "A modification has been made to the configuration of the field device", ""));
            // Device Malfunction is the pair (0, 0x80). It appears in the parent arrays of every
            // row in byte 1, of Int Comm Fail in byte 2, of the four disconnect and short rows in
            // byte 3, and of Terminal Sensor Fail in byte 4.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(0, 0x80, StatusMap.NoEffect, NewParentArray(), Use.Used, "Device Malfunction", "Field device has malfunctioned due to a hardware error or failure", ""));
            // Every row in byte 1 has two parents: a byte 9 row followed by Device Malfunction.
            // Here (9, 0x40) is Electronic failure. So CPU Fail, at position 8, names the rows at
            // positions 78 (9 × 8 + 6) and 7.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(1, 0x01, StatusMap.F, NewParentArray(new uint[] { 9, 0 },new uint[] { 0x40,0x80 }), Use.Used, "CPU Fail","CPU failed.(AL-00)\n[Action]: Replace the device. Or contact sales office or service center.","AL-00"));
            // (9, 0x02) is NV memory failure. It is the byte 9 parent shared by the three
            // non-volatile memory rows of this byte: Sensor NV Fail, Temp NV Fail and Comm NV
            // Fail.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(1, 0x02, StatusMap.F, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x02,0x80 }), Use.Used, "Sensor NV Fail", "Sensor non volatile is failed.(AL-01)\n[Action]: Replace the device. Or contact sales office or service center.", "AL-01"));
            // Rows with an alarm code pass it twice, once in parentheses inside the description
            // and once as the last argument (here AL-02 in both places). Rows without a code pass
            // an empty string as the last argument.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(1, 0x04, StatusMap.F, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x02,0x80 }), Use.Used, "Temp NV Fail", "Temp assy non volatile memory is failed.(AL-02)\n[Action]: Replace the device. Or contact sales office or service center.", "AL-02"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(1, 0x08, StatusMap.F, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x40,0x80 }), Use.Used, "AD Conv Fail", "AD converter is failed.(AL-03)\n[Action]: Replace the device. Or contact sales office or service center.", "AL-03"));
            // (9, 0x04) is RAM error, the byte 9 parent of both reverse-calculation rows in this
            // byte.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(1, 0x10, StatusMap.F, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x04,0x80 }), Use.Used, "Main Rvrs Calc Fail", "Main assy reverse calculation is failed.(AL-04)\n[Action]: Replace the device. Or contact sales office or service center.", "AL-04"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(1, 0x20, StatusMap.F, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x04,0x80 }), Use.Used, "Temp Rvrs Calc Fail", "Temp assy reverse calculation is failed.(AL-05)\n[Action]: Replace the device. Or contact sales office or service center.", "AL-05"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(1, 0x40, StatusMap.F, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x40,0x80 }), Use.Used, "Temp Voltage Fail", "Temp assy voltage is failed.(AL-06)\n[Action]: Replace the device. Or contact sales office or service center.", "AL-06"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(1, 0x80, StatusMap.F, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x02,0x80 }), Use.Used, "Comm NV Fail", "Communication non volatile memory is failed.(AL-07)\n[Action]: Replace the device. Or contact sales office or service center.", "AL-07"));
            // This row carries an AL code but, unlike the rows around it in bytes 1 and 2, uses
            // StatusMap.M and the no-parent array.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(2, 0x01, StatusMap.M, NewParentArray(), Use.Used, "Temp NV Warning", "Temp Assy non volatile memory is warning.(AL-08)\n[Action]: Replace the device. Or contact sales office or service center.", "AL-08"));
            // Int Comm Fail is the only byte 2 row with parents. It uses the same pairs as CPU
            // Fail: Electronic failure and Device Malfunction.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(2, 0x02, StatusMap.F, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x40,0x80 }), Use.Used, "Int Comm Fail", "Internal communication is failed.(AL-09)\n[Action]: Replace the device. Or contact sales office or service center.", "AL-09"));
            // Rows built from only byte, mask, map and use carry no name, description or alarm
            // code. In this table every such row is StatusMap.NotDefined with Use.NotUsed, and they fill the
            // bit positions that have no text so each byte keeps all eight rows.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(2, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(2, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(2, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(2, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(2, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(2, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // The disconnect and short rows of byte 3 use the one-pair form, naming Device
            // Malfunction alone. This row is at position 24 (3 × 8 + 0).
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(3, 0x01, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used, "Sensor1 Failure", "Sensor1 is disconnected.(AL-10)\n[Action]: Check sensor for damage and connection.", "AL-10"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(3, 0x02, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used, "Sensor2 Failure", "Sensor2 is disconnected.(AL-11)\n[Action]: Check sensor for damage and connection.", "AL-11"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(3, 0x04, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used, "Sensor1 Short", "Sensor1 is shorted.(AL-12)\n[Action]: Check sensor for damage and connection.", "AL-12"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(3, 0x08, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used, "Sensor2 Short", "Sensor2 is shorted.(AL-13)\n[Action]: Check sensor for damage and connection.", "AL-13"));
            // The corrosion rows use StatusMap.M and the no-parent array, unlike the disconnect and
            // short rows above them in the same byte.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(3, 0x10, StatusMap.M, NewParentArray(), Use.Used, "Sensor1 Corrosion", "Sensor1 has been corroded.(AL-14)\n[Action]: Check damage of terminal and connection.", "AL-14"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(3, 0x20, StatusMap.M, NewParentArray(), Use.Used, "Sensor2 Corrosion", "Sensor2 has been corroded.(AL-15)\n[Action]: Check damage of terminal and connection.", "AL-15"));
            // The pair (0x07, 0x02) names Device variable alert in byte 7. Byte numbers in parent
            // arrays are written in hex in some rows (0x07, 0x09) and in decimal in others (9, 0),
            // with no difference in value. This row sits at position 30 (3 × 8 + 6).
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(3, 0x40, StatusMap.S, NewParentArray(new uint[] { 0x07 }, new uint[] { 0x02 }), Use.Used, "Sensor1 Signal Error", "The input of sensor1 is out of measurable range.(AL-20)\n[Action]: Check sensor type and connection.", "AL-20"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(3, 0x80, StatusMap.S, NewParentArray(new uint[] { 0x07 }, new uint[] { 0x02 }), Use.Used, "Sensor2 Signal Error", "The input of sensor2 is out of measurable range.(AL-21)\n[Action]: Check sensor type and connection.", "AL-21"));
            // Terminal Sensor Fail is the only byte 4 row with a parent, Device Malfunction. The
            // other named rows of this byte use StatusMap.M and the no-parent array.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(4, 0x01, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used, "Terminal Sensor Fail", "Terminal block temperature is abnormal.(AL-22)\n[Action]: Replace the device. Or contact sales office or service center.", "AL-22"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(4, 0x02, StatusMap.M, NewParentArray(), Use.Used, "Backup Sensor1 Fail", "Since sensor1 of backup sensor fails, the input of sensor2 is enabled.(AL-23)\n[Action]: Implement the restoration process after replace sensor1.", "AL-23"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(4, 0x04, StatusMap.M, NewParentArray(), Use.Used, "Backup Sensor2 Fail", "Sensor2 of backup sensor fails.(AL-24)\n[Action]: Implement the restoration process after replace sensor2.", "AL-24"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(4, 0x08, StatusMap.M, NewParentArray(), Use.Used, "Sensor Drift", "Difference of temperature between 2sensors is over the threshold.(AL-25)\n[Action]: Check sensor fail.", "AL-25"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(4, 0x10, StatusMap.M, NewParentArray(), Use.Used, "Sensor1 Temp Cycle", "Temperature cycle count of sensor1 is over the threshold.(AL-26)\n[Action]: Check sensor deterioration.", "AL-26"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(4, 0x20, StatusMap.M, NewParentArray(), Use.Used, "Sensor2 Temp Cycle", "Temperature cycle count of sensor2 is over the threshold.(AL-27)\n[Action]: Check sensor deterioration.", "AL-27"));
            // Byte 4 ends with two filler rows at 0x40 and 0x80, so byte 5 starts at position 40.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(4, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(4, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // Both output-limit rows name (0, 0x04), AO Saturated, as their only parent.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(5, 0x01, StatusMap.S, NewParentArray(new uint[] { 0 }, new uint[] { 0x04 }), Use.Used, "Output Too Low", "Loop current level is under the lower limit.(AL-30)\n[Action]: Check LRV setting and adjust.", "AL-30"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(5, 0x02, StatusMap.S, NewParentArray(new uint[] { 0 }, new uint[] { 0x04 }), Use.Used, "Output Too High", "Loop current level is over the upper limit.(AL-31)\n[Action]: Check URV setting and adjust.", "AL-31"));
            // Each of the four sensor temperature rows takes three parents: (0, 0x01) PV Out of
            // Limits, (0, 0x02) Non-PV Out of Limits and (0x07, 0x02) Device variable alert. Both
            // arrays have length 3, so bytes and bits stay aligned.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(5, 0x04, StatusMap.S, NewParentArray(new uint[] { 0, 0, 0x07 }, new uint[] { 0x01, 0x02, 0x02 }), Use.Used, "Sensor1 Temp Low", "Measured temperature of sensor1 is too low.(AL-40)\n[Action]: Check sensor setting.", "AL-40"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(5, 0x08, StatusMap.S, NewParentArray(new uint[] { 0, 0, 0x07 }, new uint[] { 0x01, 0x02, 0x02 }), Use.Used, "Sensor1 Temp High", "Measured temperature of sensor1 is too high.(AL-41)\n[Action]: Check sensor setting.", "AL-41"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(5, 0x10, StatusMap.S, NewParentArray(new uint[] { 0, 0, 0x07 }, new uint[] { 0x01, 0x02, 0x02 }), Use.Used, "Sensor2 Temp Low", "Measured temperature of sensor2 is too low.(AL-42)\n[Action]: Check sensor setting.", "AL-42"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(5, 0x20, StatusMap.S, NewParentArray(new uint[] { 0, 0, 0x07 }, new uint[] { 0x01, 0x02, 0x02 }), Use.Used, "Sensor2 Temp High", "Measured temperature of sensor2 is too high.(AL-43)\n[Action]: Check sensor setting.", "AL-43"));
            // The ambient rows name (0x09, 0x20), Env cnd out of range, and (0x07, 0x02), Device
            // variable alert. Every row in byte 5 has parents and is mapped to S.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(5, 0x40, StatusMap.S, NewParentArray(new uint[] { 0x09,0x07 }, new uint[] { 0x20,0x02 }), Use.Used, "Amb Temp Low", "Ambient temperature is too low.(AL-44)\n[Action]: Use a heater to raise the ambient temperature, or reset to a higher level.", "AL-44"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(5, 0x80, StatusMap.S, NewParentArray(new uint[] { 0x09,0x07 }, new uint[] { 0x20,0x02 }), Use.Used, "Amb Temp High", "Ambient temperature is too high.(AL-45)\n[Action]: Take enough distance from the source of heat, or reset to a lower level.", "AL-45"));
            // Byte 6 starts with a filler at 0x01, so the LRV and URV rows sit at masks 0x02 to
            // 0x20. LRV Too Low is at position 49 (6 × 8 + 1). Dropping this filler would move it
            // to position 48 while its mask stayed 0x02.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(6, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // The five range-setting rows of byte 6 are mapped to C and carry no parents.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(6, 0x02, StatusMap.C, NewParentArray(), Use.Used, "LRV Too Low", "LRV setting is set lower than range of sensor specification temperature. (AL-50)\n[Action]: Check LRV setting.", "AL-50"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(6, 0x04, StatusMap.C, NewParentArray(), Use.Used, "LRV Too High", "LRV setting is set higher than range of sensor specification temperature. (AL-51)\n[Action]: Check LRV setting.", "AL-51"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(6, 0x08, StatusMap.C, NewParentArray(), Use.Used, "URV Too Low", "URV setting is set lower than range of sensor specification temperature. (AL-52)\n[Action]: Check URV setting.", "AL-52"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(6, 0x10, StatusMap.C, NewParentArray(), Use.Used, "URV Too High", "URV setting is set higher than range of sensor specification temperature. (AL-53)\n[Action]: Check URV setting.", "AL-53"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(6, 0x20, StatusMap.C, NewParentArray(), Use.Used, "Span Too Small", "Span between LRV and URV is set smaller than recommended minimum value.(AL-54)\n[Action]: Check LRV and URV setting.", "AL-54"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(6, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(6, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // Byte 7 has a single Used row, Device variable alert at mask 0x02. The filler at 0x04
            // keeps Failure at mask 0x08 and position 59 (7 × 8 + 3).
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(7, 0x01, StatusMap.NoEffect, NewParentArray(), Use.NotUsed, "Maintenance required", "This status indicate that, while the device has not malfunctioned, the Field Device requires maintenance.", ""));
            // This row, (7, 0x02), is a parent of the two signal-error rows in byte 3, and of the
            // four sensor temperature rows and two ambient rows in byte 5.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(7, 0x02, StatusMap.S, NewParentArray(), Use.Used, "Device variable alert", "This status indicates that any Device Variable is in an Alarm or Warning Status.", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(7, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(7, 0x08, StatusMap.NoEffect, NewParentArray(), Use.NotUsed, "Failure", "This status indicates that one or more Device Variables are invalid due to a malfunction in the field device or its peripherals.", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(7, 0x10, StatusMap.NoEffect, NewParentArray(), Use.NotUsed, "Out of Specification", "This status indicates that deviations from the permissive ambient or process conditions have been detected.", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(7, 0x20, StatusMap.NoEffect, NewParentArray(), Use.NotUsed, "Function Check", "This status indicates that  one or more Device Variables aretemporarily invalid due to ongoing work on the device.", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(7, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(7, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // Byte 8 consists of eight filler rows at positions 64 to 71. They keep byte 9
            // starting at position 72.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(8, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(8, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(8, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(8, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(8, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(8, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(8, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(8, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // Byte 9 supplies the parents named by rows in bytes 1, 2 and 5: NV memory failure
            // (0x02), RAM error (0x04), Env cnd out of range (0x20) and Electronic failure (0x40).
            // If any of these masks changed, the parent pairs pointing at it would no longer name
            // any row. Simulation active itself is at position 72.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(9, 0x01, StatusMap.C, NewParentArray(), Use.Used, "Simulation active", "The device is in simulation mode and the level output is not representative of the process.", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(9, 0x02, StatusMap.F, NewParentArray(), Use.Used, "NV memory failure", "The Non-Volatile memory check is invalid or maybe corrupt, or the battery of a battery-backed memory has failed.", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(9, 0x04, StatusMap.F, NewParentArray(), Use.Used, "RAM error", "The RAM memory check is invalid or maybe corrupt", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(9, 0x08, StatusMap.F, NewParentArray(), Use.NotUsed, "Watchdog reset", "A watchdog reset has been performed", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(9, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // Env cnd out of range is mapped to S, unlike its byte 9 neighbours NV memory failure
            // and Electronic failure, which are mapped to F. It is the byte 9 parent of the two
            // ambient rows in byte 5.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(9, 0x20, StatusMap.S, NewParentArray(), Use.Used, "Env cnd out of range","An internal or environmental condition is beyond acceptable limits.", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(9, 0x40, StatusMap.F, NewParentArray(), Use.Used, "Electronic failure", "A hardware problem not related to the sensor has been detected.", ""));
            // Device config locked is Used and mapped to NoEffect. No row in this table names (9,
            // 0x80) as a parent.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(9, 0x80, StatusMap.NoEffect, NewParentArray(), Use.Used, "Device config locked", "Device is in write-protect or is locked.", ""));
            // Byte 10 has text only at masks 0x01 and 0x04, and of those only Event overflow is
            // Used.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(10, 0x01, StatusMap.NoEffect, NewParentArray(), Use.NotUsed, "Status sim active", "Status Simulation Mode has been enabled. And the Device Status and the status bits may not represent the current state of the device.", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(10, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(10, 0x04, StatusMap.NoEffect, NewParentArray(), Use.Used, "Event overflow", "The bit must be set when the event queue for one or more Event Specification overflows resulting in an event not berecorded.\nThis bit must be reset when all pending events have been acknowledged.", ""));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(10, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(10, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(10, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(10, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(10, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // Bytes 11 through 14 hold only filler rows, at positions 88 to 119. They keep byte 15
            // starting at position 120.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(11, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(11, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(11, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(11, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(11, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(11, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(11, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(11, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(12, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(12, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(12, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(12, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(12, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(12, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(12, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(12, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(13, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(13, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(13, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(13, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(13, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(13, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(13, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(13, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(14, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(14, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(14, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(14, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(14, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(14, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(14, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(14, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // Byte 15 holds three configuration rows, AL-60 to AL-62, all mapped to C with no
            // parents.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(15, 0x01, StatusMap.C, NewParentArray(), Use.Used, "Illegal PV Cfg", "There is incorrect item in setting of Device Variable mapped on PV.(AL-60)\n[Action]: Check PV mapping.", "AL-60"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(15, 0x02, StatusMap.C, NewParentArray(), Use.Used, "Illegal Sensor1 Cfg", "There is incorrect item in setting of Sensor1.(AL-61)\n[Action]: Check setting of Sensor1.", "AL-61"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(15, 0x04, StatusMap.C, NewParentArray(), Use.Used, "Illegal Sensor2 Cfg", "There is incorrect item in setting of Sensor2.(AL-62)\n[Action]: Check setting of Sensor2.", "AL-62"));
            // Filler rows at 0x08 through 0x80 complete byte 15, so byte 16 starts at position
            // 128.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(15, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(15, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(15, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(15, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(15, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // Output Manual Mode, at position 128, is the only row of byte 16 with text, and the
            // last row in the table with an alarm code.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(16, 0x01, StatusMap.C, NewParentArray(), Use.Used, "Output Manual Mode", "Device is operating in loop test mode.(AL-70)\n[Action]:", "AL-70"));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(16, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(16, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(16, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(16, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(16, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(16, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(16, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // Bytes 17 through 25 hold only filler rows, at positions 136 to 207.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(17, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(17, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(17, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(17, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(17, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(17, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(17, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(17, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(18, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(18, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(18, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(18, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(18, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(18, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(18, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(18, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(19, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(19, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(19, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(19, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(19, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(19, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(19, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(19, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(20, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(20, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(20, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(20, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(20, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(20, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(20, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(20, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(21, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(21, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(21, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(21, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(21, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(21, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(21, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(21, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(22, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(22, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(22, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(22, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(22, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(22, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(22, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(22, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(23, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(23, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(23, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(23, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(23, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(23, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(23, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(23, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(24, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(24, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(24, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(24, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(24, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(24, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(24, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(24, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(25, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(25, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(25, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(25, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(25, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(25, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(25, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
            // This is the last row, byte 25 mask 0x80, at position 207 (25 × 8 + 7). After it,
            // ConfigData holds 208 rows.
            ConfigData.Add(new CondensedStatus.Infrastructure.CondensedStatus(25, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed));
        }

        /// <summary>
        /// The property has a getter only, so the collection object cannot be replaced. Callers can
        /// still add, remove or edit rows in place, and ObservableCollection raises a change
        /// notification for each add or remove.
        /// </summary>
        public ObservableCollection<CondensedStatus.Infrastructure.CondensedStatus> ConfigData
        {
            get { return configData; }
        }

        /// <summary>
        /// Assigning a new dictionary discards the nine default entries. CreateVariableList runs
        /// only from the constructor and writes to the field, so it does not refill a replacement.
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get { return variableList; }
            set { variableList = value; }
        }

        /// <summary>
        /// Replacing this dictionary likewise drops the nine default _units entries, which are not
        /// rebuilt afterwards.
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            get { return preReadVariableList; }
            set { preReadVariableList = value; }
        }

        /// <summary>
        /// Returns null until a list has been assigned, so code reading it must allow for that.
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            get { return commDataList; }
            set { commDataList = value; }
        }

        /// <summary>
        /// Assigning a new settings object replaces the one whose two flags the constructor set.
        /// Those flag values do not carry over to the new object.
        /// </summary>
        public CondensedStatusCommunicationSetting CommunicationSetting
        {
            get { return communicationSetting; }
            set { communicationSetting = value; }
        }

        /// <summary>
        /// Adds nine entries to each dictionary with Dictionary.Add, which throws ArgumentException
        /// on a key already present. It is called only once, from the constructor, while both
        /// dictionaries are still empty.
        /// </summary>
        private void CreateVariableList()
        {
            // Each value is its key with Value appended: sensor1 becomes sensor1Value, and s1_s2
            // becomes s1_s2Value.
            variableList.Add("sensor1", "sensor1Value");
            variableList.Add("s1_terminal", "s1_terminalValue");
            variableList.Add("terminal", "terminalValue");
            variableList.Add("sensor2", "sensor2Value");
            variableList.Add("s2_terminal", "s2_terminalValue");
            variableList.Add("s1_s2", "s1_s2Value");
            variableList.Add("s2_s1", "s2_s1Value");
            variableList.Add("average", "averageValue");
            variableList.Add("sensor_back", "sensor_backValue");

            // The keys here are the same nine base names plus _units, in the same order as above.
            // Each value replaces that suffix with Units: sensor1_units becomes sensor1Units, and
            // sensor_back_units becomes sensor_backUnits.
            preReadVariableList.Add("sensor1_units", "sensor1Units");
            preReadVariableList.Add("s1_terminal_units", "s1_terminalUnits");
            preReadVariableList.Add("terminal_units", "terminalUnits");
            preReadVariableList.Add("sensor2_units", "sensor2Units");
            preReadVariableList.Add("s2_terminal_units", "s2_terminalUnits");
            preReadVariableList.Add("s1_s2_units", "s1_s2Units");
            preReadVariableList.Add("s2_s1_units", "s2_s1Units");
            preReadVariableList.Add("average_units", "averageUnits");
            preReadVariableList.Add("sensor_back_units", "sensor_backUnits");
        }
    }
}
