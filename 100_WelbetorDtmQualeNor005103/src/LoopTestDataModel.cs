/*
 * Holds the fixed settings and the variable-name maps for a loop test display, along with slots
 * for the values a caller reads and writes back. The constructor sets the axis range, the title
 * and the PV label. It then creates the four dictionaries and fills each with a single entry. The
 * four numeric value properties start at 0.0 and change only through their public setters.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;

namespace Welbetor.Dtm.QualeNor._005103
{
    public class LoopTestDataModel
    {
        private double minAxis; // -2.5 percent
        private double maxAxis; // 110 percent

        private string title;

        // device image
        private ImageSource deviceImage;

        // PV
        private string processVariableLabel = null;
        private double primaryValue = 0.0;
        private double primaryValueUnit = 0.0;

        // Analog Output
        private double analogOutputValue = 0.0;
        private double analogOutputValueUnit = 0.0;

        // pre-read variables
        private Dictionary<string, string> preReadVariable;

        // variablenames to read
        private Dictionary<string, string> dictPVValue = null;
        private Dictionary<string, string> dictPVPercent = null;
        private Dictionary<string, string> dictAOValue = null;

        /// <summary>
        /// The dictionaries are created before CreateVariableList runs, since that method calls Add
        /// on each of them.
        /// </summary>
        public LoopTestDataModel()
        {
            // These axis limits match the range in the title. On a 4–20 mA loop with a 16 mA span,
            // -2.5% gives 4 − 0.4 = 3.6 mA and 110% gives 4 + 17.6 = 21.6 mA.
            this.minAxis = -2.5;
            this.maxAxis = 110;
            this.title = "This feature can be used to output a fixed current from 3.6mA(-2.5%) to 21.6mA(110%)for loop checks.";
            this.processVariableLabel = "Primary Variable (PV)";

            this.dictPVValue = new Dictionary<string, string>();
            this.dictPVPercent = new Dictionary<string, string>();
            this.dictAOValue = new Dictionary<string, string>();
            this.preReadVariable = new Dictionary<string, string>();

            CreateVariableList();
        }

        #region member property

        /// <summary>
        /// The private setters mean MinAxis, MaxAxis and Title can only be set inside this class,
        /// and here only the constructor sets them.
        /// </summary>
        public double MinAxis
        {
            get { return minAxis; }
            private set { this.minAxis = value; }
        }

        public double MaxAxis
        {
            get { return maxAxis; }
            private set { this.maxAxis = value; }
        }

        public string Title
        {
            get { return title; }
            private set { this.title = value; }
        }

        public ImageSource DeviceImage
        {
            get { return this.deviceImage; }
            set { this.deviceImage = value; }
        }

        /// <summary>
        /// Read-only, so the label stays "Primary Variable (PV)" for the life of the instance.
        /// </summary>
        public string ProcessVariableLabel
        {
            get { return this.processVariableLabel; }
        }

        public double PrimaryValue
        {
            get { return this.primaryValue; }
            set { this.primaryValue = value; }
        }

        public double PrimaryValueUnit
        {
            get { return this.primaryValueUnit; }
            set { this.primaryValueUnit = value; }
        }

        public double AnalogOutputValue
        {
            get { return this.analogOutputValue; }
            set { this.analogOutputValue = value; }
        }

        public double AnalogOutputValueUnit
        {
            get { return this.analogOutputValueUnit; }
            set { this.analogOutputValueUnit = value; }
        }

        /// <summary>
        /// Like the three maps below, this returns the live dictionary, so changes made by callers
        /// are visible to this model.
        /// </summary>
        public Dictionary<string, string> PreReadVariable
        {
            get { return this.preReadVariable; }
            set { this.preReadVariable = value; }
        }

        public Dictionary<string, string> DictPVValue
        {
            get { return this.dictPVValue; }
            set { this.dictPVValue = value; }
        }

        public Dictionary<string, string> DictPVPercent
        {
            get { return this.dictPVPercent; }
            set { this.dictPVPercent = value; }
        }

        public Dictionary<string, string> DictAOValue
        {
            get { return this.dictAOValue; }
            set { this.dictAOValue = value; }
        }
        #endregion

        /// <summary>
        /// Puts one variable in each map: the PV value, the PV percent, the analog output value and
        /// the pressure units to read first. Each key equals its value.
        /// </summary>
        private void CreateVariableList()
        {
            // variable name and display name
            dictPVValue.Add("pressure_value", "pressure_value");
            dictPVPercent.Add("pressure_percent_range", "pressure_percent_range");
            dictAOValue.Add("analog_output_value", "analog_output_value");
            preReadVariable.Add("pressure_units", "pressure_units");
        }
    }
}
