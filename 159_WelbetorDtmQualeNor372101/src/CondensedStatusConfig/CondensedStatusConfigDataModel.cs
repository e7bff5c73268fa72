/*
 * Holds the condensed-status configuration for one device type: fixed maps of variable names, the
 * status entries read from a config file, and a communication setting with one read command and
 * one write command. The constructor does all the work, in order. It sets a flag on the setting
 * and fills the name maps. It then finds the device config directory from the executing assembly's
 * location and copies the file's status list into ConfigData. Last, it builds the two commands.
 * After construction the type only exposes this state through properties, and callers can replace
 * most of them wholesale.
 */
namespace Welbetor.Dtm.QualeNor._372101.CondensedStatusConfig
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using Welbetor.Dtm.CondensedStatus.Infrastructure;

    public class CondensedStatusConfigDataModel
    {
        /// <summary>
        /// This field has no initializer and the constructor never touches it, so it stays null
        /// until a caller assigns CommDataList.
        /// </summary>
        private List<ICommunicationData> commDataList;
        /// <summary>
        /// Created once and exposed without a setter, so anything bound to ConfigData keeps the
        /// same instance, and each Add in the constructor raises a collection-changed notification.
        /// </summary>
        private ObservableCollection<CondensedStatus> configData = new ObservableCollection<CondensedStatus>();
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        private Dictionary<string, string> deviceVariableCodeList = new Dictionary<string, string>();
        private Dictionary<string, string> additionalVariableList = new Dictionary<string, string>();

        /// <summary>
        /// Field initializers run before the constructor body, so this instance already exists when
        /// the constructor sets its flag and adds the commands.
        /// </summary>
        private CondensedStatusCommunicationSetting communicationSetting = new CondensedStatusCommunicationSetting();

        /// <summary>
        /// Construction never throws for file or resolver errors. A failed load leaves ConfigData
        /// with whatever was added so far; the commands are built in a separate try, so
        /// CommandList still gets both.
        /// </summary>
        public CondensedStatusConfigDataModel()
        {
            // This goes through the property to the instance created above. If a caller later
            // replaces CommunicationSetting, this flag and the command list stay with the old
            // instance.
            this.CommunicationSetting.IsSelectProcessVariable = true;

            // This runs outside both try blocks, so an ArgumentException from a duplicate key in
            // Dictionary.Add propagates out of the constructor instead of being logged.
            this.CreateVariableList();

            try
            {
                // The resolver is seeded with the full path of the assembly holding this code.
                // Initialize must run before DeviceConfigDirInfo is read, because the config file
                // is built from that value.
                CondensedStatusDeviceIdentResolver resolver = new CondensedStatusDeviceIdentResolver(Assembly.GetExecutingAssembly().Location);
                resolver.Initialize();

                // Initialize must likewise run before CondensedStatusConfigFileData is used in the
                // loop below.
                CondensedStatusConfigFile configFile = new CondensedStatusConfigFile(resolver.DeviceConfigDirInfo);
                configFile.Initialize();

                foreach (CondensedStatus item in configFile.CondensedStatusConfigFileData.CondensedStatusList)
                {
                    this.ConfigData.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                // Concatenating the exception calls its ToString, so the trace line carries the
                // type, message and stack trace, not just the message.
                System.Diagnostics.Trace.TraceError("Condensed status config file could not be loaded: " + ex);
            }

            try
            {
                // The count passed is 4 and slots 0 to 3 are filled, each with its own slot index
                // as the first argument. Each fourth argument equals the previous fourth plus
                // fifth: 0x00+0x30=0x30, 0x30+0x28=0x58, 0x58+0x18=0x70, so the entries cover one
                // contiguous span ending at 0x70+0x28=0x98.
                CondensedStatusCommandInfo newCommand = new CondensedStatusCommandInfo(0x020B, CondensedStatusOperation.READ, 4);
                newCommand.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 255, 0x00, 0x30);
                newCommand.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 255, 0x30, 0x28);
                newCommand.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 255, 0x58, 0x18);
                newCommand.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 255, 0x70, 0x28);
                this.CommunicationSetting.CommandList.Add(newCommand);

                // The write command reuses the same four transactions as the read command, so a
                // change to one table must be repeated in the other. Both Adds share one try, so
                // if anything here throws, the read command stays in CommandList without the write
                // command.
                newCommand = new CondensedStatusCommandInfo(0x020C, CondensedStatusOperation.WRITE, 4);
                newCommand.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 255, 0x00, 0x30);
                newCommand.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 255, 0x30, 0x28);
                newCommand.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 255, 0x58, 0x18);
                newCommand.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 255, 0x70, 0x28);
                this.CommunicationSetting.CommandList.Add(newCommand);
            }
            catch
            {
                //NOP
            }
        }

        public ObservableCollection<CondensedStatus> ConfigData
        {
            get
            {
                return this.configData;
            }
        }

        /// <summary>
        /// Replacing this dictionary discards the entries built by CreateVariableList; the same
        /// holds for the other settable dictionary properties below.
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get
            {
                return this.variableList;
            }

            set
            {
                this.variableList = value;
            }
        }

        public Dictionary<string, string> PreReadVariableList
        {
            get
            {
                return this.preReadVariableList;
            }

            set
            {
                this.preReadVariableList = value;
            }
        }

        public Dictionary<string, string> DeviceVariableCodeList
        {
            get
            {
                return this.deviceVariableCodeList;
            }

            set
            {
                this.deviceVariableCodeList = value;
            }
        }

        public List<ICommunicationData> CommDataList
        {
            get
            {
                return this.commDataList;
            }

            set
            {
                this.commDataList = value;
            }
        }

        public Dictionary<string, string> AdditionalVariableList
        {
            get
            {
                return this.additionalVariableList;
            }

            set
            {
                this.additionalVariableList = value;
            }
        }

        /// <summary>
        /// Setting this swaps out the instance that holds the flag and the two commands added by
        /// the constructor.
        /// </summary>
        public CondensedStatusCommunicationSetting CommunicationSetting
        {
            get
            {
                return this.communicationSetting;
            }

            set
            {
                this.communicationSetting = value;
            }
        }

        private void CreateVariableList()
        {
            // Each key equals its value, 17 entries in all.
            this.variableList.Add("v_oxygen_conc", "v_oxygen_conc");
            this.variableList.Add("v_humidity_conc", "v_humidity_conc");
            this.variableList.Add("v_mixing_ratio", "v_mixing_ratio");
            this.variableList.Add("v_relative_humidity", "v_relative_humidity");
            this.variableList.Add("v_dew_point", "v_dew_point");
            this.variableList.Add("v_exces_air_ratio", "v_exces_air_ratio");
            this.variableList.Add("v_moisture_content", "v_moisture_content");
            this.variableList.Add("v_cell_temperature", "v_cell_temperature");
            this.variableList.Add("v_cj_temperature", "v_cj_temperature");
            this.variableList.Add("v_exhaust_temperature", "v_exhaust_temperature");
            this.variableList.Add("v_exhaust_pressure", "v_exhaust_pressure");
            this.variableList.Add("v_cell_voltage", "v_cell_voltage");
            this.variableList.Add("v_thermo_voltage", "v_thermo_voltage");
            this.variableList.Add("v_cj_pt1000_resistance", "v_cj_pt1000_resistance");
            this.variableList.Add("v_cj_tr_voltage", "v_cj_tr_voltage");
            this.variableList.Add("v_ai_current", "v_ai_current");
            this.variableList.Add("v_simple_cell_measure", "v_simple_cell_measure");

            // Keys are unit names and values are the names actually read. Several keys share a
            // value: the dew point, cell, cj and exhaust temperature unit keys all map to
            // v_temperature_dev_var_unit.
            this.preReadVariableList.Add("v_oxygen_conc_unit", "v_oxygen_conc_unit");
            this.preReadVariableList.Add("v_humidity_conc_unit", "v_humidity_conc_unit");
            this.preReadVariableList.Add("v_mixing_ratio_unit", "v_mixing_ratio_unit");
            this.preReadVariableList.Add("v_relative_humidity_unit", "v_relative_humidity_unit");
            this.preReadVariableList.Add("vv_dew_point_unit", "v_temperature_dev_var_unit");
            this.preReadVariableList.Add("v_exces_air_ratio_unit", "v_exces_air_ratio_unit");
            this.preReadVariableList.Add("v_moisture_content_unit", "v_moisture_content_unit");
            this.preReadVariableList.Add("v_cell_temperature_unit", "v_temperature_dev_var_unit");
            this.preReadVariableList.Add("v_cj_temperature_unit", "v_temperature_dev_var_unit");
            this.preReadVariableList.Add("v_exhaust_temperature_unit", "v_temperature_dev_var_unit");
            this.preReadVariableList.Add("v_exhaust_pressure_unit", "v_pressure_dev_var_unit");
            this.preReadVariableList.Add("v_cell_voltage_unit", "v_cell_voltage_unit");
            this.preReadVariableList.Add("v_thermo_voltage_unit", "v_tc_voltage_unit");
            this.preReadVariableList.Add("v_cj_pt1000_resistance_unit", "v_cj_resist_unit");
            this.preReadVariableList.Add("v_cj_voltage_unit", "v_cj_voltage_unit");
            this.preReadVariableList.Add("v_ai_current_unit", "v_ai_current_unit");
            this.preReadVariableList.Add("v_simple_cell_measure_unit", "v_simple_cell_resist_unit");

            // Four identity entries, one each for the primary through quaternary variable codes.
            this.deviceVariableCodeList.Add("primary_variable_code", "primary_variable_code");
            this.deviceVariableCodeList.Add("secondary_variable_code", "secondary_variable_code");
            this.deviceVariableCodeList.Add("tertiary_variable_code", "tertiary_variable_code");
            this.deviceVariableCodeList.Add("quaternary_variable_code", "quaternary_variable_code");

            // Each _Fixed key maps to a name that is also a key of variableList, so a lookup
            // through this map lands on an existing variable name.
            this.additionalVariableList.Add("v_cell_voltage_Fixed", "v_cell_voltage");
            this.additionalVariableList.Add("v_cell_temperature_Fixed", "v_cell_temperature");
        }
    }
}
