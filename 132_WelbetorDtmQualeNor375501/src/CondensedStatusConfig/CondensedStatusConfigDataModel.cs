/*
 * Builds and holds a fixed table of condensed status definitions, with one CondensedStatus for
 * every bit of a 26-byte status block (bytes 0 to 25). Each row carries a category, a usage flag,
 * a label, a help text, an optional alarm code and its parent bits. The constructor fills the
 * table in byte-then-bit order, using the two NewParentArray helpers to turn parallel byte and
 * mask arrays into ParentInfo arrays. It then calls CreateVariableList to seed two name maps, one
 * for device variables and one for their unit variables. Callers read the table through
 * ConfigData, which has no setter, and can read or replace the name maps, the communication
 * setting object and a communication data list that starts unset. Field initializers create every
 * collection before the constructor body runs, so the table and maps are complete once
 * construction returns.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;

namespace Welbetor.Dtm.QualeNor._375501.CondensedStatusConfig
{
    using Welbetor.Dtm.CondensedStatus.Infrastructure;

    /// <summary>
    /// Plain data holder with no behaviour after construction. The constructor does all the work,
    /// and the properties below only hand out or swap the fields. A new instance always starts with
    /// the same 208 status rows, the same nine seeded variable names, a communication setting whose
    /// IsBasedOnFCGSample is false, and no communication data list.
    /// </summary>
    public class CondensedStatusConfigDataModel
    {
        #region Private Members

        /// <summary>
        /// Communication data list supplied from outside through CommDataList. Nothing in this
        /// class creates or fills it, so it is null from construction until a caller assigns one,
        /// and any code reading CommDataList on a fresh instance must allow for null. The class
        /// stores only the reference and returns that same reference, so every holder of it sees
        /// the same list.
        /// </summary>
        private List<ICommunicationData> commDataList;
        /// <summary>
        /// 配列からParentInfo型を作成する
        /// </summary>
        /// <returns>ParentInfoの配列</returns>
        private ParentInfo[] NewParentArray(uint[] bytes, uint[] bits)
        {
            // The result gets one slot for each entry in bytes, and slot i takes its parent byte
            // from bytes[i] and its mask from bits[i]. The two arrays are therefore read as pairs
            // by position. Every call in the constructor passes them at equal length, from one
            // pair up to three pairs.
            ParentInfo[] parents = new ParentInfo[bytes.Length];

            // The loop count comes from bits, while the array size comes from bytes. With equal
            // lengths the two agree. If bits were longer, bytes[i] and parents[i] would run past
            // their ends and throw IndexOutOfRangeException. If bits were shorter, the remaining
            // slots of parents would stay null.
            for (int i = 0; i < bits.Length; i++)
            {
                // Worked example: the Byte3 bit4 row passes bytes {0x09, 0x07} and bits {0x20,
                // 0x02}, which yields ParentInfo(9, 0x20) and ParentInfo(7, 0x02), that is bit 5
                // of byte 9 and bit 1 of byte 7. A pair such as {0} with {0x80} is a real link to
                // bit 7 of byte 0. The nonzero mask sets it apart from the zero-mask entry made by
                // the parameterless overload.
                parents[i] = new ParentInfo(bytes[i], bits[i]);
            }
            // A new array is created on every call, so no two rows receive the same array instance
            // from this helper, even when their byte and mask values are identical, as with the
            // AL-91 rows on byte 18.
            return parents;
        }
        /// <summary>
        /// ParentなしのParentInfo
        /// </summary>
        /// <returns>ParentInfo型の配列を作成して返す</returns>
        private ParentInfo[] NewParentArray()
        {
            // The array always has exactly one element, so a row without a parent still carries a
            // non-empty parent array. Code that walks parent arrays never gets a zero-length array
            // from this overload.
            ParentInfo[] parents = new ParentInfo[1];
            // Byte 0 with mask 0 is the marker for a row with no parent. Only the zero mask tells
            // it apart from real parent links on byte 0. In this table those links always use a
            // nonzero mask: 0x01, 0x02, 0x04, 0x08 or 0x80.
            parents[0] = new ParentInfo(0, 0);
            // As with the two-array overload, each call returns its own fresh array. The
            // constructor calls this once for every row that has no parent, including all the
            // NotDefined placeholder rows.
            return parents;
        }
        /// <summary>
        /// Backing store for ConfigData. It is created by the field initializer, which runs before
        /// the constructor body, so the ConfigData.Add calls there always have a collection to add
        /// to. No code here ever replaces it, so the instance handed out by ConfigData is the one
        /// filled at construction. The rows are added before any caller can hold a reference, so no
        /// CollectionChanged listener sees those first 208 additions.
        /// </summary>
        ObservableCollection<CondensedStatus> configData =
                              new ObservableCollection<CondensedStatus>();
        /// <summary>
        /// Device variable names, filled by CreateVariableList with five keys that each map to an
        /// identical value. It uses the default string comparer, so lookups are case-sensitive and
        /// must match the key text exactly.
        /// </summary>
        Dictionary<string, string> variableList = new Dictionary<string, string>();
        /// <summary>
        /// Unit variable names, filled by CreateVariableList with four keys that each map to an
        /// identical value. It is kept apart from variableList so the two groups can be read or
        /// replaced on their own through their properties.
        /// </summary>
        Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        /// <summary>
        /// Created at declaration so that it already exists when the constructor's first statement
        /// sets IsBasedOnFCGSample through the CommunicationSetting getter. If this initializer
        /// were removed, that statement would throw NullReferenceException.
        /// </summary>
        CondensedStatusCommunicationSetting communicationSetting =
            new CondensedStatusCommunicationSetting();

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the whole status table. Each entry has a byte index, a single-bit mask, a
        /// category, its parent bits, a usage flag, a label, a help text and, in the 8-argument
        /// form, an alarm code. Entries in the 7-argument form carry no alarm code. Reserved bits
        /// are still listed as NotDefined/NotUsed with an empty or placeholder label, so every
        /// byte has all 8 bits. Several bits can share one alarm code, for example AL-54 on byte 6
        /// bits 0 to 2 and AL-89 across bytes 16 and 17. Module-1 rows use bytes 1 to 6 and 15, and
        /// the matching Module-2 rows use bytes 19 to 24. Parents mostly point at byte 0 (standard
        /// status), byte 7 or byte 9 (extended status) and byte 10. Moving a row in either group
        /// needs its parent references checked.
        /// </summary>
        public CondensedStatusConfigDataModel()
        {
            // This assignment touches only the instance created by the field initializer. An
            // object later assigned through the CommunicationSetting setter keeps whatever
            // IsBasedOnFCGSample value it already has, because nothing here sets the flag again.
            CommunicationSetting.IsBasedOnFCGSample = false;
            // Runs while both dictionaries are still empty. It must not run a second time on the
            // same instance, because Dictionary.Add throws on the first key it finds already
            // present. The status rows that follow do not depend on the dictionaries, so the two
            // steps could be reordered without changing the result.
            CreateVariableList();
                #region Byte0

                //		Byte0		bit0 
                ConfigData.Add(new CondensedStatus(0, 1, StatusMap.S, NewParentArray(), Use.Used,
                            "PV out of Limits", "Process applied to the primary variable is outside the operating limits of the field device",""));

                //		Byte0		bit1 
                ConfigData.Add(new CondensedStatus(0, 0x02, StatusMap.S, NewParentArray(), Use.Used,
                            "Non PV out of Limits", "Process applied to the non-primary variable is outside the operating limits of the field device",""));

                //		Byte0		bit2
                ConfigData.Add(new CondensedStatus(0, 0x04, StatusMap.S, NewParentArray(), Use.Used,
                            "Loop current Saturated", "Analog output and its digital representation are outside the operating range limits, and not responding to input",""));

                //		Byte0		bit3
                ConfigData.Add(new CondensedStatus(0, 0x08, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Loop current Fixed", "Analog output and its digital representation are in fixed mode, and not responsive to input changes",""));

                //		Byte0		bit4
                ConfigData.Add(new CondensedStatus(0, 0x10, StatusMap.NoEffect, NewParentArray(), Use.NotUsed,
                            "More Status Available", "Field device has more status available",""));

                //		Byte0		bit5
                ConfigData.Add(new CondensedStatus(0, 0x20, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Cold Start", "A reset or self test of the field device has occurred, or power has been removed and reapplied",""));

                //		Byte0		bit6
                ConfigData.Add(new CondensedStatus(0, 0x40, StatusMap.NoEffect, NewParentArray(), Use.NotUsed,
                            "Configuration Changed", "A modification has been made to the configuration of the field device",""));

                //		Byte0		bit7
                ConfigData.Add(new CondensedStatus(0, 0x80, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Device Malfunction", "Field device has malfunctioned due to a hardware error or failure",""));
            
                #endregion

                #region Byte1
                //Byte1 = 0x0X (Device Status)

                //		Byte1		bit0 
                ConfigData.Add(new CondensedStatus(1, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte1		bit1 
                ConfigData.Add(new CondensedStatus(1, 0x02, StatusMap.F, NewParentArray(new uint[] { 0x09 }, new uint[] { 0x02 }), Use.Used,
                            "Amp 1 EEPROM Failure (AL-02)", "Module-1: Amplifier EEPROM failed.(AL-02)\n[Action]: Replace the amplifier. Or contact sales office or service center.",
                            "AL-02"));

                //		Byte1		bit2
                ConfigData.Add(new CondensedStatus(1, 0x04, StatusMap.F, NewParentArray(new uint[] { 0x09 }, new uint[] { 0x40 }), Use.Used,
                            "Amp T Sensor Failure (AL-02)", "Module-1: Amplifier temperature sensor failed.(AL-02)\n[Action]: Replace the amplifier. Or contact sales office or service center.",
                            "AL-02"));

                //		Byte1		bit3
                ConfigData.Add(new CondensedStatus(1, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte1		bit4
                ConfigData.Add(new CondensedStatus(1, 0x10, StatusMap.F, NewParentArray(new uint[] { 0x09 }, new uint[] { 0x02 }), Use.Used,
                            "Cap 1 EEPROM Failure (AL-01)", "Module-1: Capsule EEPROM failed.(AL-01)\n[Action]: Contact the nearest sales office or service center.",
                            "AL-01"));

                //		Byte1		bit5
                ConfigData.Add(new CondensedStatus(1, 0x20, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used,
                            "Temp 1 Sensor Failure (AL-01)", "Module-1: Capsule temperature sensor failed.(AL-01)\n[Action]: Contact the nearest sales office or service center.",
                            "AL-01"));

                //		Byte1		bit6
                ConfigData.Add(new CondensedStatus(1, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte1		bit7
                ConfigData.Add(new CondensedStatus(1, 0x80, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used,
                            "Pres 1 Sensor Failure (AL-01)", "Module-1: Pressure sensor failed.(AL-01)\n[Action]: Contact the nearest sales office or service center.",
                            "AL-01"));
                #endregion

                #region Byte2
                //Byte2 = 0x0X (Device Status)

                //		Byte2		bit0 
                ConfigData.Add(new CondensedStatus(2, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte2		bit1 
                ConfigData.Add(new CondensedStatus(2, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte2		bit2
                ConfigData.Add(new CondensedStatus(2, 0x04, StatusMap.F, NewParentArray(), Use.Used,
                            "No Device ID", "Module-1: No Device ID is found.\n[Action]: Replace the amplifier. Or contact sales office or service center.",""));

                //		Byte2		bit3
                ConfigData.Add(new CondensedStatus(2, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte2		bit4
                ConfigData.Add(new CondensedStatus(2, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte2		bit5
                ConfigData.Add(new CondensedStatus(2, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte2		bit6
                ConfigData.Add(new CondensedStatus(2, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte2		bit7
                ConfigData.Add(new CondensedStatus(2, 0x80, StatusMap.F, NewParentArray(new uint[] { 0x09 }, new uint[] { 0x40 }), Use.Used,
                            "CPU 1 Board Failure (AL-02)", "Module-1: CPU board failed.(AL-02)\n[Action]: Replace the amplifier. Or contact sales office or service center.",
                            "AL-02"));

                #endregion
                #region Byte3
                //Byte3 = 0x0X (Device Status)

                //		Byte3		bit0 
                ConfigData.Add(new CondensedStatus(3, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte3		bit1 
                ConfigData.Add(new CondensedStatus(3, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte3		bit2
                ConfigData.Add(new CondensedStatus(3, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte3		bit3
                ConfigData.Add(new CondensedStatus(3, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte3		bit4
                ConfigData.Add(new CondensedStatus(3, 0x10, StatusMap.S, NewParentArray(new uint[] { 0x09, 0x07 }, new uint[] { 0x20, 0x02 }), Use.Used,
                            "Amp T outside Limit (AL-13)", "Module-1: Amplifier temperature is outside range (-50 to 95 degC).(AL-13)\n[Action]: Use heat insulation or make lagging to keep temperature within range.",
                            "AL-13"));

                //		Byte3		bit5
                ConfigData.Add(new CondensedStatus(3, 0x20, StatusMap.S, NewParentArray(new uint[] { 0x09, 0, 0x07 }, new uint[] { 0x20, 0x02, 0x02 }), Use.Used,
                            "Temp 1 outside Limit (AL-12)", "Module-1: Capsule temperature is outside range (-50 to 130 degC).(AL-12)\n[Action]: Use heat insulation or make lagging to keep temperature within range.",
                            "AL-12"));

                //		Byte3		bit6
                ConfigData.Add(new CondensedStatus(3, 0x40, StatusMap.S, NewParentArray(new uint[] { 0, 0, 0x07 }, new uint[] { 0x01, 0x02, 0x02 }), Use.Used,
                            "Pres 1 outside Limit (AL-11)", "Module-1: Input pressure is outside measurement range limit of capsule.(AL-11)\n[Action]: Check input or replace capsule when necessary.  ",
                            "AL-11"));

                //		Byte3		bit7
                ConfigData.Add(new CondensedStatus(3, 0x80, StatusMap.S, NewParentArray(new uint[] { 0, 0, 0x07 }, new uint[] { 0x01, 0x02, 0x02 }), Use.Used,
                            "DP outside Limit (AL-10)", "Differential pressure exceeds limit.(AL-10)\n[Action]: Check input or replace capsule when necessary.",
                            "AL-10"));
                #endregion

                #region Byte4
                //Byte4 = 0x0X (Device Status)

                //		Byte4		bit0 
                ConfigData.Add(new CondensedStatus(4, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte4		bit1 
                ConfigData.Add(new CondensedStatus(4, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte4		bit2
                ConfigData.Add(new CondensedStatus(4, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte4		bit3
                ConfigData.Add(new CondensedStatus(4, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte4		bit4
                ConfigData.Add(new CondensedStatus(4, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte4		bit5
                ConfigData.Add(new CondensedStatus(4, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte4		bit6
                ConfigData.Add(new CondensedStatus(4, 0x40, StatusMap.S, NewParentArray(new uint[] { 0, 0x07 }, new uint[] { 0x04, 0x02 }), Use.Used,
                            "Pres 1 over Range (AL-31)", "Module-1: Input pressure exceeds specified range.(AL-31)\n[Action]: Check input and range setting, and change them as needed.",
                            "AL-31"));

                //		Byte4		bit7
                ConfigData.Add(new CondensedStatus(4, 0x80, StatusMap.S, NewParentArray(new uint[] { 0, 0x07 }, new uint[] { 0x04, 0x02 }), Use.Used,
                            "DP over Range (AL-30)", "Differential pressure exceeds specified range.(AL-30)\n[Action]: Check input and range setting, and change them as needed.",
                            "AL-30"));

                #endregion
                #region Byte5
                //Byte5 = 0x0X (Device Status)

                //		Byte5		bit0 
                ConfigData.Add(new CondensedStatus(5, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte5		bit1 
                ConfigData.Add(new CondensedStatus(5, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0",""));

                //		Byte5		bit2
                ConfigData.Add(new CondensedStatus(5, 0x04, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Temp 1 Low Alarm (AL-40)", "Module-1: Capsule temperature exceeds specified threshold.(AL-40)\n[Action]: Check input.",
                            "AL-40"));

                //		Byte5		bit3
                ConfigData.Add(new CondensedStatus(5, 0x08, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Temp 1 High Alarm (AL-39)", "Module-1: Capsule temperature exceeds specified threshold.(AL-39)\n[Action]: Check input.",
                            "AL-39"));

                //		Byte5		bit4
                ConfigData.Add(new CondensedStatus(5, 0x10, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Pres 1 Low Alarm (AL-38)", "Module-1: Input pressure exceeds specified threshold.(AL-38)\n[Action]: Check input.",
                            "AL-38"));

                //		Byte5		bit5
                ConfigData.Add(new CondensedStatus(5, 0x20, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Pres 1 High Alarm (AL-37)", "Module-1: Input pressure exceeds specified threshold.(AL-37)\n[Action]: Check input.",
                            "AL-37"));

                //		Byte5		bit6
                ConfigData.Add(new CondensedStatus(5, 0x40, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "DP Low Alarm (AL-36)", "Differential pressure exceeds specified threshold.(AL-36)\n[Action]: Check input.",
                            "AL-36"));

                //		Byte5		bit7
                ConfigData.Add(new CondensedStatus(5, 0x80, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "DP High Alarm (AL-35)", "Differential pressure exceeds specified threshold.(AL-35)\n[Action]: Check input.",
                            "AL-35"));
                #endregion

                #region Byte6
                //Byte6 = 0x0X (Device Status)

                //		Byte6		bit0 
                ConfigData.Add(new CondensedStatus(6, 0x01, StatusMap.C, NewParentArray(), Use.Used,
                            "Illegal Pres 1 Span (AL-54)", "Module-1: Specified value is outside of setting range.(AL-54)\n[Action]: Check settings and change them as needed.",
                            "AL-54"));

                //		Byte6		bit1 
                ConfigData.Add(new CondensedStatus(6, 0x02, StatusMap.C, NewParentArray(), Use.Used,
                            "Illegal Pres 1 URV (AL-54)", "Module-1: Specified value is outside of setting range.(AL-54)\n[Action]: Check settings and change them as needed.",
                            "AL-54"));

                //		Byte6		bit2
                ConfigData.Add(new CondensedStatus(6, 0x04, StatusMap.C, NewParentArray(), Use.Used,
                            "Illegal Pres 1 LRV (AL-54)", "Module-1: Specified value is outside of setting range.(AL-54)\n[Action]: Check settings and change them as needed.",
                            "AL-54"));

                //		Byte6		bit3
                ConfigData.Add(new CondensedStatus(6, 0x08, StatusMap.C, NewParentArray(), Use.Used,
                            "DP Zero Trim Err (AL-53)", "Specified value is outside of setting range.(AL-53)\n[Action]: Adjust settings and change them as needed.",
                            "AL-53"));

                //		Byte6		bit4
                ConfigData.Add(new CondensedStatus(6, 0x10, StatusMap.C, NewParentArray(), Use.Used,
                            "DP Span Trim Err (AL-53)", "Specified value is outside of setting range.(AL-53)\n[Action]: Adjust settings and change them as needed.",
                            "AL-53"));

                //		Byte6		bit5
                ConfigData.Add(new CondensedStatus(6, 0x20, StatusMap.C, NewParentArray(), Use.Used,
                            "Illegal DP Span (AL-52)", "Specified value is outside of setting range.(AL-52)\n[Action]: Check settings and change them as needed.",
                            "AL-52"));

                //		Byte6		bit6
                ConfigData.Add(new CondensedStatus(6, 0x40, StatusMap.C, NewParentArray(), Use.Used,
                            "Illegal DP URV (AL-51)", "Specified value is outside of setting range.(AL-51)\n[Action]: Check settings and change them as needed.",
                            "AL-51"));

                //		Byte6		bit7
                ConfigData.Add(new CondensedStatus(6, 0x80, StatusMap.C, NewParentArray(), Use.Used,
                            "Illegal DP LRV (AL-50)", "Specified value is outside of setting range.(AL-50)\n[Action]: Check settings and change them as needed.",
                            "AL-50"));
                #endregion

                #region Byte7
                //Byte7 device specific status1

                //		Byte7		bit0 
                ConfigData.Add(new CondensedStatus(7, 0x01, StatusMap.NoEffect, NewParentArray(), Use.NotUsed,
                            "Maintenance Required", "Field device requires maintenance."));

                //		Byte7		bit1 
                ConfigData.Add(new CondensedStatus(7, 0x02, StatusMap.S, NewParentArray(), Use.Used,
                            "Device Variable Alert", "Any device variable is in an alarm or warning state."));

                //		Byte7		bit2
                ConfigData.Add(new CondensedStatus(7, 0x04, StatusMap.F, NewParentArray(), Use.NotUsed,
                            "Critical Power Failure", "Stored power is becoming critically low."));

                //		Byte7		bit3
                ConfigData.Add(new CondensedStatus(7, 0x08, StatusMap.NoEffect, NewParentArray(), Use.NotUsed,
                            "Failure", "One or more device variables are invalid due to a malfunction in the field device."));

                //		Byte7		bit4
                ConfigData.Add(new CondensedStatus(7, 0x10, StatusMap.NoEffect, NewParentArray(), Use.NotUsed,
                             "Out of Specification", "Deviations from the permissible ambient or process conditions have been detected that may compromise measurement or control accuracy."));

                //		Byte7		bit5
                ConfigData.Add(new CondensedStatus(7, 0x20, StatusMap.NoEffect, NewParentArray(), Use.NotUsed,
                             "Function Check", "One or more device variables are temporarily invalid due to ongoing work on the device."));

                //		Byte7		bit6
                ConfigData.Add(new CondensedStatus(7, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte7		bit7
                ConfigData.Add(new CondensedStatus(7, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));
                #endregion

                #region Byte8
                //Byte8 field device status

                //		Byte8		bit0 
                ConfigData.Add(new CondensedStatus(8, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte8		bit1 
                ConfigData.Add(new CondensedStatus(8, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte8		bit2
                ConfigData.Add(new CondensedStatus(8, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte8		bit3
                ConfigData.Add(new CondensedStatus(8, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte8		bit4
                ConfigData.Add(new CondensedStatus(8, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte8		bit5
                ConfigData.Add(new CondensedStatus(8, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte8		bit6
                ConfigData.Add(new CondensedStatus(8, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte8		bit7
                ConfigData.Add(new CondensedStatus(8, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                #endregion

                #region BytE9
                //BytE9 field device ext. status

                //		Byte9		bit0 
                ConfigData.Add(new CondensedStatus(9, 0x01, StatusMap.C, NewParentArray(), Use.Used,
                            "Device Variable Simulation Active", "The device is in simulation mode and one or more of its device variables are not representative of the process.",""));

                //		Byte9		bit1 
                ConfigData.Add(new CondensedStatus(9, 0x02, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used,
                            "Non-Volatile Memory Defect", "The Non-Volatile memory check is invalid or maybe corrupt.",""));

                //		Byte9		bit2
                ConfigData.Add(new CondensedStatus(9, 0x04, StatusMap.F, NewParentArray(), Use.NotUsed,
                            "Volatile Memory Defect", "The RAM memory check is invalid or maybe corrupt.",""));

                //		Byte9		bit3
                ConfigData.Add(new CondensedStatus(9, 0x08, StatusMap.F, NewParentArray(), Use.NotUsed,
                            "Watchdog Reset Executed", "A watchdog reset has been performed.",""));

                //		Byte9		bit4
                ConfigData.Add(new CondensedStatus(9, 0x10, StatusMap.S, NewParentArray(), Use.NotUsed,
                            "Power Supply Conditions Out of Range", "A voltage condition is outside its allowable range.",""));

                //		Byte9		bit5
                ConfigData.Add(new CondensedStatus(9, 0x20, StatusMap.S, NewParentArray(), Use.Used,
                            "Environmental Conditions Out of Range", "An internal or environmental condition is beyond acceptable limits.",""));

                //		Byte9		bit6
                ConfigData.Add(new CondensedStatus(9, 0x40, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used,
                            "Electronic Defect", "A hardware problem not related to the sensor has been detected.",""));

                //		Byte9		bit7
                ConfigData.Add(new CondensedStatus(9, 0x80, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Device Configuration Locked", "Device is in write-protect or is locked.",""));
                #endregion

                #region Byte10
                //Byte10 (I/O and User) Field device ext. status
        
                //		Byte10		bit0
                ConfigData.Add(new CondensedStatus(10, 0x01, StatusMap.NoEffect, NewParentArray(), Use.NotUsed,
                             "Status Simulation Active", "Status simulation mode has been enabled and the device status and status bits are fixed and may not represent the current state of the device."));

                //		Byte10		bit1
                ConfigData.Add(new CondensedStatus(10, 0x02, StatusMap.C, NewParentArray(), Use.NotUsed,
                             "Discrete Variable Simulation Active", "The device is in simulation mode and one or more of its discrete variables are not representative of the process."));

                //		Byte10		bit2
                ConfigData.Add(new CondensedStatus(10, 0x04, StatusMap.NoEffect, NewParentArray(), Use.NotUsed,
                             "Event Notification Overflow", "The event queue for more event specification overflows resulting in an event not be recorded."));

                //		Byte10		bit3
                ConfigData.Add(new CondensedStatus(10, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte10		bit4
                ConfigData.Add(new CondensedStatus(10, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte10		bit5
                ConfigData.Add(new CondensedStatus(10, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte10		bit6
                ConfigData.Add(new CondensedStatus(10, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte10		bit7
                ConfigData.Add(new CondensedStatus(10, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));
                #endregion


                #region Byte11
                //Byte11 (I/O and User) Field device device specific status 3

                //		Byte11		bit0
                ConfigData.Add(new CondensedStatus(11, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Analog Channel 1", "Dev. Sts bit0"));

                //		Byte11		bit1
                ConfigData.Add(new CondensedStatus(11, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Analog Channel 2", "Dev. Sts bit0"));

                //		Byte11		bit2
                ConfigData.Add(new CondensedStatus(11, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "Analog Channel 3", "Dev. Sts bit0"));

                //		Byte11		bit3
                ConfigData.Add(new CondensedStatus(11, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "Analog Channel 4", "Dev. Sts bit0"));

                //		Byte11		bit4
                ConfigData.Add(new CondensedStatus(11, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte11		bit5
                ConfigData.Add(new CondensedStatus(11, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte11		bit6
                ConfigData.Add(new CondensedStatus(11, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte11		bit7
                ConfigData.Add(new CondensedStatus(11, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));
                #endregion

                #region Byte12
                //Byte12 (I/O and User) Field device device specific status 4

                //		Byte12		bit0
                ConfigData.Add(new CondensedStatus(12, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Sub-Device List Changed", "Dev. Sts bit0"));

                //		Byte12		bit1
                ConfigData.Add(new CondensedStatus(12, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Duplicate Master Detected", "Dev. Sts bit0"));

                //		Byte12		bit2
                ConfigData.Add(new CondensedStatus(12, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Sub-Device Mismatch", "Dev. Sts bit0"));

                //		Byte12		bit3
                ConfigData.Add(new CondensedStatus(12, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Sub-Devices with Duplicate IDs Found", "Dev. Sts bit0"));

                //		Byte12		bit4
                ConfigData.Add(new CondensedStatus(12, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "Stale Data Notice", "Dev. Sts bit0"));

                //		Byte12		bit5
                ConfigData.Add(new CondensedStatus(12, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte12		bit6
                ConfigData.Add(new CondensedStatus(12, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte12		bit7
                ConfigData.Add(new CondensedStatus(12, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                #endregion

                #region Byte13
                //		Byte13		bit0
                ConfigData.Add(new CondensedStatus(13, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "Capacity Denied", "Dev. Sts bit0"));

                //		Byte13		bit1
                ConfigData.Add(new CondensedStatus(13, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                           "", "Dev. Sts bit0"));

                //		Byte13		bit2
                ConfigData.Add(new CondensedStatus(13, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "Bandwidth allocation pending", "Dev. Sts bit0"));

                //		Byte13		bit3
                ConfigData.Add(new CondensedStatus(13, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "Block Transfer Pending", "Dev. Sts bit0"));

                //		Byte13		bit4
                ConfigData.Add(new CondensedStatus(13, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "Radio Failure", "Dev. Sts bit0"));

                //		Byte13		bit5
                ConfigData.Add(new CondensedStatus(13, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte13		bit6
                ConfigData.Add(new CondensedStatus(13, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte13		bit7
                ConfigData.Add(new CondensedStatus(13, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));
                #endregion

                #region Byte14
                //Byte14 (I/O and User) Field device ext. status 7

                //		Byte14		bit0
                ConfigData.Add(new CondensedStatus(14, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Analog Channel 1", "Dev. Sts bit0"));

                //		Byte14		bit1
                ConfigData.Add(new CondensedStatus(14, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Analog Channel 2", "Dev. Sts bit0"));

                //		Byte14		bit2
                ConfigData.Add(new CondensedStatus(14, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Analog Channel 3", "Dev. Sts bit0"));

                //		Byte14		bit3
                ConfigData.Add(new CondensedStatus(14, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Analog Channel 4", "Dev. Sts bit0"));

                //		Byte14		bit4
                ConfigData.Add(new CondensedStatus(14, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte14		bit5
                ConfigData.Add(new CondensedStatus(14, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte14		bit6
                ConfigData.Add(new CondensedStatus(14, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte14		bit7
                ConfigData.Add(new CondensedStatus(14, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));
                #endregion

                #region Byte15

                //		Byte15		bit0
                ConfigData.Add(new CondensedStatus(15, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte15		bit1
                ConfigData.Add(new CondensedStatus(15, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte15		bit2
                ConfigData.Add(new CondensedStatus(15, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte15		bit3
                ConfigData.Add(new CondensedStatus(15, 0x08, StatusMap.C, NewParentArray(), Use.Used,
                            "S.C. Config Error (AL-60)", "Set points of signal characterization do not increase monotonically.(AL-60)\n[Action]: Check settings and change them.",
                            "AL-60"));

                //		Byte15		bit4
                ConfigData.Add(new CondensedStatus(15, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", ""));

                //		Byte15		bit5
                ConfigData.Add(new CondensedStatus(15, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", ""));

                //		Byte15		bit6
                ConfigData.Add(new CondensedStatus(15, 0x40, StatusMap.C, NewParentArray(), Use.Used,
                            "Pres 1 Zero Trim Err (AL-55)", "Module-1: Specified value is outside of setting range.(AL-55)\n[Action]: Adjust settings and change them as needed.",
                            "AL-55"));

                //		Byte15		bit7
                ConfigData.Add(new CondensedStatus(15, 0x80, StatusMap.C, NewParentArray(), Use.Used,
                            "Pres 1 Span Trim Err (AL-55)", "Module-1: Specified value is outside of setting range.(AL-55)\n[Action]: Adjust settings and change them as needed.",
                            "AL-55"));
                #endregion

                #region Byte16

                //Byte16 (39) auto blockage detection (871-st output status
                //[0x02]      xxxxxxx1      ait Blockage Invalid Ref BIkg Factor: A reference of blockage detection of reference is invalid about blocking factor.
                //[0x02]      xxxxxx1x      ait Blockage Invalid Ref Pres 1     : A reference of blockage detection of reference is invalid about the standard noise of Module-1.
                //[0x02]      xxxxx1xx      ait Blockage Invalid Ref Pres 2     : A reference of blockage detection of reference is invalid about the standard noise of Module-2.
                //[0x02]      xxxx1xxx      ait Blockage Invalid Ref DP         : A reference of blockage detection of reference is invalid about the standard noise of D/P.
                //[0x02]      xxx4xxxx      ait Blockage IBkD over Range        : 眞断検出の範囲が診断対象領域より大きく指定された
                //[0x02]      xx4xxxxx      Flange Temperature Lower alarm      : Module-1: Flange temperature exceeds specified threshold.(AL-87)
                //[0x02]      x4xxxxxx      Flange Temperature Uper alarm       : Module-1: Flange temperature exceeds specified threshold.(AL-87)
                //[0x02]      1xxxxxxx      Reserved

                //		Byte16		bit0
                ConfigData.Add(new CondensedStatus(16, 0x01, StatusMap.C, NewParentArray(), Use.Used,
                             "Invalid Ref BlkF (AL-88)", "Blocking factor can not be used for blockage detection.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.",
                             "AL-88"));

                //		Byte16		bit1
                ConfigData.Add(new CondensedStatus(16, 0x02, StatusMap.C, NewParentArray(), Use.Used,
                             "Invalid Ref Pres 1 (AL-88)", "Module-1: Pressure fluctuation does not reach the reference level required to blockage detection.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.",
                             "AL-88"));

                //		Byte16		bit2
                ConfigData.Add(new CondensedStatus(16, 0x04, StatusMap.C, NewParentArray(), Use.Used,
                             "Invalid Ref Pres 2 (AL-88)", "Module-2: Pressure fluctuation does not reach the reference level required to blockage detection.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.",
                             "AL-88"));

                //		Byte16		bit3
                ConfigData.Add(new CondensedStatus(16, 0x08, StatusMap.C, NewParentArray(), Use.Used,
                             "Invalid Ref DP (AL-88)", "Differential pressure fluctuation does not reach the reference level required to blockage detection so that no blockage detection is carried out.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.",
                             "AL-88"));

                //		Byte16		bit4
                ConfigData.Add(new CondensedStatus(16, 0x10, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "TORSADEX over Range (AL-89)", "Appointed the diagnosis range outside.(AL-89)\n[Action]: Check process condition.",
                            "AL-89"));

                //		Byte16		bit5
                ConfigData.Add(new CondensedStatus(16, 0x20, StatusMap.M, NewParentArray(), Use.Used,
                            "Flg Temp Low Alarm (AL-87)", "Module-1: Flange temperature exceeds specified threshold.(AL-87)\n[Action]: 1.Check the heater failure. 2.Check the capsule temp. and amplifier temp. 3.Adjust flange temperature coefficient(Flg temp coef).",
                            "AL-87"));

                //		Byte16		bit6
                ConfigData.Add(new CondensedStatus(16, 0x40, StatusMap.M, NewParentArray(), Use.Used,
                            "Flg Temp High Alarm (AL-87)", "Module-1: Flange temperature exceeds specified threshold.(AL-87)\n[Action]: 1.Check the heater failure. 2.Check the capsule temp. and amplifier temp. 3.Adjust flange temperature coefficient(Flg temp coef).",
                            "AL-87"));

                //		Byte16		bit7
                ConfigData.Add(new CondensedStatus(16, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", ""));
                #endregion

                #region Byte17

                //		Byte17		bit0
                ConfigData.Add(new CondensedStatus(17, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte17		bit1
                ConfigData.Add(new CondensedStatus(17, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte17		bit2
                ConfigData.Add(new CondensedStatus(17, 0x04, StatusMap.M, NewParentArray(), Use.Used,
                             "A Blocking (AL-89)", "A blocking (single-side blockage) is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition(single-side blockage). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.",
                             "AL-89"));

                //		Byte17		bit3
                ConfigData.Add(new CondensedStatus(17, 0x08, StatusMap.M, NewParentArray(), Use.Used,
                             "Large Fluct Pres 2 (AL-89)", "Module-2: Pressure fluctuation amplitude is large.(AL-89)\n[Action]: 1.Check process condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.",
                             "AL-89"));

                //		Byte17		bit4
                ConfigData.Add(new CondensedStatus(17, 0x10, StatusMap.M, NewParentArray(), Use.Used,
                            "Large Fluct Pres 1 (AL-89)", "Module-1: Pressure fluctuation amplitude is large.(AL-89)\n[Action]: 1.Check process condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.",
                            "AL-89"));

                //		Byte17		bit5
                ConfigData.Add(new CondensedStatus(17, 0x20, StatusMap.M, NewParentArray(), Use.Used,
                            "Pres 2 Side Blocking (AL-89)", "Module-2 side blockage is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition(Module-2 side). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.",
                            "AL-89"));

                //		Byte17		bit6
                ConfigData.Add(new CondensedStatus(17, 0x40, StatusMap.M, NewParentArray(), Use.Used,
                            "Pres 1 Side Blocking (AL-89)", "Module-1 side blockage is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition(Module-1 side). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.",
                            "AL-89"));

                //		Byte17		bit7
                ConfigData.Add(new CondensedStatus(17, 0x80, StatusMap.M, NewParentArray(), Use.Used,
                            "B Blocking (AL-89)", "B blocking (both-side blockage) is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition(both-side blockage). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.",
                            "AL-89"));
                #endregion

                #region Byte18

                //		Byte18		bit0
                ConfigData.Add(new CondensedStatus(18, 0x01, StatusMap.NoEffect, NewParentArray(new uint[] { 10 }, new uint[] { 0x01 }), Use.NotUsed,
                            "Status Sim Mode (AL-92)", "Under simulation mode for status.(AL-92)\n[Action]: Check simulation mode.",
                            "AL-92"));

                //		Byte18		bit1
                ConfigData.Add(new CondensedStatus(18, 0x02, StatusMap.C, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x01, 0x08 }), Use.Used,
                            "Loop current Sim Mode (AL-91)", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.",
                            "AL-91"));

                //		Byte18		bit2
                ConfigData.Add(new CondensedStatus(18, 0x04, StatusMap.C, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x01, 0x08 }), Use.Used,
                            "PV % rnge Sim Mode (AL-91)", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.",
                            "AL-91"));

                //		Byte18		bit3
                ConfigData.Add(new CondensedStatus(18, 0x08, StatusMap.C, NewParentArray(new uint[] { 9 }, new uint[] { 0x01 }), Use.Used,
                            "Temp 2 Simulate Mode (AL-91)", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.",
                            "AL-91"));

                //		Byte18		bit4
                ConfigData.Add(new CondensedStatus(18, 0x10, StatusMap.C, NewParentArray(new uint[] { 9 }, new uint[] { 0x01 }), Use.Used,
                             "Temp 1 Simulate Mode (AL-91)", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.",
                             "AL-91"));

                //		Byte18		bit5
                ConfigData.Add(new CondensedStatus(18, 0x20, StatusMap.C, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x01, 0x08 }), Use.Used,
                            "Pres 2 Simulate Mode (AL-91)", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.",
                            "AL-91"));

                //		Byte18		bit6
                ConfigData.Add(new CondensedStatus(18, 0x40, StatusMap.C, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x01, 0x08 }), Use.Used,
                            "Pres 1 Simulate Mode (AL-91)", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.",
                            "AL-91"));

                //		Byte18		bit7
                ConfigData.Add(new CondensedStatus(18, 0x80, StatusMap.C, NewParentArray(new uint[] { 9, 0 }, new uint[] { 0x01, 0x08 }), Use.Used,
                            "DP Simulate Mode (AL-91)", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.",
                            "AL-91"));
                #endregion

                #region Byte19

                //		Byte19		bit0
                ConfigData.Add(new CondensedStatus(19, 0x01, StatusMap.F, NewParentArray(new uint[] { 9 }, new uint[] { 0x40 }), Use.Used,
                            "Intercom Failure (AL-06)", "Module-2: Internal communication failed.(AL-06)\n[Action]: 1.Check the cable and connection. 2.Carry out reduction measures of the communication noise. 3.Replace the amplifier. Or contact sales office or service center.",
                            "AL-06"));

                //		Byte19		bit1
                ConfigData.Add(new CondensedStatus(19, 0x02, StatusMap.F, NewParentArray(new uint[] { 9 }, new uint[] { 0x02 }), Use.Used,
                            "Amp 2 EEPROM Failure (AL-04)", "Module-2: Amplifier EEPROM failed.(AL-04)\n[Action]: Replace the amplifier. Or contact sales office or service center.",
                            "AL-04"));

                //		Byte19		bit2
                ConfigData.Add(new CondensedStatus(19, 0x04, StatusMap.F, NewParentArray(new uint[] { 9 }, new uint[] { 0x40 }), Use.Used,
                            "Module 2 Failure (AL-05)", "Module-2: Start-up sequence, power supply failed.(AL-05)\n[Action]: 1.Check the cable and connection. 2.Carry out reduction measures of the communication noise. 3.Replace the amplifier. Or contact sales office or service center.",
                            "AL-05"));

                //		Byte19		bit3
                ConfigData.Add(new CondensedStatus(19, 0x08, StatusMap.F, NewParentArray(new uint[] { 9 }, new uint[] { 0x40 }), Use.Used,
                            "CPU 2 Board Failure (AL-04)", "Module-2: CPU board failed.(AL-04)\n[Action]: Replace the amplifier. Or contact sales office or service center.",
                            "AL-04"));

                //		Byte19		bit4
                ConfigData.Add(new CondensedStatus(19, 0x10, StatusMap.F, NewParentArray(new uint[] { 9 }, new uint[] { 0x02 }), Use.Used,
                            "Cap 2 EEPROM Failure (AL-03)", "Module-2: Capsule EEPROM failed.(AL-03)\n[Action]: Contact the nearest sales office or service center.",
                            "AL-03"));

                //		Byte19		bit5
                ConfigData.Add(new CondensedStatus(19, 0x20, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used,
                            "Temp 2 Sensor Failure (AL-03)", "Module-2: Capsule temperature sensor failed.(AL-03)\n[Action]: Contact the nearest sales office or service center.",
                            "AL-03"));

                //		Byte19		bit6
                ConfigData.Add(new CondensedStatus(19, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte19		bit7
                ConfigData.Add(new CondensedStatus(19, 0x80, StatusMap.F, NewParentArray(new uint[] { 0 }, new uint[] { 0x80 }), Use.Used,
                            "Pres 2 Sensor Failure (AL-03)", "Module-2: Pressure sensor failed.(AL-03)\n[Action]: Contact the nearest sales office or service center.",
                            "AL-03"));
                #endregion

                #region Byte20

                //		Byte20		bit0
                ConfigData.Add(new CondensedStatus(20, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte20		bit1
                ConfigData.Add(new CondensedStatus(20, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte20		bit2
                ConfigData.Add(new CondensedStatus(20, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte20		bit3
                ConfigData.Add(new CondensedStatus(20, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte20		bit4
                ConfigData.Add(new CondensedStatus(20, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte20		bit5
                ConfigData.Add(new CondensedStatus(20, 0x20, StatusMap.S, NewParentArray(new uint[] { 0x09, 0, 0x07 }, new uint[] { 0x20, 0x02, 0x02 }), Use.Used,
                            "Temp 2 outside Limit (AL-15)", "Module-2: Capsule temperature is outside range (-50 to 130 degC).(AL-15)\n[Action]: Use heat insulation or make lagging to keep temperature within range.",
                            "AL-15"));

                //		Byte20		bit6
                ConfigData.Add(new CondensedStatus(20, 0x40, StatusMap.S, NewParentArray(new uint[] { 0, 0, 0x07 }, new uint[] { 0x01, 0x02, 0x02 }), Use.Used,
                            "Pres 2 outside Limit (AL-14)", "Module-2: Input pressure is outside measurement range limit of capsule.(AL-14)\n[Action]: Check input or replace capsule when necessary.  ",
                            "AL-14"));

                //		Byte20		bit7
                ConfigData.Add(new CondensedStatus(20, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));
                #endregion

                #region Byte21
                //Byte21 (42) Internal state  status ( 871 output status )

                //		Byte21		bit0
                ConfigData.Add(new CondensedStatus(21, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte21		bit1
                ConfigData.Add(new CondensedStatus(21, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte21		bit2
                ConfigData.Add(new CondensedStatus(21, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte21		bit3
                ConfigData.Add(new CondensedStatus(21, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte21		bit4
                ConfigData.Add(new CondensedStatus(21, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte21		bit5
                ConfigData.Add(new CondensedStatus(21, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte21		bit6
                ConfigData.Add(new CondensedStatus(21, 0x40, StatusMap.S, NewParentArray(new uint[] { 0, 0x07 }, new uint[] { 0x04, 0x02 }), Use.Used,
                            "Pres 2 over Range (AL-32)", "Module-2: Input pressure exceeds specified range.(AL-32)\n[Action]: Check input and range setting, and change them as needed.",
                            "AL-32"));

                //		Byte21		bit7
                ConfigData.Add(new CondensedStatus(21, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                #endregion

                #region Byte22
                //Byte22 (43) Internal state  status ( 871 output status )

                //[0x13]      xxxxxxx1      Reserved
                //[0x13]      xxxxxx1x      Reserved
                //[0x13]      xxxxx1xx      Lower temperature alarm state of capsule(Module 2) : Capsule temperature exceeds specified threshold.(AL-44)
                //[0x13]      xxxx1xxx      Upper temperature alarm state of capsule(Module 2) : Capsule temperature exceeds specified threshold.(AL-43)
                //[0x13]      xxx1xxxx      Lower pressure alarm state                         : Input pressure exceeds specified threshold.(AL-42)
                //[0x13]      xx1xxxxx      Upper pressure alarm state                         : Input pressure exceeds specified threshold.(AL-41)
                //[0x13]      x1xxxxxx      Reserved
                 //[0x13]      1xxxxxxx      Reserved

                //		Byte22		bit0
                ConfigData.Add(new CondensedStatus(22, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte22		bit1
                ConfigData.Add(new CondensedStatus(22, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte22		bit2
                ConfigData.Add(new CondensedStatus(22, 0x04, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Temp 2 Low Alarm (AL-44)", "Module-2: Capsule temperature exceeds specified threshold.(AL-44)\n[Action]: Check input.",
                            "AL-44"));

                //		Byte22		bit3
                ConfigData.Add(new CondensedStatus(22, 0x08, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Temp 2 High Alarm (AL-43)", "Module-2: Capsule temperature exceeds specified threshold.(AL-43)\n[Action]: Check input.",
                            "AL-43"));

                //		Byte22		bit4
                ConfigData.Add(new CondensedStatus(22, 0x10, StatusMap.NoEffect, NewParentArray(), Use.Used,
                             "Pres 2 Low Alarm (AL-42)", "Module-2: Input pressure exceeds specified threshold.(AL-42)\n[Action]: Check input.",
                             "AL-42"));

                //		Byte22		bit5
                ConfigData.Add(new CondensedStatus(22, 0x20, StatusMap.NoEffect, NewParentArray(), Use.Used,
                            "Pres 2 High Alarm (AL-41)", "Module-2: Input pressure exceeds specified threshold.(AL-41)\n[Action]: Check input.",
                            "AL-41"));

                //		Byte22		bit6
                ConfigData.Add(new CondensedStatus(22, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte22		bit7
                ConfigData.Add(new CondensedStatus(22, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                #endregion

                #region Byte23

                //		Byte23		bit0
                ConfigData.Add(new CondensedStatus(23, 0x01, StatusMap.C, NewParentArray(), Use.Used,
                            "Illegal Pres 2 Span (AL-56)", "Module-2: Specified value is outside of setting range.(AL-56)\n[Action]: Check settings and change them as needed.",
                            "AL-56"));

                //		Byte23		bit1
                ConfigData.Add(new CondensedStatus(23, 0x02, StatusMap.C, NewParentArray(), Use.Used,
                            "Illegal Pres 2 URV (AL-56)", "Module-2: Specified value is outside of setting range.(AL-56)\n[Action]: Check settings and change them as needed.",
                            "AL-56"));

                //		Byte23		bit2
                ConfigData.Add(new CondensedStatus(23, 0x04, StatusMap.C, NewParentArray(), Use.Used,
                            "Illegal Pres 2 LRV (AL-56)", "Module-2: Specified value is outside of setting range.(AL-56)\n[Action]: Check settings and change them as needed.",
                            "AL-56"));

                //		Byte23		bit3
                ConfigData.Add(new CondensedStatus(23, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte23		bit4
                ConfigData.Add(new CondensedStatus(23, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte23		bit5
                ConfigData.Add(new CondensedStatus(23, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte23		bit6
                ConfigData.Add(new CondensedStatus(23, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte23		bit7
                ConfigData.Add(new CondensedStatus(23, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                #endregion

                #region Byte24

                //		Byte24		bit0
                ConfigData.Add(new CondensedStatus(24, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte24		bit1
                ConfigData.Add(new CondensedStatus(24, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "", "Dev. Sts bit0"));

                //		Byte24		bit2
                ConfigData.Add(new CondensedStatus(24, 0x04, StatusMap.C, NewParentArray(new uint[] { 0 }, new uint[] { 0x08 }), Use.Used,
                            "Pres 2 Fixed Mode", "Module-2: Under pressure and temperature fix mode.\n[Action]: Check fixed value mode.",""));

                //		Byte24		bit3
                ConfigData.Add(new CondensedStatus(24, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte24		bit4
                ConfigData.Add(new CondensedStatus(24, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte24		bit5
                ConfigData.Add(new CondensedStatus(24, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "", "Dev. Sts bit0"));

                //		Byte24		bit6
                ConfigData.Add(new CondensedStatus(24, 0x40, StatusMap.C, NewParentArray(), Use.Used,
                            "Pres 2 Zero Trim Err (AL-57)", "Module-2: Specified value is outside of setting range.(AL-57)\n[Action]: Adjust settings and change them as needed.",
                            "AL-57"));

                //		Byte24		bit7
                ConfigData.Add(new CondensedStatus(24, 0x80, StatusMap.C, NewParentArray(), Use.Used,
                            "Pres 2 Span Trim Err (AL-57)", "Module-2: Specified value is outside of setting range.(AL-57)\n[Action]: Adjust settings and change them as needed.",
                            "AL-57"));

                #endregion

                #region Byte25

                //		Byte25		bit0
                ConfigData.Add(new CondensedStatus(25, 0x01, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Reserved", "Dev. Sts bit0"));

                //		Byte25		bit1
                ConfigData.Add(new CondensedStatus(25, 0x02, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Reserved", "Dev. Sts bit0"));

                //		Byte25		bit2
                ConfigData.Add(new CondensedStatus(25, 0x04, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "Reserved", "Dev. Sts bit0"));

                //		Byte25		bit3
                ConfigData.Add(new CondensedStatus(25, 0x08, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "Reserved", "Dev. Sts bit0"));

                //		Byte25		bit4
                ConfigData.Add(new CondensedStatus(25, 0x10, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                            "Reserved", "Dev. Sts bit0"));

                //		Byte25		bit5
                ConfigData.Add(new CondensedStatus(25, 0x20, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Reserved", "Dev. Sts bit0"));

                //		Byte25		bit6
                ConfigData.Add(new CondensedStatus(25, 0x40, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Reserved", "Dev. Sts bit0"));

                //		Byte25		bit7
                ConfigData.Add(new CondensedStatus(25, 0x80, StatusMap.NotDefined, NewParentArray(), Use.NotUsed,
                             "Reserved", "Dev. Sts bit0"));
                #endregion
        }
            #endregion

        #region Public Members
        #region 374
        /// <summary>
        /// The status table in the order the constructor added it, which is byte first and then
        /// bit. Until a caller changes it, the row for byte b, bit k sits at index b * 8 + k, and
        /// the mask for bit k is 1 shifted left by k. For example, byte 17 bit 2 (mask 0x04, "A
        /// Blocking (AL-89)") is at 17 * 8 + 2 = 138, and the last row, byte 25 bit 7, is at 207.
        /// </summary>
        public ObservableCollection<CondensedStatus> ConfigData
        {

            // There is no setter, so the collection object cannot be swapped. Any change must go
            // through the collection's own members such as Add, Remove or its indexer, and
            // ObservableCollection raises CollectionChanged for each of these so attached
            // listeners hear about it.
            get
            {
                // Returns the field itself rather than a copy. Every caller therefore works on the
                // same live collection, and an edit made through one reference shows up for all
                // others, which also moves the b * 8 + k indices if rows are inserted or removed.
                return this.configData;
            }
        }

        /// <summary>
        /// Names of the device variables whose values go with the status table. As seeded, every
        /// key equals its value. Because the property can be assigned, callers must not assume
        /// these are the five names from CreateVariableList once other code has had the instance.
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            // Returns the current dictionary reference. That is the one seeded in the constructor
            // unless the setter has since replaced it.
            get
            {
                // Returns the stored reference without copying, so adding or removing entries
                // through the result changes the model's own map.
                return variableList;
            }
            // Assignment swaps the whole map rather than merging into it. A new dictionary
            // replaces all five seeded entries, and any entries it lacks are simply gone from the
            // model.
            set
            {
                // Stores the value as given, with no null check. Assigning null makes later reads
                // of VariableList return null.
                this.variableList = value;
            }
        }

        /// <summary>
        /// Names of the unit variables that go with the device variables. As seeded, every key
        /// equals its value. There are four unit names for five value names, because temperature
        /// has a single units entry while there are two temperature value entries.
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            // Returns the current dictionary, either the one seeded by CreateVariableList or
            // whatever the setter last stored.
            get
            {
                // Returns the stored reference itself, so edits through it change the model's own
                // map and are seen by every other reader.
                return preReadVariableList;
            }
            // The setter replaces the whole unit map, the same way VariableList does. Nothing
            // keeps the two maps in step, so replacing one leaves the other as it was.
            set
            {
                // Stores the given reference unchecked. Null is accepted here and then returned by
                // the getter.
                this.preReadVariableList = value;
            }
        }
        #endregion

        /// <summary>
        /// Gives access to the externally supplied communication data list. The getter returns null
        /// until the setter has run once, because no other code in this class assigns commDataList.
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            // Returns commDataList as stored, which may be null on a fresh instance.
            get
            {
                // Returns the same reference the setter received, with no defensive copy.
                return this.commDataList;
            }
            // The only place commDataList is written. Whatever is passed here, including null, is
            // what the getter returns next.
            set
            {
                // Keeps the caller's list reference, so later changes the caller makes to that
                // list are visible through CommDataList.
                this.commDataList = value;
            }
        }


        /// <summary>
        /// Communication settings object for this model. The constructor reaches it through this
        /// getter to set IsBasedOnFCGSample to false before any status rows are built.
        /// </summary>
        public CondensedStatusCommunicationSetting CommunicationSetting
        {
            // Returns the current settings object. That is the one built by the field initializer
            // unless the setter has replaced it.
            get
            {
                // Returns the reference rather than a copy, so flags changed on the result change
                // the model's settings directly.
                return this.communicationSetting;
            }
            // Replacing the object discards the original instance, including the
            // IsBasedOnFCGSample value the constructor set on it.
            set
            {
                // Stores the given reference with no null check. After assigning null, reading
                // CommunicationSetting returns null.
                this.communicationSetting = value;
            }
        }
        #endregion
        #region 374
        /// <summary>
        /// Seeds both name maps with fixed names, each mapped to itself. Dictionary.Add throws
        /// ArgumentException when a key is already present. This method therefore relies on running
        /// once, on the empty dictionaries made by the field initializers, which is how the
        /// constructor calls it. A second call on the same instance would throw at "dp_value".
        /// </summary>
        private void CreateVariableList()
        {
            // The first of five device variable keys. Each key and value is the same string, so
            // code that looks up a name and reads back its value gets that same name.
            variableList.Add("dp_value", "dp_value");
            // Value key for module 1 pressure. The unit key that goes with it is spelled
            // "pressure1_units", not "pres1_units", so the two maps do not share one naming
            // pattern.
            variableList.Add("pres1_value", "pres1_value");
            // Value key for module 2 pressure. Its unit key is "pressure2_units".
            variableList.Add("pres2_value", "pres2_value");
            // There are two temperature value keys, this one and "temperature2_value", but only
            // one unit key, "temperature_units", in the second map.
            variableList.Add("temperature1_value", "temperature1_value");
            // The last of the five value keys. The five keys are distinct, so none of these Add
            // calls can hit a duplicate.
            variableList.Add("temperature2_value", "temperature2_value");

            // The first of four unit keys, each mapped to itself. These go into
            // preReadVariableList rather than variableList, so the two groups can be read or
            // replaced on their own.
            preReadVariableList.Add("dp_units", "dp_units");
            // Unit key for module 1 pressure. Lookups are case-sensitive and exact, so this
            // spelling has to match whatever name is looked up.
            preReadVariableList.Add("pressure1_units", "pressure1_units");
            // Unit key for module 2 pressure, spelled the same way as the module 1 unit key.
            preReadVariableList.Add("pressure2_units", "pressure2_units");
            // A single temperature unit key stands alongside the two temperature value keys in
            // variableList.
            preReadVariableList.Add("temperature_units", "temperature_units");
        }
        #endregion
    }
}
