/*
 * Holds the fixed settings and variable-name dictionaries for a loop test that outputs a fixed
 * current for either the primary or the secondary variable, chosen by a function id. The
 * constructor sets the chart axis, the description text and both labels, allocates four
 * dictionaries and then fills them through CreateVariableList. ProcessVariableLabel picks its
 * label from the same id. The measured values, output values and device image are plain settable
 * slots for callers to fill.
 */
using System.Collections.Generic;
using System.Windows.Media;


namespace Welbetor.Dtm.QualeNor._004204
{
	/// <summary>
	/// LoopTestのデータソース情報を格納する
	/// </summary>
	public class LoopTestDataModel
	{
		#region Attributes
		// 軸最小値
		private double minAxis;
		// 軸最大値
		private double maxAxis;
		// 説明文
		private string title;
		// デバイスイメージ
		private ImageSource deviceImage;
		// プロセス変数選択用ラベル1
		private string processVariableLabel1;
		// プロセス変数選択用ラベル2
		private string processVariableLabel2;
		// 測定値
		private double primaryValue;
		// 測定値の単位
		private double primaryValueUnit;
		// PVのアナログ出力値
		private double analogOutputValue;
		// PVのアナログ出力値の単位
		private double analogOutputValueUnit;

		// 測定値選択前読み込み変数用リスト
		Dictionary<string, string> preReadVariable;

		// プロセス変数選択用リスト測定値
		Dictionary<string, string> dictPVValue;
		// プロセス変数選択用リストレンジ%値
		Dictionary<string, string> dictPVPercent;
		// プロセス変数選択用リスト出力電流値
		Dictionary<string, string> dictAOValue;

		/// <summary>
		/// Function Name
		/// 9 : PVボタン
		/// 10 : SVボタン
		/// </summary>
		private int functionId = 9;
		#endregion

		#region Constructor & Destructor
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LoopTestDataModel(int _functionId)
		{
			// Axis bounds are in percent of range and match the title text. -10% is 2.4 mA and
			// 110% is 21.6 mA, a span of 19.2 mA over 120 points, or 0.16 mA per percent. That
			// puts 0% at 4 mA and 100% at 20 mA.
			minAxis = -10d;
			maxAxis = 110d;
			title = "This feature can be used to output a fixed current from 2.4mA(-10%) to 21.6mA(110%)for loop checks.";
			processVariableLabel1 = "Primary Variable (PV)";
			processVariableLabel2 = "Secondary Variable (SV)";
			// プロセス変数選択用のリスト用
			dictPVValue = new Dictionary<string, string>();
			dictPVPercent = new Dictionary<string, string>();
			dictAOValue = new Dictionary<string, string>();
			// All four dictionaries must exist before CreateVariableList runs, since it only calls
			// Add on them.
			preReadVariable = new Dictionary<string, string>();

			// This overwrites the field's default of 9. CreateVariableList is virtual, so a
			// derived override runs here before the derived constructor body, and it can rely only
			// on fields set by initializers or by this constructor.
			functionId = _functionId;
			CreateVariableList(functionId);
		}
		#endregion

		#region Properties
		/// <summary>
		/// MinAxis
		/// </summary>
		public double MinAxis
		{
			get { return minAxis; }
			// The axis bounds and title have private setters, so only this class can change them
			// after construction.
			private set { minAxis = value; }
		}
		/// <summary>
		/// MaxAxis
		/// </summary>
		public double MaxAxis
		{
			get { return maxAxis; }
			private set { maxAxis = value; }
		}
		/// <summary>
		/// 説明文
		/// </summary>
		public string Title
		{
			get { return title; }
			private set { title = value; }
		}
		/// <summary>
		/// デバイスイメージ
		/// </summary>
		public ImageSource DeviceImage
		{
			// This class never assigns deviceImage, so it stays null until a caller sets it.
			get { return deviceImage; }
			set { deviceImage = value; }
		}
		/// <summary>
		/// プロセス変数選択のラベル
		/// </summary>
		public string ProcessVariableLabel
		{
			get { 
					// Only the exact value 9 yields the PV label; 10 and any other value fall
					// through to the SV label.
					if (functionId == 9)
					{
						return processVariableLabel1;
					}
					else
					{
						return processVariableLabel2;
					}
				}
		}
		/// <summary>
		/// 測定値
		/// </summary>
		public double PrimaryValue
		{
			get { return primaryValue; }
			// This value and the three numeric properties below start at 0. They are only stored
			// and returned, and nothing here converts between them.
			set { primaryValue = value; }
		}
		/// <summary>
		/// 測定値の単位
		/// </summary>
		public double PrimaryValueUnit
		{
			get { return primaryValueUnit; }
			set { primaryValueUnit = value; }
		}
		/// <summary>
		/// PVのアナログ出力値
		/// </summary>
		public double AnalogOutputValue
		{
			get { return analogOutputValue; }
			set { analogOutputValue = value; }
		}
		/// <summary>
		/// PVのアナログ出力値の単位
		/// </summary>
		public double AnalogOutputValueUnit
		{
			get { return analogOutputValueUnit; }
			set { analogOutputValueUnit = value; }
		}
		/// <summary>
		/// 測定値選択前に読み込む項目の辞書
		/// </summary>
		public Dictionary<string, string> PreReadVariable
		{
			get { return preReadVariable; }
			set { preReadVariable = value; }
		}
		/// <summary>
		/// プロセス変数選択用の辞書
		/// </summary>
		public Dictionary<string, string> DictPVValue
		{
			get { return dictPVValue; }
			set { dictPVValue = value; }
		}
		/// <summary>
		/// Holds a single percent_range entry whose value ends in _1 or _2, depending on the branch
		/// taken in CreateVariableList.
		/// </summary>
		public Dictionary<string, string> DictPVPercent
		{
			get { return dictPVPercent; }
			set { dictPVPercent = value; }
		}
		/// <summary>
		/// アナログ出力値用の辞書
		/// </summary>
		public Dictionary<string, string> DictAOValue
		{
			get { return dictAOValue; }
			set { dictAOValue = value; }
		}
		#endregion

