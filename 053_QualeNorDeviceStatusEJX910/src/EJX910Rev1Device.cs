/*
 * Defines one device type by filling the definition tables inherited from FFDevice: diagnostic bit
 * entries grouped by category, the status parameters those entries name, the process values with
 * their unit sources, and an empty unit-variable set. Diagnostic entries link to status-value
 * entries only through the parameter name string. Every "DEVICE_STATUS_n" used in a diagnostic
 * must therefore also be listed in LoadStatusValuesDefine, and here DEVICE_STATUS_1 through
 * DEVICE_STATUS_8 all are. Each Load override assigns a fresh collection before adding to it, so
 * running one again replaces its table instead of appending duplicates.
 */
using QualeNor.DeviceStatus.Model.FF;
using System;
using System.Collections.Generic;

namespace QualeNor.DeviceStatus.EJX910
{
    /// <summary>
    /// The class holds no fields of its own. All of its behaviour comes from the four overrides,
    /// which only fill tables declared in FFDevice; any reading or evaluation of those tables
    /// happens outside this class.
    /// </summary>
    public class EJX910Rev1Device : FFDevice
    {
        /// <summary>
        /// The constructor does no setup. None of the tables exist until the matching Load override
        /// has run.
        /// </summary>
        public EJX910Rev1Device() { }

        /// <summary>
        /// Builds a map from category name to the diagnostic entries shown under it. Across all
        /// five categories, no parameter-and-mask pair appears twice, so a set bit matches at most
        /// one entry. A single parameter can still feed several categories. For example,
        /// DEVICE_STATUS_4 supplies the two RB/Sensor TB mode bits in Configuration(Mandatory), the
        /// AI and Flow TB O/S bits in Configuration(Optional) and the Hi Hi/Lo Lo alarm bits in
        /// Others.
        /// </summary>
        protected override void LoadDiagnosticListDefine()
        {
            // Assigning a new dictionary discards any earlier contents. Dictionary.Add throws
            // ArgumentException on a repeated key, so each category name below must stay distinct,
            // or the method fails partway with the later categories not added.
            DefinedDiagnosticItems = new Dictionary<string, List<DiagnosticItemDefine>>();

            // Hardware Failure
            {
                // Each entry gives the status parameter name, a single-bit mask within it, the
                // display label, the alarm code, the message and the severity. Several bits share
                // one alarm code (AL-01 covers seven bits), so the code does not identify an
                // entry; the parameter and mask together do. Every hardware entry is Error, while
                // all other categories use Warn. A literal such as 0x80000000 does not fit an
                // int, so C# gives it the type uint.
                DefinedDiagnosticItems.Add("Hardware Failure",
                    new List<DiagnosticItemDefine>()
                    {
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x80000000, "Pressure Sensor Failure 1 (AL-01)", "AL-01", "Pressure Sensor problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x40000000, "Pressure Sensor Failure 2 (AL-01)", "AL-01", "Pressure Sensor problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x20000000, "Pressure Sensor Failure 3 (AL-01)", "AL-01", "Pressure Sensor problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x10000000, "Pressure Sensor Failure 4 (AL-01)", "AL-01", "Pressure Sensor problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x8000000, "Capsule Temp Sensor Failure (AL-01)", "AL-01", "Capsule Temperature Sensor problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x4000000, "Capsule EEPROM Failure 1 (AL-01)", "AL-01", "Capsule memory problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x2000000, "Capsule EEPROM Failure 2 (AL-01)", "AL-01", "Capsule memory problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x800000, "Amp Temp Sensor Failure (AL-02)", "AL-02", "Amplifier Temperature Sensor problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x400000, "Amp EEPROM Failure 1 (AL-02)", "AL-02", "Amplifier memory problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x200000, "Amp EEPROM Failure 2 (AL-02)", "AL-02", "Amplifier memory problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x100000, "CPU Board Failure 1 (AL-02)", "AL-02", "Amplifier problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x80000, "CPU Board Failure 2 (AL-02)", "AL-02", "Amplifier problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x40000, "CPU Board Failure 3 (AL-02)", "AL-02", "Amplifier problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x20000, "CPU Board Failure 4 (AL-02)", "AL-02", "Amplifier problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x8000, "CPU Board Failure 5 (AL-02)", "AL-02", "Amplifier problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x4000, "CPU Board Failure 6 (AL-02)", "AL-02", "Amplifier problem", Category.Error),
                        new DiagnosticItemDefine("DEVICE_STATUS_2", 0x800, "External Temp Sensor Failure (AL-03)", "AL-03", "External temperature sensor disconnection", Category.Error)
                    });
            }

            // "Transducer Status"
            {
                // The first six entries come from the upper five bits of DEVICE_STATUS_3 plus
                // 0x8000. The last six use the top six bits of DEVICE_STATUS_5, taken in span/zero
                // pairs that share one code. For example, 0x80000000 (span) and 0x40000000 (zero)
                // are both AL-50. The lower DEVICE_STATUS_3 bits 0x4000 down to 0x400 belong to
                // the AI Non-Scheduled entries in Configuration(Optional), not to this category.
                // Literals such as 0x8000000 and 0x08000000 are the same value, so the differing
                // zero padding across categories carries no meaning.
                DefinedDiagnosticItems.Add("Transducer Status",
                    new List<DiagnosticItemDefine>()
                    {
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x80000000, "Diff Pressure outside Range Limit (AL-10)", "AL-10", "Input Pressure is outside measurement range limit of capsule", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x40000000, "Static Pressure outside Range Limit (AL-11)", "AL-11", "Static Pressure exceeds limit", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x20000000, "Capsule Temp outside Range Limit (AL-12)", "AL-12", "Capsule Temperature is out of range", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x10000000, "Amp Temp outside Range Limit (AL-13)", "AL-13", "Amplifier Temperature is out of range", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x8000000, "External Temp outside Range Limit (AL-14)", "AL-14", "External temperature is out of range", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x8000, "The execution of AI1 is not ready (AL-20)", "AL-20", "AI1 is not ready", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_5", 0x80000000, "Diff Pressure Span Trim Error (AL-50)", "AL-50", "Trimming range error for differential pressure span", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_5", 0x40000000, "Diff Pressure Zero Trim Error (AL-50)", "AL-50", "Trimming range error for differential pressure zero", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_5", 0x20000000, "Static Pressure Span Trim Error (AL-51)", "AL-51", "Trimming range error for static pressure span", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_5", 0x10000000, "Static Pressure Zero Trim Error (AL-51)", "AL-51", "Trimming range error for static pressure zero", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_5", 0x8000000, "External Temp Span Trim Error (AL-52)", "AL-52", "Trimming range error for external temperature span", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_5", 0x4000000, "External Temp Zero Trim Error (AL-52)", "AL-52", "Trimming range error for external temperature zero", Category.Warn)
                    });
            }

