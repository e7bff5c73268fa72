/*
 * Builds a fixed catalogue of device status definitions in its constructor, along with the
 * variable names needed to read them. Seven status lists each hold eight StatusItem entries tied
 * to one status variable name. alarmList maps each list's property name to a display title, and
 * commDataList holds one CommunicationData per status variable, in the same order as the lists.
 * Two more dictionaries hold the process variable names and the unit variables to read before
 * them. All contents come from hard-coded literals, and a public setter on any collection replaces
 * it wholesale, which discards what the constructor built.
 */
using System.Collections.Generic;



namespace Welbetor.Dtm.QualeNor._004204
{
	/// <summary>
	/// データソース情報を格納する
	/// </summary>
	public class DeviceStatusDataModel : IDeviceStatusDataModel
	{
		// ステータスの種類
		const uint WARN = 1;    // ウォーニング
		/// <summary>
		/// ERROR is used for every entry outside the device status list and for two of its eight
		/// entries; WARN is used only inside the device status list.
		/// </summary>
		const uint ERROR = 2;   // エラー

		// アラーム表示要素のリスト
		private Dictionary<string, string> alarmList;
		// Device Status
		private List<StatusItem> deviceStatusItems;
		// Xmtr Sepecific Status
		private List<StatusItem> errorGroup1Items;
		/// <summary>
		/// These six lists each pair with one xmtr_specific_status_N variable, in declaration
		/// order: errorGroup1Items uses 0 and warnGroup2Items uses 5.
		/// </summary>
		private List<StatusItem> errorGroup2Items;
		private List<StatusItem> alarmGroup1Items;
		private List<StatusItem> alarmGroup2Items;
		private List<StatusItem> warnGroup1Items;
		private List<StatusItem> warnGroup2Items;
		// 通信データ格納リスト
		private List<ICommunicationData> commDataList;


		// プロセス変数選択用のリスト用
		Dictionary<string, string> variableList = new Dictionary<string, string>();
		// プロセス変数選択前に読み込み必要な変数用のリスト
		Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
		
 
		#region Constructor & Destructor
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DeviceStatusDataModel()
		{
			// アラーム要素格納リスト
			alarmList = new Dictionary<string, string>();
			// Device Status
			deviceStatusItems = new List<StatusItem>();
			// Xmtr Sepecific Status
			errorGroup1Items = new List<StatusItem>();
			errorGroup2Items = new List<StatusItem>();
			alarmGroup1Items = new List<StatusItem>();
			alarmGroup2Items = new List<StatusItem>();
			warnGroup1Items = new List<StatusItem>();
			// These allocations must stay ahead of the Create calls below, which only Add into the
			// fields and would throw NullReferenceException on an unallocated list. variableList
			// and preReadVariableList need no allocation here because their field initializers run
			// before the constructor body.
			warnGroup2Items = new List<StatusItem>();
			// 通信データ格納リスト
			commDataList = new List<ICommunicationData>();
			
			// アラーム要素格納リスト作成
			CreateDeviceStatusList();
			// 各アラームのリストを作成
			CreateDeviceStatusData();
			// VariableListを作成
			CreateVariableList();
		}
		#endregion Constructor & Destructor
		#region Create用
		/// <summary>
		/// アラーム要素格納リストを作成する
		/// </summary>
		private bool CreateDeviceStatusList()
		{
			// Named Value : Alarm → 文字列名
			alarmList.Add("DeviceStatusItems", "Device Status");
			// Keys repeat the names of the list properties declared below, and values are display
			// titles. Dictionary.Add throws ArgumentException on a repeated key, so running this
			// method a second time on the same instance fails at the first line.
			alarmList.Add("ErrorGroup1Items", "Error group 1");
			alarmList.Add("ErrorGroup2Items", "Error group 2");
			alarmList.Add("AlarmGroup1Items", "Alarm group 1");
			alarmList.Add("AlarmGroup2Items", "Alarm group 2");
			alarmList.Add("WarnGroup1Items", "Warning group 1");
			alarmList.Add("WarnGroup2Items", "Warning group 2");

			// The result is always true, and the constructor discards it.
			return true;
		}

