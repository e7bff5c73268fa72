/*
 * Builds the condensed status configuration. On construction it fills two fixed tables of variable
 * names. It then loads condensed status entries from a device config file into an observable
 * collection. Last, it registers one read command and one write command in the communication
 * setting. The config file is found through a resolver that starts from the location of the
 * assembly holding this code and yields a config directory, which the file reader then parses.
 * Loading and command building run in separate try blocks, so a failure in one does not stop the
 * other.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace Welbetor.Dtm.QualeNor._375c0c.CondensedStatusConfig
{
    public class CondensedStatusConfigDataModel 
    { 

		/// <summary>
		/// Has no initializer and is not set in the constructor, so it holds null until a caller
		/// assigns CommDataList.
		/// </summary>
		List<ICommunicationData> commDataList;
        /// <summary>
        /// Exposed through a get-only property, so callers cannot swap the collection out; each Add
        /// in the constructor raises a collection change notification on this one instance.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> configData = new System.Collections.ObjectModel.ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus>();
        public System.Collections.ObjectModel.ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> ConfigData
        {
            get { return configData; }
        }

        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        public Dictionary<string, string> VariableList
        {
            get
            { return this.variableList; }
            set
            { this.variableList = value; }
        }

        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        public Dictionary<string, string> PreReadVariableList
        {
            get
            { return this.preReadVariableList; }
            set
            { this.preReadVariableList = value; }
        }
        public List<ICommunicationData> CommDataList
        {
            get { return commDataList; }
            set { commDataList = value; }
        }

        /// <summary>
        /// Created by the field initializer before the constructor body runs, so the commands
        /// registered below go into this instance; assigning a new setting afterwards replaces it
        /// together with the commands it holds.
        /// </summary>
        CondensedStatusCommunicationSetting communicationSetting = new CondensedStatusCommunicationSetting();
        public CondensedStatusCommunicationSetting CommunicationSetting
        {
            get
            { return this.communicationSetting; }
            set
            { this.communicationSetting = value; }
        }

        /// <summary>
        /// A failed load of the config file leaves ConfigData empty or partly filled; the commands
        /// are built in a separate try, so CommandList still gets them.
        /// </summary>
        public CondensedStatusConfigDataModel()
        {
            // Runs outside both try blocks, so the variable tables are filled even when the config
            // file fails to load; a repeated key here would make Dictionary.Add throw out of the
            // constructor.
            CreateVariableList();
            try
            {
                // GetExecutingAssembly returns the assembly containing this code, and Location is
                // that assembly's file path on disk, which the resolver takes as its starting
                // point.
                Assembly callingAssembly = Assembly.GetExecutingAssembly();
                CondensedStatusDeviceIdentResolver ident = new CondensedStatusDeviceIdentResolver(callingAssembly.Location);
                ident.Initialize();

                // The directory is read only after ident.Initialize has run, and the file's data
                // is touched only after configFile.Initialize has parsed it.
                CondensedStatusConfigFile configFile = new CondensedStatusConfigFile(ident.DeviceConfigDirInfo);
                configFile.Initialize();

                // Entries are appended in the order the file lists them; an exception partway
                // through keeps the entries already added.
                foreach (var item in configFile.CondensedStatusConfigFileData.CondensedStatusList)
                {
                    ConfigData.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                // Concatenating the exception puts its message and stack trace into the text sent
                // to the configured trace listeners, and construction then carries on.
                System.Diagnostics.Trace.TraceError("Condensed status config file could not be loaded: " + ex);
            }

            try
            {
                // Command 0x20B (523) reads the condensed status settings in 6 transactions; the array
                // is indexed 0 to 5, so the count must match the assignments below.
                CondensedStatusCommandInfo cmdInfo = new CondensedStatusCommandInfo(0X20B, CondensedStatusOperation.READ, 6);
                // In each row the fourth argument equals the previous row's fourth plus fifth:
                // 0+48=48, 48+40=88, 88+24=112, 112+40=152, 152+32=184, and the last row ends at
                // 184+16=200.
                cmdInfo.Transactions[0] = new CondensedStatusTransactionInfo(0, 0X2, 0XFF, 0X0, 48);
                cmdInfo.Transactions[1] = new CondensedStatusTransactionInfo(1, 0X2, 0XFF, 48, 40);
                cmdInfo.Transactions[2] = new CondensedStatusTransactionInfo(2, 0X2, 0XFF, 88, 24);
                cmdInfo.Transactions[3] = new CondensedStatusTransactionInfo(3, 0X2, 0XFF, 112, 40);
                cmdInfo.Transactions[4] = new CondensedStatusTransactionInfo(4, 0X2, 0XFF, 152, 32);
                cmdInfo.Transactions[5] = new CondensedStatusTransactionInfo(5, 0X2, 0XFF, 184, 16);

                // The read command is added before the write command.
                this.CommunicationSetting.CommandList.Add(cmdInfo);

                // Command 0x20C (524) writes with the same 6-part layout, so any change to one
                // transaction table must be made to the other.
                CondensedStatusCommandInfo cmdInfo1 = new CondensedStatusCommandInfo(0X20c, CondensedStatusOperation.WRITE, 6);
                cmdInfo1.Transactions[0] = new CondensedStatusTransactionInfo(0, 0X2, 0XFF, 0X0, 48);
                cmdInfo1.Transactions[1] = new CondensedStatusTransactionInfo(1, 0X2, 0XFF, 48, 40);
                cmdInfo1.Transactions[2] = new CondensedStatusTransactionInfo(2, 0X2, 0XFF, 88, 24);
                cmdInfo1.Transactions[3] = new CondensedStatusTransactionInfo(3, 0X2, 0XFF, 112, 40);
                cmdInfo1.Transactions[4] = new CondensedStatusTransactionInfo(4, 0X2, 0XFF, 152, 32);
                cmdInfo1.Transactions[5] = new CondensedStatusTransactionInfo(5, 0X2, 0XFF, 184, 16);

                this.CommunicationSetting.CommandList.Add(cmdInfo1);

            }
            catch
            {
               
            }
        }

        private void CreateVariableList()
        {
            this.variableList.Add("pressure_value", "pressure_value");
            this.variableList.Add("static_pressure_value", "static_pressure_value");
            this.variableList.Add("snsr_temp_value", "snsr_temp_value");
            this.preReadVariableList.Add("pressure_units", "pressure_units");
            this.preReadVariableList.Add("static_pressure_units", "static_pressure_units");
            this.preReadVariableList.Add("temperature_units", "temperature_units");
        }
    }
}