		#region Create用
		/// <summary>
		/// DictPVValue,DictAOValue,PreReadVariableを作成する
		/// </summary>
		public virtual void CreateVariableList(int functionId)
		{
			// The parameter shadows the field of the same name, and the branch follows the
			// argument. Calling with an id other than the constructor's fills the dictionaries for
			// the other variable while ProcessVariableLabel still follows the field. A second call
			// on the same instance throws ArgumentException, because Add rejects keys already
			// present.
			if (functionId == 9)
			{
				// プロセス変数選択用の辞書
				DictPVValue.Add("mass_flow", "mass_flow_digital_value");
				// The PV set has seven value entries, the last being blank, which maps to
				// unknown_digital_value.
				DictPVValue.Add("vol_flow", "vol_flow_digital_value");
				DictPVValue.Add("density", "dens_digital_value");
				DictPVValue.Add("temperature", "temp_digital_value");
				DictPVValue.Add("concentrat", "concentrat_digital_value");
				DictPVValue.Add("net_flow", "net_flow_digital_value");
				DictPVValue.Add("blank", "unknown_digital_value");
				// The PV branch uses the names ending in _1 for the percent and analog output
				// values.
				DictPVPercent.Add("percent_range", "percent_range_1");
				DictAOValue.Add("analog_output_value", "analog_value_1");

				// 測定値選択前に読み込む項目の辞書
				PreReadVariable.Add("mass_flow_units", "mass_flow_digital_units");
				PreReadVariable.Add("vol_flow_units", "vol_flow_digital_units");
				PreReadVariable.Add("density_units", "dens_digital_units");
				PreReadVariable.Add("temperature_units", "temp_digital_units");
				PreReadVariable.Add("concentrat_units", "concentrat_digital_units");
				PreReadVariable.Add("net_flow_units", "net_flow_digital_units");
				PreReadVariable.Add("blank_units", "unknown_digital_units");
				// variable_code maps to primary_variable_code here and to secondary_variable_code
				// in the other branch. The other ten PreReadVariable keys and values are identical
				// in both branches.
				PreReadVariable.Add("variable_code", "primary_variable_code");
				PreReadVariable.Add("phase_shift_proc", "phase_shift_proc");
				PreReadVariable.Add("exi_output_select", "exi_output_select");
				PreReadVariable.Add("analog_output_units", "analog_units");
			}
			else
			{
				// プロセス変数選択用の辞書
				dictPVValue.Add("mass_flow", "mass_flow_digital_value");
				// After the seven value entries shared with the PV branch, the SV branch adds six
				// totalizer value names, forward and reverse, for mass, volume and net.
				dictPVValue.Add("vol_flow", "vol_flow_digital_value");
				dictPVValue.Add("density", "dens_digital_value");
				dictPVValue.Add("temperature", "temp_digital_value");
				dictPVValue.Add("concentrat", "concentrat_digital_value");
				dictPVValue.Add("net_flow", "net_flow_digital_value");
				dictPVValue.Add("blank", "unknown_digital_value");
				dictPVValue.Add("mass_total_for", "total_for_mass_digital_value");
				dictPVValue.Add("mass_total_rev", "total_rev_mass_digital_value");
				dictPVValue.Add("vol_total_for", "total_for_vol_digital_value");
				dictPVValue.Add("vol_total_rev", "total_rev_vol_digital_value");
				dictPVValue.Add("net_total_for", "total_for_net_digital_value");
				dictPVValue.Add("net_total_rev", "total_rev_net_digital_value");
				// Names ending in _2 take the place of the _1 names used in the PV branch.
				DictPVPercent.Add("percent_range", "percent_range_2");
				dictAOValue.Add("analog_output_value", "analog_value_2");

				// 測定値選択前に読み込む項目の辞書
				PreReadVariable.Add("mass_flow_units", "mass_flow_digital_units");
				PreReadVariable.Add("vol_flow_units", "vol_flow_digital_units");
				PreReadVariable.Add("density_units", "dens_digital_units");
				PreReadVariable.Add("temperature_units", "temp_digital_units");
				PreReadVariable.Add("concentrat_units", "concentrat_digital_units");
				PreReadVariable.Add("net_flow_units", "net_flow_digital_units");
				PreReadVariable.Add("blank_units", "unknown_digital_units");
				dictPVValue.Add("mass_total_fork_units", "total_for_mass_digital_units");
				dictPVValue.Add("mass_total_revk_units", "total_rev_mass_digital_units");
				dictPVValue.Add("vol_total_fork_units", "total_for_vol_digital_units");
				dictPVValue.Add("vol_total_revk_units", "total_rev_vol_digital_units");
				dictPVValue.Add("net_total_fork_units", "total_for_net_digital_units");
				dictPVValue.Add("net_total_revk_units", "total_rev_net_digital_units");
				PreReadVariable.Add("variable_code", "secondary_variable_code");
				PreReadVariable.Add("phase_shift_proc", "phase_shift_proc");
				PreReadVariable.Add("exi_output_select", "exi_output_select");
				PreReadVariable.Add("analog_output_units", "analog_units");
			}
		}
		#endregion
	}
}