            // "Configuration(Mandatory)"
            {
                // This category holds two bits of DEVICE_STATUS_4 (0x8000 and 0x4000) and the top
                // bit of DEVICE_STATUS_7. The remaining DEVICE_STATUS_7 bits, 0x40000000 down to
                // 0x00800000, are listed under Configuration(Optional) for the Flow TB entries.
                DefinedDiagnosticItems.Add("Configuration(Mandatory)",
                    new List<DiagnosticItemDefine>()
                    {
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00008000, "RB in O/S mode (AL-40)", "AL-40", "Resource Block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00004000, "Sensor TB in O/S mode (AL-41)", "AL-41", "Sensor TB is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_7", 0x80000000, "Sensor TB Simulation Active (AL-80)", "AL-80", "Simulation function of Sensor TB is active", Category.Warn)
                    });
            }
            // "Configuration(Optional)"
            {
                // The AI entries follow a fixed stride: block n uses each first-block mask shifted
                // right by n-1 bits. O/S starts at DEVICE_STATUS_4 0x800, MAN at DEVICE_STATUS_8
                // 0x04000000, Non-Scheduled at DEVICE_STATUS_3 0x4000 and Simulate at
                // DEVICE_STATUS_8 0x80000000. Traced for AI3 (shift 2), that gives 0x200,
                // 0x01000000, 0x1000 and 0x20000000, matching its four lines. The Sim.enable entry
                // is the only one in the file with an empty alarm code and no code in its label.
                // The two LCD entries use the lowest bits of DEVICE_STATUS_6 and share AL-79.
                DefinedDiagnosticItems.Add("Configuration(Optional)",
                    new List<DiagnosticItemDefine>()
                    {
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000800, "AI1 in O/S mode (AL-43)", "AL-43", "AI1 block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_8", 0x04000000, "AI1 in MAN mode (AL-95)", "AL-95", "AI1 block is in MAN mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00004000, "AI1 Non-Scheduled (AL-21)", "AL-21", "AI1 block is not scheduled", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_8", 0x80000000, "AI1 in Simulate active (AL-90)", "AL-90", "Simulation function of AI1 block is active", Category.Warn),

                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000400, "AI2 in O/S mode (AL-44)", "AL-44", "AI2 block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_8", 0x02000000, "AI2 in MAN mode (AL-96)", "AL-96", "AI2 block is in MAN mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00002000, "AI2 Non-Scheduled (AL-22)", "AL-22", "AI2 block is not scheduled", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_8", 0x40000000, "AI2 in Simulate active (AL-91)", "AL-91", "Simulation function of AI2 block is active", Category.Warn),

                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000200, "AI3 in O/S mode (AL-45)", "AL-45", "AI3 block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_8", 0x01000000, "AI3 in MAN mode (AL-97)", "AL-97", "AI3 block is in MAN mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00001000, "AI3 Non-Scheduled (AL-23)", "AL-23", "AI3 block is not scheduled", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_8", 0x20000000, "AI3 in Simulate active (AL-92)", "AL-92", "Simulation function of AI3 block is active", Category.Warn),

                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000100, "AI4 in O/S mode (AL-46)", "AL-46", "AI4 block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_8", 0x00800000, "AI4 in MAN mode (AL-98)", "AL-98", "AI4 block is in MAN mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00000800, "AI4 Non-Scheduled (AL-24)", "AL-24", "AI4 block is not scheduled", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_8", 0x10000000, "AI4 in Simulate active (AL-93)", "AL-93", "Simulation function of AI4 block is active", Category.Warn),

                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00000080, "AI5 in O/S mode (AL-47)", "AL-47", "AI5 block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_8", 0x00400000, "AI5 in MAN mode (AL-99)", "AL-99", "AI5 block is in MAN mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_3", 0x00000400, "AI5 Non-Scheduled (AL-25)", "AL-25", "AI5 block is not scheduled", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_8", 0x08000000, "AI5 in Simulate active (AL-94)", "AL-94", "Simulation function of AI5 block is active", Category.Warn),

                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x00000001, "LCD Display Config Error (AL-79)", "AL-79", "Specified settings for Display do not meet the conditions.", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x00000002, "LCD Display Outside Range Limit (AL-79)", "AL-79", "Displayed value exceeds limit", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00001000, "Flow TB in O/S mode (AL-42)", "AL-42", "FLOW TB is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_7", 0x40000000, "Flow TB Configuration Error (AL-81)", "AL-81", "Configuration error occurs in Flow TB", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_7", 0x20000000, "Flow TB Algorithm Error 1 (AL-82)", "AL-82", "Configuration error", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_7", 0x10000000, "Flow TB Algorithm Error 2 (AL-82)", "AL-82", "Configuration error", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_7", 0x08000000, "Flow TB Algorithm Error 3 (AL-82)", "AL-82", "Configuration error", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_7", 0x04000000, "Flow TB Algorithm Error 4 (AL-82)", "AL-82", "Configuration error", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_7", 0x02000000, "Flow TB Algorithm Error 5 (AL-82)", "AL-82", "Configuration error", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_7", 0x01000000, "Flow TB Algorithm Error 6 (AL-82)", "AL-82", "Configuration error", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_7", 0x00800000, "Flow TB Check Sum Error (AL-83)", "AL-83", "Precise flow setting CHECK SUM error", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_1", 0x00800000, "Sim.enable Jmpr On", "", "SIMULATE_ENABLE switch is ON.", Category.Warn)
                    });
            }

            // "Others"
            {
                // The first part packs five blocks (PID, SC, IT, IS, AR) into DEVICE_STATUS_6,
                // three adjacent bits per block in the order O/S, MAN, Non-Scheduled. The bits run
                // from 0x80000000 down to 0x00020000, and each block's three bits share one code,
                // AL-70 through AL-74. The second part uses DEVICE_STATUS_4 with one Hi Hi/Lo Lo
                // pair per block, starting at bit 0x80000000 shifted right by 2(n-1). For AI5 that
                // is a shift of 8, giving 0x00800000 and 0x00400000, and PID takes the next pair,
                // 0x00200000 and 0x00100000.
                DefinedDiagnosticItems.Add("Others",
                    new List<DiagnosticItemDefine>()
                    {
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x80000000, "PID in O/S mode (AL-70)", "AL-70", "PID block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x40000000, "PID in MAN mode (AL-70)", "AL-70", "PID block is in MAN mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x20000000, "PID Non-Schduled (AL-70)", "AL-70", "PID block is not Scheduled", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x10000000, "SC in O/S mode (AL-71)", "AL-71", "SC block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x08000000, "SC in MAN mode (AL-71)", "AL-71", "SC block is in MAN mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x04000000, "SC Non-Schduled (AL-71)", "AL-71", "SC block is not scheduled", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x02000000, "IT in O/S mode (AL-72)", "AL-72", "IT block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x01000000, "IT in MAN mode (AL-72)", "AL-72", "IT block is in MAN mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x00800000, "IT Non-Schduled (AL-72)", "AL-72", "IT block is not scheduled", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x00400000, "IS in O/S mode (AL-73)", "AL-73", "IS block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x00200000, "IS in MAN mode (AL-73)", "AL-73", "IS block is in MAN mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x00100000, "IS Non-Schduled (AL-73)", "AL-73", "IS block is not scheduled", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x00080000, "AR in O/S mode (AL-74)", "AL-74", "AR block is in O/S mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x00040000, "AR in MAN mode (AL-74)", "AL-74", "AR block is in MAN mode", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_6", 0x00020000, "AR Non-Schduled (AL-74)", "AL-74", "AR block is not scheduled", Category.Warn),

                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x80000000, "AI1 Hi Hi Alarm occurs (AL-30)", "AL-30", "Hi_Hi Alarm occurs in AI1 Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x40000000, "AI1 Lo Lo Alarm occurs (AL-30)", "AL-30", "Lo_Lo Alarm occurs in AI1 Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x20000000, "AI2 Hi Hi Alarm occurs (AL-31)", "AL-31", "Hi_Hi Alarm occurs in AI2 Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x10000000, "AI2 Lo Lo Alarm occurs (AL-31)", "AL-31", "Lo_Lo Alarm occurs in AI2 Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x08000000, "AI3 Hi Hi Alarm occurs (AL-32)", "AL-32", "Hi_Hi Alarm occurs in AI3 Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x04000000, "AI3 Lo Lo Alarm occurs (AL-32)", "AL-32", "Lo_Lo Alarm occurs in AI3 Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x02000000, "AI4 Hi Hi Alarm occurs (AL-33)", "AL-33", "Hi_Hi Alarm occurs in AI4 Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x01000000, "AI4 Lo Lo Alarm occurs (AL-33)", "AL-33", "Lo_Lo Alarm occurs in AI4 Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00800000, "AI5 Hi Hi Alarm occurs (AL-34)", "AL-34", "Hi_Hi Alarm occurs in AI5 Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00400000, "AI5 Lo Lo Alarm occurs (AL-34)", "AL-34", "Lo_Lo Alarm occurs in AI5 Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00200000, "PID Hi Hi Alarm occurs (AL-35)", "AL-35", "Hi_Hi Alarm occurs in PID Function block", Category.Warn),
                        new DiagnosticItemDefine("DEVICE_STATUS_4", 0x00100000, "PID Lo Lo Alarm occurs (AL-35)", "AL-35", "Lo_Lo Alarm occurs in PID Function block", Category.Warn)
                    });
            }
        }

        // DEVICE_STATUS
        protected override void LoadStatusValuesDefine()
        {
            // A fresh list replaces any earlier one. Each entry repeats the parameter name as its
            // first and third arguments and uses the same "RS" block string and empty last
            // argument. The first argument is the string the diagnostic entries above use to refer
            // to it.
            DefinedStatusValues = new List<StatusValueDefine>();

            // In the diagnostic table, DEVICE_STATUS_1 is referenced only by the Sim.enable entry
            // at mask 0x00800000.
            DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_1", "RS", "DEVICE_STATUS_1", ""));
            // DEVICE_STATUS_2 feeds only the Hardware Failure category, the sole category whose
            // entries are Error.
            DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_2", "RS", "DEVICE_STATUS_2", ""));
            DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_3", "RS", "DEVICE_STATUS_3", ""));
            DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_4", "RS", "DEVICE_STATUS_4", ""));
            // DEVICE_STATUS_5 feeds only the six trim-error entries in Transducer Status.
            DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_5", "RS", "DEVICE_STATUS_5", ""));
            DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_6", "RS", "DEVICE_STATUS_6", ""));
            DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_7", "RS", "DEVICE_STATUS_7", ""));
            // DEVICE_STATUS_8 carries the AI MAN and Simulate bits. Removing this entry would
            // leave ten diagnostic entries naming a parameter absent from this list.
            DefinedStatusValues.Add(new StatusValueDefine("DEVICE_STATUS_8", "RS", "DEVICE_STATUS_8", ""));
        }

        /// <summary>
        /// Each entry pairs a display label with the block, parameter and element to read, then a
        /// second block/parameter/element triple for the unit. That is followed by a unit type, a
        /// value type and the unit's value type. Two shapes occur here: the five AI outputs leave
        /// the unit triple empty with TUnitType.NONE and VALTYPE_OBJECT, while the transducer-block
        /// entries fill it with TUnitType.PARREF and VALTYPE_UINT16. All values are VALTYPE_SINGLE.
        /// </summary>
        protected override void LoadProcessVariablesDefine()
        {
            #region instance variables

            // Assigning a new list discards any earlier entries. The five AI lines differ only in
            // the block name and label, and each reads element VALUE of its block's OUT parameter.
            DefinedVariables = new List<ProcessVariableDefine>();

            // Ai1
            DefinedVariables.Add(new ProcessVariableDefine("AI1 - Output.Value", "", "AI1", "OUT", "VALUE", "", "", "", "", TUnitType.NONE, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_OBJECT));

            // Ai2
            DefinedVariables.Add(new ProcessVariableDefine("AI2 - Output.Value", "", "AI2", "OUT", "VALUE", "", "", "", "", TUnitType.NONE, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_OBJECT));

            // Ai3
            DefinedVariables.Add(new ProcessVariableDefine("AI3 - Output.Value", "", "AI3", "OUT", "VALUE", "", "", "", "", TUnitType.NONE, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_OBJECT));

            // Ai4
            DefinedVariables.Add(new ProcessVariableDefine("AI4 - Output.Value", "", "AI4", "OUT", "VALUE", "", "", "", "", TUnitType.NONE, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_OBJECT));

            // Ai5
            DefinedVariables.Add(new ProcessVariableDefine("AI5 - Output.Value", "", "AI5", "OUT", "VALUE", "", "", "", "", TUnitType.NONE, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_OBJECT));

            // Sensor TransducerBlock
            DefinedVariables.Add(new ProcessVariableDefine("STB - Pressure.Value", "", "STB", "PRIMARY_VALUE", "VALUE", "", "STB", "PRIMARY_VALUE_RANGE", "UNITS_INDEX", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));
            // The secondary and tertiary values both take their unit from SP_VALUE_RANGE, so the
            // high and low connector readings always share one unit. The primary value uses
            // PRIMARY_VALUE_RANGE instead. All STB unit references read element UNITS_INDEX of
            // their range parameter.
            DefinedVariables.Add(new ProcessVariableDefine("STB - Static Pres High Connector.Value", "", "STB", "SECONDARY_VALUE", "VALUE", "", "STB", "SP_VALUE_RANGE", "UNITS_INDEX", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));
            DefinedVariables.Add(new ProcessVariableDefine("STB - Static Pres Low Connector.Value", "", "STB", "TERTIARY_VALUE", "VALUE", "", "STB", "SP_VALUE_RANGE", "UNITS_INDEX", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));
            // The three temperature entries each name their own range parameter. A unit change on
            // one, such as EXT_TEMP_RANGE, affects only that value's unit lookup.
            DefinedVariables.Add(new ProcessVariableDefine("STB - Ext Temp.Value", "", "STB", "EXT_TEMP_VAL", "VALUE", "", "STB", "EXT_TEMP_RANGE", "UNITS_INDEX", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));
            DefinedVariables.Add(new ProcessVariableDefine("STB - Cap Temp.Value", "", "STB", "CAP_TEMP_VAL", "VALUE", "", "STB", "CAP_TEMP_RANGE", "UNITS_INDEX", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));
            // The Flow TB entry that follows differs from the STB pattern. Its unit comes from
            // FLOW_VALUE_UNIT with an empty element name instead of a range parameter's
            // UNITS_INDEX.
            DefinedVariables.Add(new ProcessVariableDefine("STB - Amp Temp.Value", "", "STB", "AMP_TEMP_VAL", "VALUE", "", "STB", "AMP_TEMP_RANGE", "UNITS_INDEX", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));

            // Flow TransducerBlock
            DefinedVariables.Add(new ProcessVariableDefine("FTB - Flow.Value", "", "FTB", "FLOW_VALUE", "VALUE", "", "FTB", "FLOW_VALUE_UNIT", "", TUnitType.PARREF, TValueType.VALTYPE_SINGLE, TValueType.VALTYPE_UINT16));
            #endregion
        }

        /// <summary>
        /// The body neither fills a table nor calls the base implementation, so nothing is loaded
        /// through this override. The STB and FTB entries above carry their unit references inside
        /// their own definitions.
        /// </summary>
        protected override void LoadUnitVariableDefine() { }
    }
}
