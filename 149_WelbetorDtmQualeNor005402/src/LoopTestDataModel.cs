/*
 * Holds the settings and values behind the loop test screen. The constructor sets axis limits of
 * -1.25 and 110, a title, a fixed process-variable label and four name dictionaries. The value,
 * unit and image fields start at 0 or null and change only through their public setters. Unlike
 * DeviceStatusDataModel, some dictionary keys here differ from their values, so lookups must use
 * the key side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Welbetor.Dtm.QualeNor._005402
{
    /// <summary>
    /// Loop Test画面のデータモデル
    /// </summary>
    public class LoopTestDataModel
    {
        #region フィールド
        /// <summary>
        /// 最小値
        /// </summary>
        private double minAxis;
        /// <summary>
        /// 最大値
        /// </summary>
        private double maxAxis;
        
        /// <summary>
        /// title
        /// </summary>
        private string title;

        /// <summary>
        /// 製品画像
        /// </summary>
        private ImageSource deviceImage;

        /// <summary>
        /// PV表示名
        /// </summary>
        private string processVariableLabel;

        /// <summary>
        /// PV display value
        /// </summary>
        private double primaryValue;

        /// <summary>
        /// PV display value unit
        /// </summary>
        private double primaryValueUnit;

        /// <summary>
        /// AO display value
        /// </summary>
        private double analogOutputValue;

        /// <summary>
        /// AO display value unit
        /// </summary>
        private double analogOutputValueUnit;

        /// <summary>
        /// (事前読込用)画面上の変数名の一覧
        /// </summary>
        private Dictionary<string, string> preReadVariable;

        /// <summary>
        /// (各種値取得用)PVVのディディクション名と画面上の変数名
        /// </summary>
        private Dictionary<string, string> dictPVValue;
        /// <summary>
        /// (各種値取得用)PVVのディディクション名と画面上の変数名
        /// </summary>
        private Dictionary<string, string> dictPVPercent;

        /// <summary>
        /// (各種値取得用)AOVのディディクション名と画面上の変数名
        /// </summary>
        private Dictionary<string, string> dictAOValue;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoopTestDataModel()
        {
            // The axis range matches the title's percentages. On a 4–20 mA span of 16 mA, -1.25%
            // gives 4 + 16 × -0.0125 = 3.8 mA and 110% gives 4 + 16 × 1.1 = 21.6 mA. Changing
            // either limit leaves the title text out of step unless it is edited too.
            this.minAxis = -1.25;
            this.maxAxis = 110;
            this.title = "This feature can be used to output a fixed current from 3.8mA(-1.25%) to 21.6mA(110%)for loop checks.";
            this.processVariableLabel = "Primary Variable (PV)";
            // All four dictionaries must exist before CreateVariableList, which adds to them with
            // no null checks. deviceImage is not set here and stays null until a caller assigns
            // DeviceImage.
            this.dictPVValue = new Dictionary<string, string>();
            this.dictPVPercent = new Dictionary<string, string>();
            this.dictAOValue = new Dictionary<string, string>();
            this.preReadVariable = new Dictionary<string, string>();
            
            CreateVariableList();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 最小値(読取専用)
        /// </summary>
        public double MinAxis
        {
            // The private setter keeps MinAxis read-only outside this class; MaxAxis and Title
            // follow the same pattern.
            get { return minAxis; }
            private set { minAxis = value; }
        }

        /// <summary>
        /// 最大値(読取専用)
        /// </summary>
        public double MaxAxis
        {
            get { return maxAxis; }
            private set { maxAxis = value; }
        }

        /// <summary>
        /// 画面タイトル(読取専用)
        /// </summary>
        public string Title
        {
            get { return title; }
            private set { title = value; }
        }

        /// <summary>
        /// 製品画像
        /// </summary>
        public ImageSource DeviceImage
        {
            get { return deviceImage; }
            set { deviceImage = value; }
        }

        /// <summary>
        /// PV表示名(読取専用)
        /// </summary>
        public String ProcessVariableLabel
        {
            // With no setter at all, the label keeps the text assigned in the constructor.
            get { return processVariableLabel; }
        }

        /// <summary>
        /// PV display value
        /// </summary>
        public double PrimaryValue
        {
            // The displayed values start at 0. They are plain stores: nothing here compares them
            // with MinAxis or MaxAxis.
            get { return primaryValue; }
            set { primaryValue = value; }
        }
        /// <summary>
        /// PV display value unit
        /// </summary>
        public double PrimaryValueUnit
        {
            get { return primaryValueUnit; }
            set { primaryValueUnit = value; }
        }

        /// <summary>
        /// AO display value
        /// </summary>
        public double AnalogOutputValue
        {
            get { return analogOutputValue; }
            set { analogOutputValue = value; }
        }
        /// <summary>
        /// AO display value unit
        /// </summary>
        public double AnalogOutputValueUnit
        {
            get { return analogOutputValueUnit; }
            set { analogOutputValueUnit = value; }
        }
        /// <summary>
        /// (事前読込用)画面上の変数名の一覧
        /// </summary>
        public Dictionary<string, string> PreReadVariable
        {
            // This getter and the three below return the live dictionaries, so a caller's
            // additions change this model directly.
            get { return preReadVariable; }
            set { preReadVariable = value; }
        }
        /// <summary>
        /// (各種値取得用)PVのディディクション名と画面上の変数名
        /// </summary>
        public Dictionary<string, string> DictPVValue
        {
            get { return dictPVValue; }
            set { dictPVValue = value; }
        }

        /// <summary>
        /// (各種値取得用)PVのディディクション名と画面上の変数名
        /// </summary>
        public Dictionary<string, string> DictPVPercent
        {
            get { return dictPVPercent; }
            set { dictPVPercent = value; }
        }

        /// <summary>
        /// (各種値取得用)AOVのディディクション名と画面上の変数名
        /// </summary>
        public Dictionary<string, string> DictAOValue
        {
            get { return dictAOValue; }
            set { dictAOValue = value; }
        }
        #endregion
        /// <summary>
        /// Create variable list
        /// </summary>
        private void CreateVariableList()
        {
            // Keys are bare variable prefixes and values carry the _value suffix. The values are
            // the same five names DeviceStatusDataModel puts in its variableList.
            dictPVValue.Add("flow", "flow_value");
            dictPVValue.Add("pressure", "pressure_value");
            dictPVValue.Add("static_pressure", "static_pressure_value");
            dictPVValue.Add("et", "et_value");
            dictPVValue.Add("total_flow", "total_flow_value");
            // Here key and value differ: pressure_percent_range maps to flow_percent, and
            // analog_output_value maps to flow_ao_value. Looking one up by its value therefore
            // finds nothing.
            dictPVPercent.Add("pressure_percent_range", "flow_percent");
            dictAOValue.Add("analog_output_value", "flow_ao_value");
            preReadVariable.Add("flow_units", "flow_units");
            preReadVariable.Add("pressure_units", "pressure_units");
            preReadVariable.Add("static_pressure_units", "static_pressure_units");
            preReadVariable.Add("et_units", "et_units");
            preReadVariable.Add("total_flow_units", "total_flow_units");
            // variable_code is the one pre-read entry whose value, primary_variable_code, differs
            // from its key. The other five match DeviceStatusDataModel's pre-read units list.
            preReadVariable.Add("variable_code", "primary_variable_code");
        }
    }
}
