/*
 * Holds the fixed axis range and title for a loop-check view, the values exchanged with that view,
 * and four key-to-name lookup tables. The axis limits and title come from field initializers and
 * can only change inside the class, while the numeric values start at zero and are freely
 * settable. The constructor allocates the four dictionaries and then fills them; because each
 * dictionary property has a public setter, a caller can replace or mutate the tables after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Welbetor.Dtm.QualeNor._375501
{
    public class LoopTestDataModel
    {

        // 変数定義
        private double minAxis = -1.25; // 最小値(-1.25%:バーチャート、3.8mA:ゲージ)
        /// <summary>
        /// Upper end of the axis, read through MaxAxis; with minAxis this gives a span of 110 -
        /// (-1.25) = 111.25 units.
        /// </summary>
        private double maxAxis = 110d; // 最大値(100%:バーチャート、20mA：ゲージ)

        private String title = "This feature can be used to output a fixed current from 3.8mA(-1.25%) to 21.6mA(110%)for loop checks.";
        private System.Windows.Media.ImageSource deviceImage; 

        // やり取りする変数のリスト
        private string processVariableLabel = "Primary Variable (PV)";
        /// <summary>
        /// These four values are plain fields with public get and set, and they stay 0 until a
        /// caller assigns them.
        /// </summary>
        private double primaryValue;
        private double primaryValueUnit;
        private double analogOutputValue;
        private double analogOutputValueUnit;
        /// <summary>
        /// Unlike the dictionaries in the other data models, these have no initializer and are null
        /// until the constructor runs.
        /// </summary>
        private Dictionary<string, string> preReadVariable;
        private Dictionary<string, string> dictPVValue;
        private Dictionary<string, string> dictPVPercent;
        private Dictionary<string, string> dictAOValue;

        // プロパティ定義
        public double MinAxis
        {
            get { return minAxis; }
            private set { minAxis = value; }
        }
        public double MaxAxis
        {
            get { return maxAxis; }
            private set { maxAxis = value; }
        }
        public String Title
        {
            get { return title; }
            private set { title = value; }
        }
        public System.Windows.Media.ImageSource DeviceImage
        {
            get { return deviceImage; }
            set { deviceImage = value; }
        }

        public string ProcessVariableLabel
        {
            get { return processVariableLabel; }
        }

        public double PrimaryValue
        {
            get { return primaryValue; }
            set { primaryValue = value; }
        }
        public double PrimaryValueUnit
        {
            get { return primaryValueUnit; }
            set { primaryValueUnit = value; }
        }
        public double AnalogOutputValue
        {
            get { return analogOutputValue; }
            set { analogOutputValue = value; }
        }
        public double AnalogOutputValueUnit
        {
            get { return analogOutputValueUnit; }
            set { analogOutputValueUnit = value; }
        }

        public Dictionary<string, string> PreReadVariable
        {
            get { return preReadVariable; }
            set { preReadVariable = value; }
        }

        public Dictionary<string, string> DictPVValue
        {
            get { return dictPVValue; }
            set { dictPVValue = value; }
        }

        public Dictionary<string, string> DictPVPercent
        {
            get { return dictPVPercent; }
            set { dictPVPercent = value; }
        }

        public Dictionary<string, string> DictAOValue
        {
            get { return dictAOValue; }
            set { dictAOValue = value; }
        }

        // コンストラクタ
        public  LoopTestDataModel()
        {
            // All four dictionaries must exist before CreateVariableList runs, because it calls
            // Add on each of them; swapping this order would throw NullReferenceException.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();
            CreateVariableList();

        }

        // メソッド定義
        // ローカル変数のリストを作成
        private void CreateVariableList()
        {
            // Each entry maps a key to a name string; Dictionary.Add throws ArgumentException on a
            // repeated key, so calling this method a second time on the same instance would fail
            // here.
            dictPVValue.Add("dp", "dp_value");
            dictPVValue.Add("pres1", "pres1_value");
            dictPVValue.Add("pres2", "pres2_value");

            dictPVPercent.Add("percent_range", "percentRange");

            dictAOValue.Add("loopCurrent", "loopCurrent");

            // Here keys and values can differ, for example "pres1_units" maps to
            // "pressure1_units", so lookups must use the key side.
            preReadVariable.Add("dp_units", "dp_units");
            preReadVariable.Add("pres1_units", "pressure1_units");
            preReadVariable.Add("pres2_units", "pressure2_units");
            preReadVariable.Add("variable_code", "primary_variable_code");

        }
    }
}
