/*
 * Loads condensed status definitions from a device configuration file into an observable
 * collection. It also prepares a fixed read command and a fixed write command for exchanging them,
 * and two key-to-name tables for process values and their units. The constructor fills the name
 * tables first, then loads the file, then builds the commands. Each stage runs whether or not the
 * one before it failed. The collection instance never changes, while the tables, the communication
 * setting and the communication data list can be replaced by assignment.
 */
using System.Reflection;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._371c02.CondensedStatusConfig
{
    public class CondensedStatusConfigDataModel
    {
        /// <summary>
        /// ConfigData has only a getter, so anything bound to this collection keeps the same
        /// instance and its change notifications.
        /// </summary>
        private ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> configData = new ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus>();
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        /// <summary>
        /// This class never fills this field, so it stays null until a caller assigns CommDataList.
        /// </summary>
        private List<ICommunicationData> commDataList;
        private Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusCommunicationSetting communicationSetting = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusCommunicationSetting();

        public CondensedStatusConfigDataModel()
        {
            // This runs outside both try blocks, so the name tables are filled even when loading
            // fails; a duplicate key here would make Dictionary.Add throw out of the constructor.
            CreateVariableList();
            // A failed load leaves the items added so far in ConfigData; the commands are built
            // in a separate try, so a failed load still leaves both in the command list.
            try
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                // The resolver is built from the full file path of the assembly that holds this
                // code, and its DeviceConfigDirInfo is what the config file is given next.
                Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusDeviceIdentResolver resolver
                    = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusDeviceIdentResolver(asm.Location);
                if (!resolver.Initialize())
                {}
                Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusConfigFile configFile
                    = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusConfigFile(resolver.DeviceConfigDirInfo);
                if (!configFile.Initialize())
                {}
                // Items are added one by one to the existing collection rather than replacing it,
                // so observers see each addition; a null list here throws and lands in the catch
                // below.
                foreach (Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus cs in configFile.CondensedStatusConfigFileData.CondensedStatusList) ConfigData.Add(cs);
            }
            catch (System.Exception ex)
            {
                // The error is logged through Trace and not rethrown, so construction goes on to
                // build the commands.
                System.Diagnostics.Trace.TraceError("Condensed status config file could not be loaded: " + ex);
            }

            // Unlike the load above, this try discards any exception without logging it, so if
            // building fails CommandList holds the read command alone or neither command.
            try
            {
                // The third argument, 5, matches the five transactions assigned at indexes 0 to 4
                // below.
                Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusCommandInfo commandinfo0 = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusCommandInfo(523, Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusOperation.READ, 5);
                // In each transaction the fourth argument equals the previous one's fourth plus
                // fifth (0+48=48, 48+40=88, 88+24=112, 112+40=152), ending at 152+24=176. Editing
                // one fifth argument means shifting every later fourth argument.
                commandinfo0.Transactions[0] = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusTransactionInfo(0, 2, 255, 0, 48);
                commandinfo0.Transactions[1] = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusTransactionInfo(1, 2, 255, 48, 40);
                commandinfo0.Transactions[2] = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusTransactionInfo(2, 2, 255, 88, 24);
                commandinfo0.Transactions[3] = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusTransactionInfo(3, 2, 255, 112, 40);
                commandinfo0.Transactions[4] = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusTransactionInfo(4, 2, 255, 152, 24);
                CommunicationSetting.CommandList.Add(commandinfo0);
                // The write command repeats the read command's five transactions exactly, so a
                // change to one layout needs the same change in the other.
                Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusCommandInfo commandinfo1 = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusCommandInfo(524, Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusOperation.WRITE, 5);
                commandinfo1.Transactions[0] = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusTransactionInfo(0, 2, 255, 0, 48);
                commandinfo1.Transactions[1] = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusTransactionInfo(1, 2, 255, 48, 40);
                commandinfo1.Transactions[2] = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusTransactionInfo(2, 2, 255, 88, 24);
                commandinfo1.Transactions[3] = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusTransactionInfo(3, 2, 255, 112, 40);
                commandinfo1.Transactions[4] = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusTransactionInfo(4, 2, 255, 152, 24);
                CommunicationSetting.CommandList.Add(commandinfo1);
            }
            catch
            { }
        }
        public ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> ConfigData
        {
            get { return configData; }
        }

        /// <summary>
        /// The setter replaces the whole table, so the constructor's entries are lost unless the
        /// new dictionary carries them.
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get { return variableList; }
            set { variableList = value; }
        }
        public Dictionary<string, string> PreReadVariableList
        {
            get { return preReadVariableList; }
            set { preReadVariableList = value; }
        }
        public List<ICommunicationData> CommDataList
        {
            get { return commDataList; }
            set { commDataList = value; }
        }

        /// <summary>
        /// Replacing the setting after construction drops the commands the constructor added to its
        /// CommandList.
        /// </summary>
        public Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusCommunicationSetting CommunicationSetting
        {
            get { return communicationSetting; }
            set { communicationSetting = value; }
        }

        /// <summary>
        /// This fills two parallel tables of seven keys each: every key ending in _value in
        /// variableList has a key ending in _unit with the same prefix in preReadVariableList.
        /// </summary>
        private void CreateVariableList()
        {
            variableList.Add("velocity_value", "Velocity_var");
            variableList.Add("volume_flow_value", "Volume_var");
            variableList.Add("mass_flow_value", "Mass_var");
            variableList.Add("totalizer1_value", "Totalizer_1");
            variableList.Add("totalizer2_value", "Totalizer_2");
            variableList.Add("totalizer3_value", "Totalizer_3");
            variableList.Add("noise_level_value", "Flow_noise_value");

            preReadVariableList.Add("velocity_unit", "Velocity_flow_unit");        // Velocity flow
            preReadVariableList.Add("volume_flow_unit", "Volume_flow_unit");              // Volume flow
            preReadVariableList.Add("mass_flow_unit", "Mass_flow_unit");                    // Mass flow
            preReadVariableList.Add("totalizer1_unit", "Total_1_unit");                    // Totalizer1
            preReadVariableList.Add("totalizer2_unit", "Total_2_unit");                    // Totalizer2
            preReadVariableList.Add("totalizer3_unit", "Total_3_unit");                    // Totalizer3
            preReadVariableList.Add("noise_level_unit", "noise_level_digital_unit");          // Noise level(digital)
        }
    }
}
