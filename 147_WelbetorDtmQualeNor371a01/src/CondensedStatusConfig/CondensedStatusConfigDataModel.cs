/*
 * Builds the settings for condensed status handling, all in the constructor and in this order: a
 * map from value keys to device variable names and a matching map of unit keys, then status
 * entries read from a config file beside the running assembly, then two fixed command definitions,
 * 523 for reading and 524 for writing. Errors while loading the file are traced and construction
 * goes on, so ConfigData may end up empty or only partly filled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Welbetor.Dtm.QualeNor._371a01.CondensedStatusConfig
{
	using Welbetor.Dtm.CondensedStatus.Infrastructure;

	public class CondensedStatusConfigDataModel
	{
		/// <summary>
		/// Has no initializer and the constructor never assigns it, so it stays null until a caller
		/// sets CommDataList.
		/// </summary>
		private List<ICommunicationData> commDataList;

		/// <summary>
		/// ConfigData has no setter, so this one collection instance lives as long as the model,
		/// and loaded entries are added into it instead of replacing it.
		/// </summary>
		private ObservableCollection<CondensedStatus> configData = new ObservableCollection<CondensedStatus>();
		private Dictionary<string, string> variableList = new Dictionary<string, string>();
		private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();

		private CondensedStatusCommunicationSetting communicationSetting = new CondensedStatusCommunicationSetting();

		public CondensedStatusConfigDataModel()
		{
			this.CreateVariableList();

			try
			{
				Assembly assm = Assembly.GetExecutingAssembly();
				// Swaps the module file name inside the assembly's full path for the config file
				// name, so the file is looked for in the same folder as the assembly.
				string filePath = assm.Location.Replace(assm.ManifestModule.Name, CondensedStatusConfigFile.Name);
				CondensedStatusConfigFile condensedStatusFile = new CondensedStatusConfigFile(filePath);

				if (!condensedStatusFile.Initialize())
				{
				}

				// Entries added before an exception stay in the collection, because the catch
				// below only traces the error.
				foreach (CondensedStatus status in condensedStatusFile.CondensedStatusConfigFileData.CondensedStatusList)
					this.ConfigData.Add(status);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.TraceError("Condensed status config file could not be loaded: " + ex);
			}

			try
			{

				// The last argument, 5, matches the five transaction slots filled below. Each
				// fourth argument is the previous fourth plus fifth: 0+48=48, 48+40=88, 88+24=112,
				// 112+40=152, and the chain ends at 152+24=176. Changing one fifth argument
				// therefore means shifting every later fourth argument.
				CondensedStatusCommandInfo command523 = new CondensedStatusCommandInfo(523, CondensedStatusOperation.READ, 5);
				command523.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 0xFF, 0, 48);
				command523.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 0xFF, 48, 40);
				command523.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 0xFF, 88, 24);
				command523.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 0xFF, 112, 40);
				command523.Transactions[4] = new CondensedStatusTransactionInfo(4, 2, 0xFF, 152, 24);
				// This is in a separate try from the file load, so a failed load still leaves
				// CommandList with 523 and 524.
				this.CommunicationSetting.CommandList.Add(command523);

				// The WRITE counterpart repeats the five transaction values of 523 exactly.
				CondensedStatusCommandInfo command524 = new CondensedStatusCommandInfo(524, CondensedStatusOperation.WRITE, 5);
				command524.Transactions[0] = new CondensedStatusTransactionInfo(0, 2, 0xFF, 0, 48);
				command524.Transactions[1] = new CondensedStatusTransactionInfo(1, 2, 0xFF, 48, 40);
				command524.Transactions[2] = new CondensedStatusTransactionInfo(2, 2, 0xFF, 88, 24);
				command524.Transactions[3] = new CondensedStatusTransactionInfo(3, 2, 0xFF, 112, 40);
				command524.Transactions[4] = new CondensedStatusTransactionInfo(4, 2, 0xFF, 152, 24);
				this.CommunicationSetting.CommandList.Add(command524);
			}
			catch
			{ }
		}

		public ObservableCollection<CondensedStatus> ConfigData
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
			get { return commDataList; }
			set { commDataList = value; }
		}

		public CondensedStatusCommunicationSetting CommunicationSetting
		{
			get { return this.communicationSetting; }
			set { this.communicationSetting = value; }
		}

		/// <summary>
		/// Each of the seven value keys has a unit key with the same prefix in the pre-read map,
		/// for example velocity_value and velocity_unit. Dictionary.Add throws on a repeated key,
		/// and this method runs once, from the constructor.
		/// </summary>
		private void CreateVariableList()
		{
			variableList.Add("velocity_value", "Velocity_var");            //speed
			variableList.Add("volume_flow_value", "Volume_var");           //volume_flow_rate
			variableList.Add("mass_flow_value", "Mass_var");               //mass_flow_rate
			variableList.Add("totalizer1_value", "Totalizer_1");          //totalflow value T1
			variableList.Add("totalizer2_value", "Totalizer_2");          //totalflow value T2
			variableList.Add("totalizer3_value", "Totalizer_3");          //totalflow value T3
			variableList.Add("noise_level_value", "Flow_noise_value");        //noise level value

			preReadVariableList.Add("velocity_unit", "Velocity_flow_unit");       //measurement unit of speed
			preReadVariableList.Add("volume_flow_unit", "Volume_flow_unit");   //measurement unit of volume flow rate
			preReadVariableList.Add("mass_flow_unit", "Mass_flow_unit");       //measurement unit of Mass flow rate
			preReadVariableList.Add("totalizer1_unit", "Total_1_unit");//measurement unit of totalflow T1
			preReadVariableList.Add("totalizer2_unit", "Total_2_unit");//measurement unit of totalflow T2
			preReadVariableList.Add("totalizer3_unit", "Total_3_unit");//measurement unit of totalflow T3
			preReadVariableList.Add("noise_level_unit", "noise_level_digital_unit");    //Flow Noise Unit display of noise level
		}

	}
}
