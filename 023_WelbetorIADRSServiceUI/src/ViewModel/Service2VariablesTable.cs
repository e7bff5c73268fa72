/*
 * Holds the display tables for a service screen covering two modules: detail device information,
 * internal sensor data, recover counts and a read-memory block, each a dictionary from a short key
 * such as "D-1" or "I-15" to a display variable wrapping a parameter view model. Each table is
 * built on first access and then reused, so the same variable objects are seen by every caller.
 * Incoming parameter values are routed by variable name into every matching entry of all four
 * tables, and each updated entry is asked to refresh its display value. Per-module helpers split
 * the internal table into two blocks of fourteen entries, to list their names or reset their
 * display values.
 */
namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    using global::Welbetor.IA.DRS.Service.Datatypes.Parameter;
    using global::Welbetor.IA.DRS.Service.UI.Resources;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Class for Variable Table of Service2 Screen.
    /// </summary>
    public class Service2VariablesTable
    {
        #region Members
        /// <summary>
        /// Backing cache for DetailDeviceInfos; stays null until the property is first read, which
        /// fills it with keys D-1 to D-34.
        /// </summary>
        private Dictionary<string, ServiceDiaplyVariable> detailDeviceInfos;
        /// <summary>
        /// Backing cache for InternalDatas; filled on first read with I-1 to I-28, whose first and
        /// second fourteen entries GetInternalVarialbes treats as module 1 and module 2.
        /// </summary>
        private Dictionary<string, ServiceDiaplyVariable> internalDatas;
        /// <summary>
        /// Backing cache for RecoverCount, holding R-1 and R-2 once built.
        /// </summary>
        private Dictionary<string, ServiceDiaplyVariable> recoverCount;
        /// <summary>
        /// Backing cache for ReadMemoryVairables, holding M-1 to M-3 once built.
        /// </summary>
        private Dictionary<string, ServiceDiaplyVariable> readMemoryVairables;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the detail device informations.
        /// </summary>
        public Dictionary<string, ServiceDiaplyVariable> DetailDeviceInfos
        {
            // Builds the table once and then returns that same instance, so values written by
            // SetVariablesValue stay on these objects for later reads.
            get
            {
                // Only the first read allocates; later reads skip the initializer and keep any
                // values already set.
                if (this.detailDeviceInfos == null)
                {
                    // Keys D-1 to D-17 describe module 1 and D-18 to D-34 repeat the same
                    // seventeen labels for module 2 with names ending in "2". The display format
                    // and mask given to each parameter view model come straight from this list,
                    // for example Float with ":0.00" or Date with ":d".
                    this.detailDeviceInfos = new Dictionary<string, ServiceDiaplyVariable>()
                    {
                        #region Detail device information for module1
                        { "D-1", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Style No.", name: "style_no", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                        { "D-2", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Serial No.", name: "asc_serial_no", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        { "D-3", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Mftr. Date", name: "mftr_date", displayFormat: DisplayFormats.Date, displayFormatMask: ":d")}},
                        { "D-4", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Extra No.",  name: "extra_no", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        { "D-5", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Cap sn",     name: "cap_sn", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        { "D-6", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Cap date",   name: "cap_date", displayFormat: DisplayFormats.Date, displayFormatMask: ":d")}},
                        { "D-7", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Cap rev",    name: "cap_rev", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                        { "D-8", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Cap info.",  name: "cap_info", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        { "D-9", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Soft rev",   name: "soft_rev", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},

                        {"D-10", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Sens sn",    name: "sens_sn", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        {"D-11", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Sens date",  name: "sens_date", displayFormat: DisplayFormats.Date, displayFormatMask: ":d")}},
                        {"D-12", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Driver sn",  name: "driver_sn", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        {"D-13", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Driver date", name: "driver_date", displayFormat: DisplayFormats.Date, displayFormatMask: ":d")}},
                        {"D-14", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Amp sn",     name: "amp_sn", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        {"D-15", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Amp date",   name: "amp_date", displayFormat: DisplayFormats.Date, displayFormatMask: ":d")}},
                        {"D-16", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Amp rev",    name: "amp_rev", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                        {"D-17", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Amp info.",  name: "amp_info", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        #endregion

                        #region Detail device information for module2
                        {"D-18", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Style No.",   name: "style_no2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                        {"D-19", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Serial No.",  name: "serial_no2", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        {"D-20", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Mftr. Date",  name: "mftr_date2", displayFormat: DisplayFormats.Date, displayFormatMask: ":d")}},
                        {"D-21", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Extra No.",   name: "extra_no2", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        {"D-22", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Cap sn",      name: "cap_sn2", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        {"D-23", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Cap date",    name: "cap_date2", displayFormat: DisplayFormats.Date, displayFormatMask: ":d")}},
                        {"D-24", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Cap rev",     name: "cap_rev2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                        {"D-25", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Cap info.",   name: "cap_info2", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        {"D-26", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Soft rev",    name: "soft_rev2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},

                        {"D-27", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Sens sn",     name: "sens_sn2", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        {"D-28", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Sens date",   name: "sens_date2", displayFormat: DisplayFormats.Date, displayFormatMask: ":d")}},
                        {"D-29", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Driver sn",   name: "driver_sn2", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        {"D-30", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Driver date",  name: "driver_date2", displayFormat: DisplayFormats.Date, displayFormatMask: ":d")}},
                        {"D-31", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Amp sn",      name: "amp_sn2", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        {"D-32", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Amp date",    name: "amp_date2", displayFormat: DisplayFormats.Date, displayFormatMask: ":d")}},
                        {"D-33", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Amp rev",     name: "amp_rev2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                        {"D-34", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Amp info.",   name: "amp_info2", displayFormat: DisplayFormats.PackedASCII, displayFormatMask: ":s")}},
                        #endregion
                    };
                }

                // Returns the cached dictionary; callers share it and can see and change its
                // entries.
                return this.detailDeviceInfos;
            }
        }

        /// <summary>
        /// Gets the internal datas.
        /// </summary>
        public Dictionary<string, ServiceDiaplyVariable> InternalDatas
        {
            // Same lazy pattern as DetailDeviceInfos, creating all twenty-eight internal entries
            // on the first read.
            get
            {
                // A null check is the only guard, so the table is built on the first get and never
                // rebuilt.
                if (this.internalDatas == null)
                {
                    // Entry order matters here: GetInternalVarialbes takes the first fourteen
                    // values as module 1 (I-1 to I-14) and the next fourteen as module 2 (I-15 to
                    // I-28). Inserting or moving an entry shifts which variables each module gets.
                    // Several rows pass string.Empty as the mask instead of a format pattern.
                    this.internalDatas = new Dictionary<string, ServiceDiaplyVariable>()
                    {
                        #region Sensor/Module information for module1
                        { "I-1", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Fc (Hz)",    name: "fc", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                        { "I-2", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Fr (Hz)",    name: "fr", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                        { "I-3", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Fts (Hz)",   name: "fts", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                        { "I-4", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Fta (Hz)",   name: "fta", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                        { "I-5", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "DP comp",    name: "comp_damp", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00000")}},
                        { "I-6", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "SP comp",    name: "sp_comp", displayFormat: DisplayFormats.Float, displayFormatMask: string.Empty)}},
                        { "I-7", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "X",          name: "x", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.000000")}},
                        { "I-8", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Y",          name: "y", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.000000")}},
                        { "I-9", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "DP adj",     name: "dp_adj", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00000")}},
                       {"I-10", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "SP adj",     name: "sp_adj", displayFormat: DisplayFormats.Float, displayFormatMask: string.Empty)}},
                       {"I-11", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "DP A rate",  name: "dp_a_rate", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00000")}},
                       {"I-12", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "DP B rate",  name: "dp_b_rate", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00000")}},
                       {"I-13", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "DP C rate",  name: "dp_c_rate", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00000")}},
                       {"I-14", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "SP rate",    name: "sp_rate", displayFormat: DisplayFormats.Float, displayFormatMask: string.Empty)}},
                        #endregion

                        #region Sensor/Module information for module2
                       {"I-15", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Fc (Hz)",     name: "fc2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                       {"I-16", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Fr (Hz)",     name: "fr2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                       {"I-17", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Fts (Hz)",    name: "fts2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                       {"I-18", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Fta (Hz)",    name: "fta2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00")}},
                       {"I-19", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "DP comp",     name: "comp_damp2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00000")}},
                       {"I-20", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "SP comp",     name: "sp_comp2", displayFormat: DisplayFormats.Float, displayFormatMask: string.Empty)}},
                       {"I-21", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "X",           name: "x2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.000000")}},
                       {"I-22", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Y",           name: "y2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.000000")}},
                       {"I-23", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "DP adj",      name: "dp_adj2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00000")}},
                       {"I-24", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "SP adj",      name: "sp_adj2", displayFormat: DisplayFormats.Float, displayFormatMask: string.Empty)}},
                       {"I-25", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "DP A rate",   name: "dp_a_rate2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00000")}},
                       {"I-26", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "DP B rate",   name: "dp_b_rate2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00000")}},
                       {"I-27", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "DP C rate",   name: "dp_c_rate2", displayFormat: DisplayFormats.Float, displayFormatMask: ":0.00000")}},
                       {"I-28", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "SP rate",     name: "sp_rate2", displayFormat: DisplayFormats.Float, displayFormatMask: string.Empty)}},
                        #endregion
                    };
                }

                // Returns the shared cached table.
                return this.internalDatas;
            }
        }

        /// <summary>
        /// Gets the recover count.
        /// </summary>
        public Dictionary<string, ServiceDiaplyVariable> RecoverCount
        {
            // Builds the two-entry recover count table on first read, one entry per module, both
            // with the Unsigned8 display format.
            get
            {
                // Allocation happens only while the field is still null.
                if (this.recoverCount == null)
                {
                    // R-1 belongs to module 1 and R-2 to module 2, as their labels state.
                    this.recoverCount = new Dictionary<string, ServiceDiaplyVariable>()
                    {
                        { "R-1", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Recover Cnt (Module1)", name: "auto_recover_count", displayFormat: DisplayFormats.Unsigned8, displayFormatMask: string.Empty)}},
                        { "R-2", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Recover Cnt (Module2)", name: "auto_recover_count2", displayFormat: DisplayFormats.Unsigned8, displayFormatMask: string.Empty)}},
                    };
                }

                // Returns the cached recover count table.
                return this.recoverCount;
            }
        }

        /// <summary>
        /// Gets the read memory vairables.
        /// </summary>
        public Dictionary<string, ServiceDiaplyVariable> ReadMemoryVairables
        {
            // Builds the three read-memory entries on first read: address, length and data, all
            // with the Unsigned32 format and an empty mask.
            get
            {
                // Created only once, like the other tables.
                if (this.readMemoryVairables == null)
                {
                    // These entries get values through SetVariablesValue, but GetVariablesNames
                    // does not list their names.
                    this.readMemoryVairables = new Dictionary<string, ServiceDiaplyVariable>()
                    {
                        { "M-1", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Address (Hex)", name: "read_memory_addr", displayFormat: DisplayFormats.Unsigned32, displayFormatMask: string.Empty)}},
                        { "M-2", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Length (1-4)", name: "read_memory_len", displayFormat: DisplayFormats.Unsigned32, displayFormatMask: string.Empty)}},
                        { "M-3", new ServiceDiaplyVariable{Parameter=new ServiceParameterViewModel(label: "Data (Hex)",   name: "read_memory_data", displayFormat: DisplayFormats.Unsigned32, displayFormatMask: string.Empty)}},
                    };
                }

                // Returns the cached read-memory table.
                return this.readMemoryVairables;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the name of the variables.
        /// </summary>
        /// <returns>List of variable names.</returns>
        public List<string> GetVariablesNames()
        {
            // Collects names in table order: detail device entries first, then internal data, then
            // recover counts. Reading each property here also builds that table if it was never
            // read before.
            List<string> output = new List<string>();
            // Each variable's name comes from its parameter view model's VariableName.
            foreach (var variable in this.DetailDeviceInfos.Values)
            {
                //// this prevents adding the same variables name.
                if (output.Contains(variable.Parameter.VariableName) == false)
                {
                    // A name is added only the first time it appears, so the result has no repeats
                    // and keeps first-seen order.
                    output.Add(variable.Parameter.VariableName);
                }
            }

            // Internal data names follow the detail device names, in the order I-1 to I-28.
            foreach (var variable in this.InternalDatas.Values)
            {
                // Skips any name already gathered from the detail device table.
                if (output.Contains(variable.Parameter.VariableName) == false)
                {
                    // Adds a name not yet in the list.
                    output.Add(variable.Parameter.VariableName);
                }
            }

            // The recover count names come last; ReadMemoryVairables is not walked here.
            foreach (var variable in this.RecoverCount.Values)
            {
                // Same duplicate check as the two loops above.
                if (output.Contains(variable.Parameter.VariableName) == false)
                {
                    // Adds the recover count name if it is new.
                    output.Add(variable.Parameter.VariableName);
                }
            }

            // Returns a new list, so callers may change it without affecting the tables.
            return output;
        }

        /// <summary>
        /// Sets the variables value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> if <paramref name="value"/>is valid; otherwise <c>false</c>.</returns>
        public bool SetVariablesValue(ParameterDataValue value)
        {
            // An invalid value is rejected before any table is touched, so no entry changes and no
            // display conversion runs.
            if (value.isValid == false)
            {
                // Tells the caller the value was not applied.
                return false;
            }

            // set the variable value to all variables.
            foreach (var variable in this.DetailDeviceInfos.Values)
            {
                if (variable.Parameter.VariableName == value.Name)
                {
                    // Stores the incoming value on the matching parameter before asking for
                    // display conversion, so the new value is in place when the conversion is
                    // requested.
                    variable.Parameter.ParameterValue = value;
                    // Refreshes the display form of this entry; the loop keeps going, so every
                    // entry with the same name in this table is updated.
                    variable.ConvertToDisplayValue();
                }
            }

            // Checks the internal data table as well; a name found in the detail table is still
            // looked up here.
            foreach (var variable in this.InternalDatas.Values)
            {
                // Matching is exact string equality on the variable name.
                if (variable.Parameter.VariableName == value.Name)
                {
                    // Assigns the same value object to each matching internal entry.
                    variable.Parameter.ParameterValue = value;
                    // Updates the display value of the internal entry just changed.
                    variable.ConvertToDisplayValue();
                }
            }

            // Recover count entries are matched in the same way.
            foreach (var variable in this.RecoverCount.Values)
            {
                // Compares the entry's variable name with the incoming name.
                if (variable.Parameter.VariableName == value.Name)
                {
                    // Stores the value on the matching recover count parameter.
                    variable.Parameter.ParameterValue = value;
                    // Refreshes that entry's display value.
                    variable.ConvertToDisplayValue();
                }
            }

            // Read-memory entries also receive values, unlike in GetVariablesNames.
            foreach (var variable in this.ReadMemoryVairables.Values)
            {
                // Same name comparison for the read-memory entries.
                if (variable.Parameter.VariableName == value.Name)
                {
                    // Stores the value on the matching read-memory parameter.
                    variable.Parameter.ParameterValue = value;
                    // Refreshes the display value of the read-memory entry.
                    variable.ConvertToDisplayValue();
                }
            }

            // Returns true for any valid value, even if no entry in the four tables had its name.
            return true;
        }

        /// <summary>
        /// Resets the value of the internal variables.
        /// </summary>
        /// <param name="module">The module type.</param>
        public void ResetInternalVariables(Modules module)
        {
            // Uses the same fourteen-entry split as GetInternalVariableNames, so a reset covers
            // exactly the variables that method lists for the module.
            List<ServiceDiaplyVariable> targetVariables = this.GetInternalVarialbes(module);

            // reset display value of the variables.
            foreach (var variable in targetVariables)
            {
                // Only the display side is reset through ResetDisplayValue; the recover count,
                // detail and read-memory tables are left alone.
                variable.ResetDisplayValue();
            }
        }

        /// <summary>
        /// Gets the internal varialbes.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <returns>List of internal variables of the module.</returns>
        private List<ServiceDiaplyVariable> GetInternalVarialbes(Modules module)
        {
            // Picks one block of the internal table for the module. Module1 gets the first
            // fourteen values; any other value gets the second block.
            List<ServiceDiaplyVariable> targetVariables = null;
            // Only Module1 takes the first branch; every other Modules value takes the else
            // branch.
            if (module == Modules.Module1)
            {
                // Take(14) on the twenty-eight values gives I-1 to I-14, relying on the values
                // coming back in the order the initializer added them.
                targetVariables = this.InternalDatas.Values.Take(14).ToList();
            }
            else
            {
                // With twenty-eight entries, Skip(14) leaves I-15 to I-28 and Take(14) keeps all
                // fourteen of them. If the table held fewer than twenty-eight entries, this block
                // would simply be shorter.
                targetVariables = this.InternalDatas.Values.Skip(14).Take(14).ToList();
            }

            // ToList makes a new list each call, but its items are the same variable objects
            // stored in InternalDatas, so changes made through them show in the table.
            return targetVariables;
        }

        /// <summary>
        /// Gets the internal variable names.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <returns>List of variable names.</returns>
        public List<string> GetInternalVariableNames(Modules module)
        {
            // Gets the fourteen internal variables for the module from the shared split helper.
            List<ServiceDiaplyVariable> targetVariables = this.GetInternalVarialbes(module);

            // The result list is built fresh on each call.
            List<string> variables = new List<string>();
            // Walks the module's variables in table order, for example fc, fr, fts and so on for
            // Module1.
            foreach (var variable in targetVariables)
            {
                // Keeps the first occurrence of each name and drops later repeats.
                if (variables.Contains(variable.Parameter.VariableName) == false)
                {
                    // Adds the name of a variable not yet listed.
                    variables.Add(variable.Parameter.VariableName);
                }
            }

            // Returns the module's internal variable names in the same order as their table
            // entries.
            return variables;
        }
        #endregion
    }
}
