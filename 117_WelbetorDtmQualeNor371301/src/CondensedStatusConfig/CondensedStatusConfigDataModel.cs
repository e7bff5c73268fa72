namespace Welbetor.Dtm.QualeNor._371301.CondensedStatusConfig
{
    using System.Collections.Generic;
    using System.Reflection;
    using Welbetor.Dtm.CondensedStatus.Infrastructure;
    /// <summary>
    /// the model class of the condensed status config page
    /// </summary>
    public class CondensedStatusConfigDataModel
    {
        /// <summary>
        /// List of communication data for updating variables
        /// </summary>
        private List<ICommunicationData> commDataList;
        /// <summary>
        /// status text list
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> configData = new System.Collections.ObjectModel.ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus>();
        /// <summary>
        /// variable list
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        /// <summary>
        /// pre read variable list
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        /// <summary>
        /// communication setting
        /// </summary>
        private CondensedStatusCommunicationSetting communicationSetting = new CondensedStatusCommunicationSetting();
        /// <summary>
        /// Initializes a new instance of the CondensedStatusConfigDataModel class.
        /// </summary>
        public CondensedStatusConfigDataModel()
        {
            // Filled before the try block, so the variable lists are set even when the
            // configuration load below fails.
            CreateVariableList();

            // A failed configuration read leaves ConfigData with whatever statuses were added
            // before the exception; the commands are built in a separate try, so CommandList
            // still gets both.
            try
            {
                var devIdentResolver = new CondensedStatusDeviceIdentResolver(Assembly.GetExecutingAssembly().Location);
                devIdentResolver.Initialize();
                var statusConfigFile = new CondensedStatusConfigFile(devIdentResolver.DeviceConfigDirInfo);
                statusConfigFile.Initialize();
                
                // Items are added one by one because ConfigData has no setter, so the collection
                // instance exposed by it never changes.
                foreach (var status in statusConfigFile.CondensedStatusConfigFileData.CondensedStatusList)
                {
                    this.ConfigData.Add(status);
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Condensed status config file could not be loaded: " + ex);
            }

            try
            {
                // The GET command (523) and the SET command (524) use identical transaction
                // tables. Change both together so that reading and writing stay in step.
                CondensedStatusCommandInfo communicationForGet = new CondensedStatusCommandInfo(523, CondensedStatusOperation.READ, 4);
                // Four transactions, indices 0 to 3, match the 4 given to the constructor. The
                // fourth argument of each equals the previous fourth plus fifth: 0+48=48,
                // 48+40=88, 88+24=112, and the last ends at 112+24=136.
                communicationForGet.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 0xff, 0, 48);
                communicationForGet.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 0xff, 48, 40);
                communicationForGet.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 0xff, 88, 24);
                communicationForGet.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 0xff, 112, 24);
                this.CommunicationSetting.CommandList.Add(communicationForGet);

                CondensedStatusCommandInfo communicationForSetComm = new CondensedStatusCommandInfo(524, CondensedStatusOperation.WRITE, 4);
                communicationForSetComm.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 0xff, 0, 48);
                communicationForSetComm.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 0xff, 48, 40);
                communicationForSetComm.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 0xff, 88, 24);
                communicationForSetComm.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 0xff, 112, 24);
                this.CommunicationSetting.CommandList.Add(communicationForSetComm);
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// Gets status text list
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> ConfigData
        {
            get
            {
                return this.configData;
            }
        }


        /// <summary>
        /// Gets or sets The list of variables will be used to call GET_DD_VARIABLE_BY_NAME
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

        /// <summary>
        /// Gets or sets variables used only for pre-read. The variables get here are not use for updating
        /// </summary>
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

        /// <summary>
        /// Gets or sets a list of communication data structure
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            get
            {
                // commDataList is never assigned in this class, so this returns null until a
                // caller sets it.
                return this.commDataList;
            }
            set
            {
                this.commDataList = value;
            }
        }

        /// <summary>
        /// Gets or sets communication setting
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

        /// <summary>
        /// Create a list of all variables which need to call GET_DD_VARIABLE_BY_NAME
        /// </summary>
        private void CreateVariableList()
        {
            // These are the same value entries as in DeviceStatusDataModel, including
            // "totalizer_value" reading "total_digital_value".
            this.variableList.Add("flow_rate_digital_value", "flow_rate_digital_value");
            this.variableList.Add("flow_rate_per_value", "flow_rate_per");
            this.variableList.Add("totalizer_value", "total_digital_value");
            // The pre-read keys end in "_value" here, unlike the plain unit names used as keys in
            // DeviceStatusDataModel, so the two models cannot be read with the same key.
            this.preReadVariableList.Add("flow_rate_digital_unit_value", "flow_rate_digital_unit");
            this.preReadVariableList.Add("total_digital_unit_value", "total_digital_unit");
        }
    }
}