		/// <summary>
		/// エラーリストを作ってあげる
		/// </summary>
		private bool CreateDeviceStatusData()
		{
			// 各リストにアラームの詳細を設定します
			deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 1, "PV Out of Limits", "", "Process applied to the primary variable is outside the operating limits of the field device", WARN));
			// Second arguments are distinct powers of two from 1 to 128, one per bit of a byte, so
			// any set of them combines without overlap. For example, 1 | 128 = 129 holds both the
			// PV Out of Limits and Device Malfunction values. Every list in this method follows
			// the same eight-item, 1-to-128 pattern.
			deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 2, "Non PV Out of Limits", "", "Process applied to the non-primary variable is outside the operating limits of the field device", WARN));
			deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 4, "PV Analog Output Saturated", "", "Analog output 1 and its digital representation are outside the operating range limits, and not responding to input", WARN));
			deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 8, "PV Analog Output Fixed", "", "Analog output 1 and its digital representation are in fixed mode, and not responsive to input changes", WARN));
			// In this list only this entry and Device Malfunction pass ERROR; the other six pass
			// WARN.
			deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 16, "More Status Available", "", "Field device has more status available", ERROR));
			deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 32, "Cold Start", "", "A reset or self test of the field device has occurred, or power has been removed and reapplied", WARN));
			deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 64, "Configuration Changed", "", "A modification has been made to the configuration of the field device", WARN));
			deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 128, "Device Malfunction", "", "Field device has malfunctioned due to a hardware error or failure", ERROR));

			// Error group 1
			errorGroup1Items.Add(new StatusItem("xmtr_specific_status_0", 1, "Frequency Fault", "", "", ERROR));
			// All items from here on pass empty strings as the fourth and fifth arguments, whereas
			// the device status items fill the fifth with a sentence. The variable name must match
			// the string given to the matching CommunicationData entry below, so rename both
			// together.
			errorGroup1Items.Add(new StatusItem("xmtr_specific_status_0", 2, "Signal Fault", "", "", ERROR));
			errorGroup1Items.Add(new StatusItem("xmtr_specific_status_0", 4, "EEPROM Fault", "", "", ERROR));
			errorGroup1Items.Add(new StatusItem("xmtr_specific_status_0", 8, "CPU Fault", "", "", ERROR));
			errorGroup1Items.Add(new StatusItem("xmtr_specific_status_0", 16, "DSP Fault", "", "", ERROR));
			errorGroup1Items.Add(new StatusItem("xmtr_specific_status_0", 32, "Sens1 Sig Fault", "", "", ERROR));
			errorGroup1Items.Add(new StatusItem("xmtr_specific_status_0", 64, "Sens2 Sig Fault", "", "", ERROR));
			errorGroup1Items.Add(new StatusItem("xmtr_specific_status_0", 128, "Temp Sens Fault", "", "", ERROR));
			// Error group 2
			errorGroup2Items.Add(new StatusItem("xmtr_specific_status_1", 1, "DP Config Fault", "", "", ERROR));
			errorGroup2Items.Add(new StatusItem("xmtr_specific_status_1", 2, "DP Comm Fault", "", "", ERROR));
			errorGroup2Items.Add(new StatusItem("xmtr_specific_status_1", 4, "DP Count Fault", "", "", ERROR));
			errorGroup2Items.Add(new StatusItem("xmtr_specific_status_1", 8, "Fault 12", "", "", ERROR));
			errorGroup2Items.Add(new StatusItem("xmtr_specific_status_1", 16, "Fault 13", "", "", ERROR));
			errorGroup2Items.Add(new StatusItem("xmtr_specific_status_1", 32, "Fault 14", "", "", ERROR));
			errorGroup2Items.Add(new StatusItem("xmtr_specific_status_1", 64, "Fault 15", "", "", ERROR));
			errorGroup2Items.Add(new StatusItem("xmtr_specific_status_1", 128, "Fault 16", "", "", ERROR));

			// Alarm group1
			alarmGroup1Items.Add(new StatusItem("xmtr_specific_status_2", 1, "Mass flo L alm", "", "", ERROR));
			alarmGroup1Items.Add(new StatusItem("xmtr_specific_status_2", 2, "Mass flo H alm", "", "", ERROR));
			alarmGroup1Items.Add(new StatusItem("xmtr_specific_status_2", 4, "Vol flo L alm", "", "", ERROR));
			alarmGroup1Items.Add(new StatusItem("xmtr_specific_status_2", 8, "Vol flo H alm", "", "", ERROR));
			alarmGroup1Items.Add(new StatusItem("xmtr_specific_status_2", 16, "Dens L alm", "", "", ERROR));
			alarmGroup1Items.Add(new StatusItem("xmtr_specific_status_2", 32, "Dens H alm", "", "", ERROR));
			alarmGroup1Items.Add(new StatusItem("xmtr_specific_status_2", 64, "Temp L alm", "", "", ERROR));
			alarmGroup1Items.Add(new StatusItem("xmtr_specific_status_2", 128, "Temp H alm", "", "", ERROR));
			// Alarm group2
			alarmGroup2Items.Add(new StatusItem("xmtr_specific_status_3", 1, "Conc L alm", "", "", ERROR));
			alarmGroup2Items.Add(new StatusItem("xmtr_specific_status_3", 2, "Conc H alm", "", "", ERROR));
			alarmGroup2Items.Add(new StatusItem("xmtr_specific_status_3", 4, "Net flo L alm", "", "", ERROR));
			alarmGroup2Items.Add(new StatusItem("xmtr_specific_status_3", 8, "Net flo H alm", "", "", ERROR));
			alarmGroup2Items.Add(new StatusItem("xmtr_specific_status_3", 16, "Total thr exceed", "", "", ERROR));
			alarmGroup2Items.Add(new StatusItem("xmtr_specific_status_3", 32, "Slug Detection", "", "", ERROR));
			alarmGroup2Items.Add(new StatusItem("xmtr_specific_status_3", 64, "Empty Pipe Det.", "", "", ERROR));
			alarmGroup2Items.Add(new StatusItem("xmtr_specific_status_3", 128, "Corrosion Detect", "", "", ERROR));

			// Warning group 1
			warnGroup1Items.Add(new StatusItem("xmtr_specific_status_4", 1, "Dens val<0.3kg/l", "", "", ERROR));
			warnGroup1Items.Add(new StatusItem("xmtr_specific_status_4", 2, "Fix dens active", "", "", ERROR));
			warnGroup1Items.Add(new StatusItem("xmtr_specific_status_4", 4, "Fix temp active", "", "", ERROR));
			warnGroup1Items.Add(new StatusItem("xmtr_specific_status_4", 8, "Fix massflo act.", "", "", ERROR));
			warnGroup1Items.Add(new StatusItem("xmtr_specific_status_4", 16, "AZ in progress", "", "", ERROR));
			warnGroup1Items.Add(new StatusItem("xmtr_specific_status_4", 32, "AZ value overrng", "", "", ERROR));
			warnGroup1Items.Add(new StatusItem("xmtr_specific_status_4", 64, "AZ fluct overrng", "", "", ERROR));
			warnGroup1Items.Add(new StatusItem("xmtr_specific_status_4", 128, "Sens simul activ", "", "", ERROR));
			// Warning group 2
			warnGroup2Items.Add(new StatusItem("xmtr_specific_status_5", 1, "Ana out1 fixed", "", "", ERROR));
			warnGroup2Items.Add(new StatusItem("xmtr_specific_status_5", 2, "Ana out1 sat", "", "", ERROR));
			warnGroup2Items.Add(new StatusItem("xmtr_specific_status_5", 4, "Ana out2 sat", "", "", ERROR));
			warnGroup2Items.Add(new StatusItem("xmtr_specific_status_5", 8, "Pls out1 sat", "", "", ERROR));
			warnGroup2Items.Add(new StatusItem("xmtr_specific_status_5", 16, "Pls out2 sat", "", "", ERROR));
			warnGroup2Items.Add(new StatusItem("xmtr_specific_status_5", 32, "Warning 14", "", "", ERROR));
			warnGroup2Items.Add(new StatusItem("xmtr_specific_status_5", 64, "Warning 15", "", "", ERROR));
			warnGroup2Items.Add(new StatusItem("xmtr_specific_status_5", 128, "Warning 16", "", "", ERROR));

			// 通信データの作成
			// PV用の通信データの作成 new CommunicationData（読出し変数名、HART-Command、エラーコード配列の位置、ステータスエリアのスタート位置）
			commDataList.Add(new CommunicationData("__DEVICE_STATUS", 48, 1, 1));
			// The third argument steps from 1 to 7 in the same order as the status lists and
			// alarmList entries, so __DEVICE_STATUS is 1 and xmtr_specific_status_5 is 7. Every
			// entry passes 48 as the HART command and 1 as the status area start. Keep these
			// positions in step with the list order if an entry is added or moved.
			commDataList.Add(new CommunicationData("xmtr_specific_status_0", 48, 2, 1));
			commDataList.Add(new CommunicationData("xmtr_specific_status_1", 48, 3, 1));
			commDataList.Add(new CommunicationData("xmtr_specific_status_2", 48, 4, 1));
			commDataList.Add(new CommunicationData("xmtr_specific_status_3", 48, 5, 1));
			commDataList.Add(new CommunicationData("xmtr_specific_status_4", 48, 6, 1));
			commDataList.Add(new CommunicationData("xmtr_specific_status_5", 48, 7, 1));
            
			// Like CreateDeviceStatusList, this always returns true, and the constructor ignores
			// the result.
			return true;
		}
		#endregion

		/// <summary>
		/// アラーム項目の格納リスト
		/// </summary>
		public Dictionary<string, string> AlarmList
		{
			get { return alarmList; }
			// The setter swaps in the caller's dictionary reference, so the built titles are lost,
			// and assigning null makes the getter return null.
			set { alarmList = value; }
		}
		/// <summary>
		/// Device Status Info.のリスト
		/// </summary>
		public List<StatusItem> DeviceStatusItems
		{
			get { return deviceStatusItems; }
			// Each getter hands out the live list rather than a copy, so a caller's Add or Remove
			// changes this model. Each setter replaces the list built in the constructor.
			set { deviceStatusItems = value; }
		}
		/// <summary>
		/// Error group 1 Info.のリスト
		/// </summary>
		public List<StatusItem> ErrorGroup1Items
		{
			get { return errorGroup1Items; }
			set { errorGroup1Items = value; }
		}
		/// <summary>
		/// Error group 2 Info.のリスト
		/// </summary>
		public List<StatusItem> ErrorGroup2Items
		{
			get { return errorGroup2Items; }
			set { errorGroup2Items = value; }
		}
		/// <summary>
		/// Alarm group 1 Info.のリスト
		/// </summary>
		public List<StatusItem> AlarmGroup1Items
		{
			get { return alarmGroup1Items; }
			set { alarmGroup1Items = value; }
		}
		/// <summary>
		/// Alarm group 2 Info.のリスト
		/// </summary>
		public List<StatusItem> AlarmGroup2Items
		{
			get { return alarmGroup2Items; }
			set { alarmGroup2Items = value; }
		}
		/// <summary>
		/// Warning group 1 Info.のリスト
		/// </summary>
		public List<StatusItem> WarnGroup1Items
		{
			get { return warnGroup1Items; }
			set { warnGroup1Items = value; }
		}
		/// <summary>
		/// Warning group 2 Info.のリスト
		/// </summary>
		public List<StatusItem> WarnGroup2Items
		{
			get { return warnGroup2Items; }
			set { warnGroup2Items = value; }
		}
		//----------------------------------↑アラーム関連
		

		/// <summary>
		/// プロセス変数選択用リスト
		/// </summary>
		public Dictionary<string, string> VariableList
		{
			get { return variableList; }
			set { variableList = value; }
		}
		/// <summary>
		/// プロセス変数選択前に読み込み必要な変数用リスト
		/// </summary>
		public Dictionary<string, string> PreReadVariableList
		{
			get { return preReadVariableList; }
			set { preReadVariableList = value; }
		}
		#region IDeviceStatusDataModel メンバ
		/// <summary>
		/// This property sits in the region named for IDeviceStatusDataModel and returns the live
		/// list filled by CreateDeviceStatusData.
		/// </summary>
		public List<ICommunicationData> CommDataList
		{
			get { return commDataList; }
			set { commDataList = value; }
		}
		#endregion

		/// <summary>
		/// VariableListを作成する
		/// </summary>
		private void CreateVariableList()
		{
			// Key and value are the same variable name in each entry, so a lookup by key returns
			// the key itself.
			variableList.Add("mass_flow_digital_value", "mass_flow_digital_value");
			variableList.Add("vol_flow_digital_value", "vol_flow_digital_value");
			variableList.Add("dens_digital_value", "dens_digital_value");
			variableList.Add("temp_digital_value", "temp_digital_value");
			variableList.Add("concentrat_digital_value", "concentrat_digital_value");
			variableList.Add("net_flow_digital_value", "net_flow_digital_value");
			variableList.Add("drive_gain", "drive_gain");

			// Keys end in _units and values are the matching _digital_units variable names. There
			// is one entry for each value variable above except drive_gain, which has no unit
			// entry.
			preReadVariableList.Add("mass_flow_units", "mass_flow_digital_units");
			preReadVariableList.Add("vol_flow_units", "vol_flow_digital_units");
			preReadVariableList.Add("density_units", "dens_digital_units");
			preReadVariableList.Add("temperature_units", "temp_digital_units");
			preReadVariableList.Add("concentrat_units", "concentrat_digital_units");
			preReadVariableList.Add("net_flow_units", "net_flow_digital_units");
		}
	}
}
