/*
 * Builds the configuration for the condensed status view. The constructor fills two fixed name
 * maps first. It then loads condensed status entries from a config file, which it finds through a
 * device ident resolver built from the executing assembly's location. Last, it appends one read
 * command (0x020B) and one write command (0x020C), each with five transactions, to
 * CommunicationSetting.CommandList. CommDataList has no initializer and stays null until a caller
 * assigns it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace Welbetor.Dtm.QualeNor._371b03.CondensedStatusConfig
{
    /// <summary>
    /// Condensed Status Config Data Model.
    /// </summary>
    public class CondensedStatusConfigDataModel
    {
        /// <summary>
        /// No initializer, so this stays null unless the CommDataList setter is called.
        /// </summary>
        private List<ICommunicationData> commDataList;

        /// <summary>
        /// Only a getter is exposed, so the constructor adds items into this same instance instead
        /// of replacing it.
        /// </summary>
        private ObservableCollection<CondensedStatus.Infrastructure.CondensedStatus> configData = new ObservableCollection<CondensedStatus.Infrastructure.CondensedStatus>();
        /// <summary>
        /// Keys are local value names and values are device variable names. Dictionary.Add throws
        /// on a repeated key, so the keys in CreateVariableList must stay distinct.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        private CondensedStatusCommunicationSetting communicationSetting = new CondensedStatusCommunicationSetting();

        /// <summary>
        /// Initializes a new instance of the <see cref="CondensedStatusConfigDataModel"/> class.
        /// </summary>
        public CondensedStatusConfigDataModel()
        {
            // This call sits outside both try blocks, so an exception from it, such as a duplicate
            // key, leaves the constructor.
            CreateVariableList();
            // A failed load leaves ConfigData with the items added so far; the commands are built
            // in a separate try, so a failed load still leaves both in the command list.
            try
            {
                // Initialize must run before DeviceConfigDirInfo is read on the next step.
                CondensedStatusDeviceIdentResolver deviceIdentResolver = new CondensedStatusDeviceIdentResolver(System.Reflection.Assembly.GetExecutingAssembly().Location);
                deviceIdentResolver.Initialize();

                // The file is located through the resolver's directory, and Initialize must run
                // before CondensedStatusConfigFileData is read.
                CondensedStatusConfigFile condensedStatusConfigFile = new CondensedStatusConfigFile(deviceIdentResolver.DeviceConfigDirInfo);
                condensedStatusConfigFile.Initialize();

                // Entries are added one at a time into the existing collection, so anything
                // already holding ConfigData sees them.
                foreach (CondensedStatus.Infrastructure.CondensedStatus condensedStatus in condensedStatusConfigFile.CondensedStatusConfigFileData.CondensedStatusList)
                {
                    this.ConfigData.Add(condensedStatus);
                }
            }
            catch (System.Exception ex)
            {
                // The exception text is written to the trace listeners, and construction
                // continues.
                System.Diagnostics.Trace.TraceError("Condensed status config file could not be loaded: " + ex);
            }

            // This try has an empty catch, so any exception here is discarded without a log, and
            // CommandList can end up holding zero, one or two commands.
            try
            {
                #region Create ReadCommandList
                //Make 0806 command.
                CondensedStatusCommandInfo command0806 = new CondensedStatusCommandInfo(0x020B, CondensedStatusOperation.READ, 5);
                // On each row the fourth argument equals the previous row's fourth plus fifth:
                // 0+48=48, 48+40=88, 88+24=112 and 112+40=152. Changing one fifth argument breaks
                // this chain unless the later fourth arguments move with it.
                command0806.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 255, 0, 48);	    //Process Value	
                command0806.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 255, 48, 40);	    //Main Value1
                command0806.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 255, 88, 24);	    //Main Value2
                command0806.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 255, 112, 40);	    //Totalizer
                command0806.Transactions[4] = new CondensedStatusTransactionInfo(4, 2, 255, 152, 24);	    //Device Status
                CommunicationSetting.CommandList.Add(command0806);

                // The write command repeats the read command's five transaction rows unchanged;
                // only the code 0x020C and the operation differ.
                CondensedStatusCommandInfo command080E = new CondensedStatusCommandInfo(0x020C, CondensedStatusOperation.WRITE, 5);
                command080E.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 255, 0, 48);	    //Process Value	
                command080E.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 255, 48, 40);	    //Main Value1
                command080E.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 255, 88, 24);	    //Main Value2
                command080E.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 255, 112, 40);	    //Totalizer
                command080E.Transactions[4] = new CondensedStatusTransactionInfo(4, 2, 255, 152, 24);	    //Device Status
                CommunicationSetting.CommandList.Add(command080E);
                #endregion
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the observable collection of condensed status.
        /// </summary>
        public ObservableCollection<CondensedStatus.Infrastructure.CondensedStatus> ConfigData
        {
            get { return this.configData; }
        }

        public Dictionary<string, string> VariableList
        {
            get { return this.variableList; }
            set { this.variableList = value; }
        }

        public Dictionary<string, string> PreReadVariableList
        {
            get { return this.preReadVariableList; }
            set { this.preReadVariableList = value; }
        }

        public List<ICommunicationData> CommDataList
        {
            get { return this.commDataList; }
            set { this.commDataList = value; }
        }

        /// <summary>
        /// A caller that replaces this object also drops the two commands the constructor appended
        /// to the original instance.
        /// </summary>
        public CondensedStatusCommunicationSetting CommunicationSetting
        {
            get { return communicationSetting; }
            set { communicationSetting = value; }
        }

        /// <summary>
        /// Both maps pair a local key with a device variable name. In the unit map, the percent
        /// entry holds the literal "%" where every other entry holds a variable name.
        /// </summary>
        private void CreateVariableList()
        {
            variableList.Add("disp_flowrate_value", "disp_flowrate");                   //DISPLAY_FLOWRATE
            variableList.Add("disp_flowrate_per_value", "disp_flowrate_per");           //DISPLAY_FLOWRATE_PER
            variableList.Add("velocity_value", "Velocity_var");                         //VELOCITY
            variableList.Add("volume_flow_value", "Volume_var");                        //VOLUME_FLOW
            variableList.Add("mass_flow_value", "Mass_var");                            //MASS
            variableList.Add("totalizer1_value", "Totalizer_1");                        //TOTALIZER1
            variableList.Add("totalizer2_value", "Totalizer_2");                        //TOTALIZER2
            variableList.Add("totalizer3_value", "Totalizer_3");                        //TOTALIZER3

            preReadVariableList.Add("disp_flowrate_unit", "PV_user_unit_array");
            preReadVariableList.Add("disp_flowrate_per_unit", "%");
            preReadVariableList.Add("velocity_unit", "Vel_user_unit_array");
            preReadVariableList.Add("volume_flow_unit", "Vol_user_unit_array");
            preReadVariableList.Add("mass_flow_unit", "Mass_user_unit_array");
            preReadVariableList.Add("totalizer1_unit", "Total_1_unit");
            preReadVariableList.Add("totalizer2_unit", "Total_2_unit");
            preReadVariableList.Add("totalizer3_unit", "Total_3_unit");

        }
    }
}
