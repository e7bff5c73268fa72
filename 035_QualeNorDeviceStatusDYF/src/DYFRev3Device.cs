/*
 * Describes one fieldbus device model for the status viewer by filling the tables its FFDevice
 * base class holds: grouped diagnostic alarms, the raw status words they are read from, and the
 * process variables to display with their units. LoadStatusValuesDefine registers five words,
 * DEVICE_STATUS_1 to DEVICE_STATUS_5, all from the RS block, and every diagnostic entry names one
 * of them together with a one-bit mask. LoadProcessVariablesDefine pairs each displayed value with
 * the block parameter that holds its unit. Each Load method assigns a new collection before adding
 * to it, so calling it again rebuilds the definitions rather than appending to old ones.
 */
using System;
using System.Collections.Generic;
using QualeNor.DeviceStatus.Model;
using QualeNor.DeviceStatus.Model.FF;

namespace QualeNor.DeviceStatus.DYF
{
    /// <summary>
    /// This class reads nothing from the device itself; it only builds the definition collections
    /// inherited from FFDevice.
    /// </summary>
    public class DYFRev3Device : QualeNor.DeviceStatus.Model.FF.FFDevice
    {
        /// <summary>
        /// Builds five titled groups keyed by title, and Dictionary.Add throws ArgumentException on
        /// a repeated key, so each title must stay distinct. Group membership follows the alarm's
        /// meaning, not its status word: one group can mix words, and one word feeds several
        /// groups.
        /// </summary>
        protected override void LoadDiagnosticListDefine()
        {
            // A fresh dictionary discards any earlier definitions before the groups are added.
            this.DefinedDiagnosticItems = new Dictionary<string, List<DiagnosticItemDefine>>();

            //1.装置通知的诊断项目
            string title1 = "Hardware Failure";
            // Arguments in order: status word name, bit mask, display name, alarm code,
            // description, category. Every mask in this method has exactly one bit set, and no two
            // entries share the same word and mask; for example AL-01 tests 0x00000001 of
            // DEVICE_STATUS_2 while AL-04 tests 0x00080000 of DEVICE_STATUS_1.
            List<DiagnosticItemDefine> diagnosticDefines1 = new List<DiagnosticItemDefine>();
            diagnosticDefines1.Add(new DiagnosticItemDefine("DEVICE_STATUS_2", 0x00000001, "AMP. module failure 1 (AL-01)", "AL-01", "The EEPROM(S) is faulty.", Category.Error));
            diagnosticDefines1.Add(new DiagnosticItemDefine("DEVICE_STATUS_2", 0x00000002, "COM. circuit failure 1 (AL-02)", "AL-02", "The fieldbus communication circuit in the amplifier is faulty(type 1 error).", Category.Error));
            diagnosticDefines1.Add(new DiagnosticItemDefine("DEVICE_STATUS_2", 0x00000004, "COM. circuit failure 2 (AL-03)", "AL-03", "The fieldbus communication circuit in the amplifier is faulty(type 2 error).", Category.Error));
            // AL-04 is the one Hardware Failure entry read from DEVICE_STATUS_1 rather than
            // DEVICE_STATUS_2; its bit does not overlap the download, boot, RB and jumper bits
            // defined elsewhere in that word.
            diagnosticDefines1.Add(new DiagnosticItemDefine("DEVICE_STATUS_1", 0x00080000, "AMP. module failure 2 (AL-04)", "AL-04", "The EEPROM(F) is faulty.", Category.Error));
            diagnosticDefines1.Add(new DiagnosticItemDefine("DEVICE_STATUS_2", 0x00000008, "Flow sensor failure (AL-05)", "AL-05", "The flow sensor is faulty.", Category.Error));
            diagnosticDefines1.Add(new DiagnosticItemDefine("DEVICE_STATUS_2", 0x00000010, "Input circuit failure (AL-06)", "AL-06", "The input circuit in the amplifier is faulty.", Category.Error));
            diagnosticDefines1.Add(new DiagnosticItemDefine("DEVICE_STATUS_2", 0x00000020, "Temp. converter failure (AL-07)", "AL-07", "The temperature circuit in the amplifier is faulty.", Category.Error));
            diagnosticDefines1.Add(new DiagnosticItemDefine("DEVICE_STATUS_2", 0x00000040, "Temp. sensor failure (AL-08)", "AL-08", "The temperature sensor is faulty.", Category.Error));

            this.DefinedDiagnosticItems.Add(title1, diagnosticDefines1);

            string title2 = "Transducer Status";
            List<DiagnosticItemDefine> diagnosticDefines2 = new List<DiagnosticItemDefine>();
            // AL-41 to AL-54 take the low bits of DEVICE_STATUS_4 in descending order, 0x80 down
            // to 0x01 with 0x10 unused here, and AL-61 sits above them at 0x100.
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000080, "Flow velocity over range (AL-41)", "AL-41", "Flow velocity overrange", Category.Warn));
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000040, "Flow rate span exceed limit (AL-42)", "AL-42", "The flow rate span setting exceeds the range limit.", Category.Warn));
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000020, "Temp. over range (AL-43)", "AL-43", "Temperature overrange", Category.Warn));
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000008, "Transient vibration (AL-51)", "AL-51", "Transient excessive vibration (transient disturbance)", Category.Warn));
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000004, "High vibration (AL-52)", "AL-52", "Excessive vibration", Category.Warn));
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000002, "Clogging (AL-53)", "AL-53", "Flow anomaly (clogging)", Category.Warn));
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000001, "Fluctuating (AL-54)", "AL-54", "Flow anomaly (excessive output fluctuations)", Category.Warn));
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000100, "Indicator over range (AL-61)", "AL-61", "Indicator overrange", Category.Warn));
            // These three entries have no AL code and pass an empty string in its place; they read
            // bits 0x01000000, 0x02000000 and 0x04000000 of DEVICE_STATUS_1.
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_1", 0x01000000, "Download incomplete", "", "Software download is incomplete.", Category.Warn));
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_1", 0x02000000, "Download failure", "", "Software download failed.", Category.Warn));
            diagnosticDefines2.Add(new DiagnosticItemDefine("DEVICE_STATUS_1", 0x04000000, "Abnormal boot process", "", "Abnormal boot processing was detected at the time of starting.", Category.Warn));

            this.DefinedDiagnosticItems.Add(title2, diagnosticDefines2);

            string title3 = "Configuration(Mandatory)";
            // Mandatory blocks: the RB out-of-service alarm reads bit 0x00400000 of
            // DEVICE_STATUS_1, while the TB and AI1 entries read DEVICE_STATUS_3.
            List<DiagnosticItemDefine> diagnosticDefines3 = new List<DiagnosticItemDefine>();
            // Only Hardware Failure uses Category.Error; every entry from the Transducer Status
            // group onward is Category.Warn.
            diagnosticDefines3.Add(new DiagnosticItemDefine("DEVICE_STATUS_1", 0x00400000, "RB in O/S mode (AL-21)", "AL-21", "The resource block is in O/S mode.", Category.Warn));
            diagnosticDefines3.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x02000000, "TB in O/S mode (AL-22)", "AL-22", "The transducer block is in O/S mode.", Category.Warn));
            diagnosticDefines3.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x01000000, "AI1 in O/S mode (AL-23)", "AL-23", "The AI1 block is in O/S mode.", Category.Warn));
            diagnosticDefines3.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00040000, "AI1 in MAN mode (AL-62)", "AL-62", "The AI1 block is in manual mode.", Category.Warn));
            diagnosticDefines3.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00020000, "AI1 Simulation Active (AL-63)", "AL-63", "Simulation is enabled in the AI1 block.", Category.Warn));
            diagnosticDefines3.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00010000, "AI1 not Scheduled (AL-64)", "AL-64", "The AI1 block is not scheduled.", Category.Warn));

            this.DefinedDiagnosticItems.Add(title3, diagnosticDefines3);

            string title4 = "Configuration(Optional)";
            List<DiagnosticItemDefine> diagnosticDefines4 = new List<DiagnosticItemDefine>();
            // Optional blocks span two words: AI2, DI1 and DI2 use DEVICE_STATUS_3 and AI3 uses
            // DEVICE_STATUS_5. For each block the O/S bit is listed first, then MAN, simulate and
            // not-scheduled as three consecutive descending bits; for example DI1 uses 0x00400000,
            // then 0x400, 0x200 and 0x100.
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00800000, "AI2 in O/S mode (AL-24)", "AL-24", "The AI2 block is in O/S mode.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00004000, "AI2 in Man Mode (AL-65)", "AL-65", "The AI2 block is in manual mode.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00002000, "AI2 Simulate Active (AL-66)", "AL-66", "Simulation is enabled in the AI2 block.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00001000, "AI2 not scheduled (AL-67)", "AL-67", "The AI2 block is not scheduled.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x08000000, "AI3 in O/S mode (AL-28)", "AL-28", "AI3 Block is in O/S mode. ", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00800000, "AI3 in MAN mode (AL-77)", "AL-77", "AI3 Block is in Manual mode.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00400000, "AI3 in simulate active (AL-78)", "AL-78", "AI3 Block is in simulation mode.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00200000, "AI3 not scheduled (AL-79)", "AL-79", "AI3 Block is not scheduled.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00400000, "DI1 in O/S mode (AL-25)", "AL-25", "The DI1 block is in O/S mode.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00000400, "DI1 in MAN mode (AL-68)", "AL-68", "The DI1 block is in manual mode.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00000200, "DI1 in simulate active (AL-69)", "AL-69", "Simulation is enabled in the DI1 block.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00000100, "DI1 not scheduled (AL-70)", "AL-70", "The DI1 block is not scheduled.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00200000, "DI2 in O/S mode (AL-26)", "AL-26", "The DI2 block is in O/S mode.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00000040, "DI2 in MAN mode (AL-71)", "AL-71", "The DI2 block is in manual mode.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00000020, "DI2 in simulate active (AL-72)", "AL-72", "Simulation is enabled in the DI2 block.", Category.Warn));
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00000010, "DI2 not scheduled (AL-73)", "AL-73", "The DI2 block is not scheduled.", Category.Warn));
            // The simulate-jumper entry has no AL code and is read from DEVICE_STATUS_1, unlike
            // the block entries around it.
            diagnosticDefines4.Add(new DiagnosticItemDefine("DEVICE_STATUS_1", 0x00800000, "Simulate enable jumper On", "", "The SIMULATE_ENABLE switch is ON.", Category.Warn));

            this.DefinedDiagnosticItems.Add(title4, diagnosticDefines4);

            string title5 = "Others";
            List<DiagnosticItemDefine> diagnosticDefines5 = new List<DiagnosticItemDefine>();
            // PID, IT and AR block alarms: PID reads DEVICE_STATUS_3 and has only O/S and BYPASS
            // entries, while every IT and AR entry reads DEVICE_STATUS_5.
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00100000, "PID in O/S mode (AL-27)", "AL-27", "The PID block is in O/S mode.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00000004, "PID in BYPASS mode (AL-74)", "AL-74", "The PID block is in BYPASS mode.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x04000000, "IT in O/S mode (AL-29)", "AL-29", "IT Block is in O/S mode.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00080000, "IT in MAN mode (AL-80)", "AL-80", "IT Block is in Manual mode.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00040000, "IT not scheduled (AL-81)", "AL-81", "IT Block is not scheduled.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00020000, "IT Total not saved (AL-82)", "AL-82", "IT Total backup failed. Last IT Output.Value(IT.OUT.Value) could not be saved.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00010000, "IT Conf. Err CLOCK_PER (AL-83)", "AL-83", "IT Clock Period (IT.CLOCK_PER) is smaller than IT Period of Execution(IT.EXECUTION_PERIOD).", Category.Warn));
            // After the AR O/S bit at 0x02000000, AL-84 to AL-93 take consecutive descending bits
            // of DEVICE_STATUS_5, from 0x4000 down to 0x20.
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x02000000, "AR in O/S mode (AL-30)", "AL-30", "AR Block is in O/S mode.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00004000, "AR in MAN mode (AL-84)", "AL-84", "AR Block is in Manual mode.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00002000, "AR not scheduled (AL-85)", "AL-85", "AR Block is not scheduled.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00001000, "AR Conf. Err RANGE_HI/LO (AL-86)", "AL-86", "AR Range High (AR.RANGE_HI) is smaller than AR Range Low (AR.RANGE_LOW).", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00000800, "AR Temp. IN over range (AL-87)", "AL-87", "AR Input1 (AR.IN_1) is over range.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00000400, "AR Press IN over range (AL-88)", "AL-88", "AR Input2 (AR.IN_2) is over range.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00000200, "AR Flow IN not connect (AL-89)", "AL-89", "AR Input (AR.IN) is not connected to the volumetric flow.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00000100, "AR Temp. IN not connect (AL-90)", "AL-90", "AR Input1 (AR.IN_1) is not connected to the temperature.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00000080, "AR Press IN not connect (AL-91)", "AL-91", "AR Input2 (AR.IN_2) is not connected to the pressure.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00000040, "AR Conf. Err Comp.coef. (AL-92)", "AL-92", "AR Compensation Coefficient (AR.AR_FLOW_CONFIG.Element) changed unexpected. Therefore AR Output (AR.OUT.Value) is uncertainty.", Category.Warn));
            diagnosticDefines5.Add(new DiagnosticItemDefine("DEVICE_STATUS_5", 0x00000020, "AR Conf. Err Output unit (AL-93)", "AL-93", "AR Output Range .Units Index (AR.OUT_RANGE.Unit Index) is not selected rightly the corresponding to AR Arithmetic Type (AR.ARITH_TYPE).", Category.Warn));

            this.DefinedDiagnosticItems.Add(title5, diagnosticDefines5);
        }

        /// <summary>
        /// Registers the five status words that the diagnostic masks refer to. Each entry uses the
        /// same string as its name and as the RS block parameter, so every name used in
        /// LoadDiagnosticListDefine has a matching entry here.
        /// </summary>
        protected override void LoadStatusValuesDefine()
        {
            this.DefinedStatusValues = new List<StatusValueDefine>();

            this.DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_1", "RS", "DEVICE_STATUS_1", ""));
            this.DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_2", "RS", "DEVICE_STATUS_2", ""));
            this.DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_3", "RS", "DEVICE_STATUS_3", ""));
            this.DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_4", "RS", "DEVICE_STATUS_4", ""));
            this.DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_5", "RS", "DEVICE_STATUS_5", ""));
            

        }

        /// <summary>
        /// Defines four displayed values. Arguments in order: display name, help text, value block,
        /// parameter and member, an empty string, then the block, parameter and member holding the
        /// unit, the unit reference kind, VALTYPE_SINGLE for the value and VALTYPE_UINT16 for the
        /// unit code.
        /// </summary>
        protected override void LoadProcessVariablesDefine()
        {
            this.DefinedVariables = new List<ProcessVariableDefine>();

            this.DefinedVariables.Add(new ProcessVariableDefine("AI1 - Output.Value", "A numerical quantity entered by a user or calculated by the algorithm.",
                "AI1", "OUT", "VALUE", "", "AI1", "OUT_SCALE", "UNITS_INDEX", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));
            this.DefinedVariables.Add(new ProcessVariableDefine("AI2 - Output.Value", "A numerical quantity entered by a user or calculated by the algorithm.",
                "AI2", "OUT", "VALUE", "", "AI2", "OUT_SCALE", "UNITS_INDEX", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));
            this.DefinedVariables.Add(new ProcessVariableDefine("TB - Primary Value.Value", "A numerical quantity entered by a user or calculated by the algorithm.",
                "TB", "PRIMARY_VALUE", "VALUE", "","TB", "PRIMARY_VALUE_RANGE", "UNITS_INDEX", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));
            // Unlike the other three, the secondary value's unit is a standalone parameter,
            // SECONDARY_VALUE_UNIT, so its unit member is empty instead of UNITS_INDEX inside a
            // range or scale record.
            this.DefinedVariables.Add(new ProcessVariableDefine("TB - Secondary Value.Value", "A numerical quantity entered by a user or calculated by the algorithm.",
                "TB", "SECONDARY_VALUE", "VALUE", "", "TB", "SECONDARY_VALUE_UNIT", "", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));
        }

        /// <summary>
        /// Adds no unit variables; each process variable above already names the parameter that
        /// holds its unit.
        /// </summary>
        protected override void LoadUnitVariableDefine()
        {
        }
    }
}
