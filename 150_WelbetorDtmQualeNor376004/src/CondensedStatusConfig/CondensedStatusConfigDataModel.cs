/*
 * Builds everything a condensed-status configuration view reads from it, all inside the
 * constructor. It loads a list of condensed-status entries from a configuration file, which it
 * finds through the path of the executing assembly. It fills two fixed name-to-name dictionaries
 * and puts one read command and one write command into the communication setting. The public
 * properties only hand out this state or replace it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace Welbetor.Dtm.QualeNor._376004.CondensedStatusConfig
{
    /// <summary>
    /// Condensed Status Configuration Data Model
    /// </summary>
    public class CondensedStatusConfigDataModel
    {
        /// <summary>
        /// communication data list
        /// </summary>
        private List<ICommunicationData> commDataList;

        /// <summary>
        /// configData
        /// </summary>
        private ObservableCollection<CondensedStatus.Infrastructure.CondensedStatus> configData = new ObservableCollection<CondensedStatus.Infrastructure.CondensedStatus>();

        /// <summary>
        /// variableList
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();

        /// <summary>
        /// preReadVariableList
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();

        /// <summary>
        /// communicationSetting
        /// </summary>
        private CondensedStatusCommunicationSetting communicationSetting = new CondensedStatusCommunicationSetting();

        /// <summary>
        /// Initializes a new instance of the <see cref="CondensedStatusConfigDataModel"/> class.
        /// </summary>
        public CondensedStatusConfigDataModel()
        {
            // The dictionaries are filled before anything else, so they are complete even if the
            // file load below throws. CreateVariableList uses Dictionary.Add, so running it a
            // second time on the same instance would throw ArgumentException on the first
            // duplicate key.
            this.CreateVariableList();
            // A failed load leaves ConfigData with whatever entries were added before the error;
            // the commands are built in a separate try, so CommandList still gets both.
            // CommDataList is never assigned here and stays null.
            try
            {
                // The resolver gets the full path of the assembly holding this class, and
                // Initialize is called on it before DeviceConfigDirInfo is read. The config file
                // object is likewise initialized before its data is read.
                CondensedStatusDeviceIdentResolver identResolver = new CondensedStatusDeviceIdentResolver(System.Reflection.Assembly.GetExecutingAssembly().Location);
                identResolver.Initialize();
                CondensedStatus.Infrastructure.CondensedStatusConfigFile condensedStatusConfigFile = new CondensedStatus.Infrastructure.CondensedStatusConfigFile(identResolver.DeviceConfigDirInfo);
                condensedStatusConfigFile.Initialize();
                // Entries are appended in the order the file lists them. A null
                // CondensedStatusList would make the foreach throw NullReferenceException, which
                // the catch below records.
                foreach (CondensedStatus.Infrastructure.CondensedStatus tmpC in condensedStatusConfigFile.CondensedStatusConfigFileData.CondensedStatusList)
                {
                    ConfigData.Add(tmpC);
                }
            }
            catch (System.Exception ex)
            {
                // Concatenating the exception calls its ToString, so the trace message carries the
                // exception type, the message and the stack trace.
                System.Diagnostics.Trace.TraceError("Condensed status config file could not be loaded: " + ex);
            }

            try
            {
                // The read command (first argument 523) and the write command (524) get identical
                // transaction tables. Indices 0 to 5 are filled, which is six entries, the same
                // count as the last constructor argument.
                CondensedStatusCommandInfo tmpInfo = new CondensedStatusCommandInfo(523, CondensedStatusOperation.READ, 6);
                // Across the six rows, each fourth argument equals the previous row's fourth plus
                // fifth: 0+48=48, 48+40=88, 88+24=112, 112+40=152, 152+32=184, ending at
                // 184+24=208. Changing one fifth argument breaks that chain unless every later
                // fourth argument shifts with it.
                tmpInfo.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 255, 0, 48);
                tmpInfo.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 255, 48, 40);
                tmpInfo.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 255, 88, 24);
                tmpInfo.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 255, 112, 40);
                tmpInfo.Transactions[4] = new CondensedStatusTransactionInfo(4, 2, 255, 152, 32);
                tmpInfo.Transactions[5] = new CondensedStatusTransactionInfo(5, 2, 255, 184, 24);
                this.CommunicationSetting.CommandList.Add(tmpInfo);
                // If anything from here on throws, the read command added just above stays in
                // CommandList, so the list can end up with one command instead of two.
                CondensedStatusCommandInfo tmpInfo1 = new CondensedStatusCommandInfo(524, CondensedStatusOperation.WRITE, 6);
                tmpInfo1.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 255, 0, 48);
                tmpInfo1.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 255, 48, 40);
                tmpInfo1.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 255, 88, 24);
                tmpInfo1.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 255, 112, 40);
                tmpInfo1.Transactions[4] = new CondensedStatusTransactionInfo(4, 2, 255, 152, 32);
                tmpInfo1.Transactions[5] = new CondensedStatusTransactionInfo(5, 2, 255, 184, 24);
                this.CommunicationSetting.CommandList.Add(tmpInfo1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets ConfigData
        /// </summary>
        public ObservableCollection<CondensedStatus.Infrastructure.CondensedStatus> ConfigData
        {
            // Read-only, so the same collection instance lives as long as the object, and callers
            // change its contents rather than replace it.
            get { return this.configData; }
        }

        /// <summary>
        /// Gets or sets variableList
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get { return variableList; }
            // Assigning a new dictionary discards the four entries CreateVariableList added.
            set { this.variableList = value; }
        }

        /// <summary>
        /// Gets or sets preReadVariableList
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            get { return preReadVariableList; }
            set { this.preReadVariableList = value; }
        }

        /// <summary>
        /// Gets or sets comm data list.
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            get
            {
                return commDataList;
            }

            set
            {
                this.commDataList = value;
            }
        }

        /// <summary>
        /// Gets or sets communication setting.
        /// </summary>
        public CondensedStatusCommunicationSetting CommunicationSetting
        {
            get { return communicationSetting; }
            // Replacing the setting drops the read and write commands that the constructor put
            // into the old setting's CommandList.
            set { this.communicationSetting = value; }
        }

        /// <summary>
        /// Create Variable List
        /// </summary>
        private void CreateVariableList()
        {
            // Each key maps to another variable name. The four keys here are distinct, and so are
            // the four in preReadVariableList, so none of these Add calls throws.
            variableList.Add("mass_flow_digital_value", "PROCESS_VAR_mass_flow");
            variableList.Add("volume_flow_digital_value", "PROCESS_VAR_vol_flow");
            variableList.Add("density_digital_value", "PROCESS_VAR_density");
            variableList.Add("temperature_digital_value", "PROCESS_VAR_temperature");

            preReadVariableList.Add("mass_flow_units", "MASS_FLOW_unit");
            preReadVariableList.Add("volume_flow_digital_unit", "VOLUME_FLOW_unit");
            preReadVariableList.Add("density_digital_unit", "DENSITY_unit");
            preReadVariableList.Add("temperature_digital_unit", "TEMPERATURE_unit");
        }
    }
}
