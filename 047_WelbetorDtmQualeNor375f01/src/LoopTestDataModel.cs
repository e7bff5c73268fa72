/*
 * Holds the fixed settings and name maps for a loop test view that outputs a fixed current. It
 * keeps axis limits in percent, an explanatory title, a PV label, four numeric fields that callers
 * set, and four string maps filled at construction. The maps name variables rather than holding
 * readings: process value names, a percent-of-range name, an analog output name and unit names.
 * Nothing here talks to a device.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Welbetor.Dtm.QualeNor._375f01;

namespace Welbetor.Dtm.QualeNor._375f01
{
    public class LoopTestDataModel
    {
        private double minAxis;
        private double maxAxis;
        private string title;
        private ImageSource deviceImage;
        private string processVariableLabel;
        private Double primaryValue;
        private Double primaryValueUnit;
        private Double analogOutputValue;
        private Double analogOutputValueUnit;

        private Dictionary<string, string> preReadVariable;
        private Dictionary<string, string> dictPVValue;
        private Dictionary<string, string> dictPVPercent;
        private Dictionary<string, string> dictAOValue;

        #region "Construnctor"
        public LoopTestDataModel()
        {
            // The axis runs from -2 to 105 percent, the same limits stated in the title. The
            // title's currents fit a 4 to 20 mA span of 16 mA: -2% gives 4 - 0.32 = 3.68 mA, and
            // 105% gives 4 + 16.8 = 20.8 mA.
            minAxis = -2;
            maxAxis = 105;
            title = "This feature can be used to output a fixed current from 3.68mA(-2.00%) to 20.8mA(105%)for loop checks.";
            processVariableLabel = "Primary Variable (PV)";
            // The maps must exist before CreateVariableList adds to them. That method would throw
            // if run twice, because Dictionary.Add rejects repeated keys.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();

            CreateVariableList();
        }
        #endregion

        #region  "Properties"

        /// <summary>
        /// MinAxis, MaxAxis and Title have private setters, so outside code can only read the
        /// values set by the constructor.
        /// </summary>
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
        public string Title
        {
            get { return title; }
            private set { title = value; }
        }

        public ImageSource DeviceImage
        {
            get { return deviceImage; }
            set { deviceImage = value; }
        }
        /// <summary>
        /// Read-only; the label is fixed by the constructor.
        /// </summary>
        public string ProcessVariableLabel
        {
            get { return processVariableLabel; }
        }

        /// <summary>
        /// These four values start at 0 and hold whatever a caller last assigned; the class neither
        /// computes nor checks them.
        /// </summary>
        public Double PrimaryValue
        {
            get { return primaryValue; }
            set { primaryValue = value; }
        }

        public Double PrimaryValueUnit
        {
            get { return primaryValueUnit; }
            set { primaryValueUnit = value; }
        }

        public Double AnalogOutputValue
        {
            get { return analogOutputValue; }
            set { analogOutputValue = value; }
        }
        public Double AnalogOutputValueUnit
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

        #endregion

        #region "Action"
        /// <summary>
        /// Fills the four maps. dictPVValue and the first nine unit entries repeat the names used
        /// by DeviceStatusDataModel, but they are separate dictionaries, so a change in one model
        /// does not reach the other.
        /// </summary>
        private void CreateVariableList()
        {
            dictPVValue.Add("sensor1", "sensor1Value");
            dictPVValue.Add("sensor1_Terminal", "s1_terminalValue");
            dictPVValue.Add("terminal", "terminalValue");
            dictPVValue.Add("sensor2", "sensor2Value");
            dictPVValue.Add("sensor2_Terminal", "s2_terminalValue");
            dictPVValue.Add("sensor1_sensor2", "s1_s2Value");
            dictPVValue.Add("sensor2_sensor1", "s2_s1Value");
            dictPVValue.Add("average", "averageValue");
            dictPVValue.Add("sensor_back", "sensor_backValue");
            dictPVPercent.Add("percent_range", "percentRange");
            dictAOValue.Add("analog_output_value", "loopCurrent");

            preReadVariable.Add("sensor1_units", "sensor1Units");
            preReadVariable.Add("sensor1_Terminal_units", "s1_terminalUnits");
            preReadVariable.Add("terminal_pressure_units", "terminalUnits");
            preReadVariable.Add("sensor2_units", "sensor2Units");
            preReadVariable.Add("sensor2_Terminal_units", "s2_terminalUnits");
            preReadVariable.Add("sensor1_sensor2_units", "s1_s2Units");
            preReadVariable.Add("sensor2_sensor1_units", "s2_s1Units");
            preReadVariable.Add("average_units", "averageUnits");
            preReadVariable.Add("sensor_back_units", "sensor_backUnits");
            // This is the only unit-map entry with no counterpart in DeviceStatusDataModel, and
            // unlike the others its value does not end in Units.
            preReadVariable.Add("variable_code", "primary_variable_code");
        }
        #endregion
    }
}
