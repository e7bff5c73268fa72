/*
 * Supplies fixed display settings and variable-name tables for a loop test view: axis limits, a
 * title, a label, and four small dictionaries that map variable keys to names. The constructor
 * only fills those dictionaries; the numeric value properties start at zero and the image at null
 * until callers set them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Welbetor.Dtm.QualeNor;

namespace Welbetor.Dtm.QualeNor._375c0c
{
    /// <summary>
    /// Datamodel class for Loop test
    /// </summary>
    public class LoopTestDataModel
    {
        /// <summary>
        /// The axis limits match the percentages in the title; on a 4–20 mA span each percent is
        /// 0.16 mA, so −5% is 4 − 0.8 = 3.2 mA and 110% is 4 + 17.6 = 21.6 mA.
        /// </summary>
        private double minAxis=-5;
        private double maxAxis=110;
        private string title="This feature can be used to output a fixed current from 3.2mA(-5%) to 21.6mA(110%)for loop checks.";
        private ImageSource deviceImage;
        private string processVariableLabel = "Primary Variable (PV)";

        private Dictionary<string, string> dictPVValue = new Dictionary<string, string>();
        private Dictionary<string, string> dictPVPercent = new Dictionary<string, string>();
        private Dictionary<string, string> dictAOValue = new Dictionary<string, string>();
        private Dictionary<string, string> preReadVariable = new Dictionary<string, string>();

        private double primaryValue;
        private double primaryValueUnit;
        private double analogOutputValue;
        private double analogOutputValueUnit;

        public LoopTestDataModel()
        {
            CreateVariableList();
        }

        /// <summary>
        /// Min Axis Value
        /// </summary>
        public double MinAxis
        {
            // The setters of MinAxis, MaxAxis and Title are private and nothing in the class calls
            // them, so these values stay at their field initializers.
            get { return minAxis; }
            private set { minAxis = value; }
        }

        /// <summary>
        /// Max Axis Value
        /// </summary>
        public double MaxAxis
        {
            get { return maxAxis; }
            private set { maxAxis = value; }
        }

        /// <summary>
        /// Title of loop test view
        /// </summary>
        public string Title
        {
            get { return title; }
            private set { title = value; }
        }

        /// <summary>
        /// Null until a caller assigns an image.
        /// </summary>
        public ImageSource DeviceImage
        {
            get { return deviceImage; }
            set { deviceImage = value; }
        }

        public string ProcessVariableLabel
        {
            // Has no setter, so the label changes only by editing its initializer.
            get { return processVariableLabel; }
        }

        public double PrimaryValue
        {
            // These values are plain stored fields; setting one raises no change notification.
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

        /// <summary>
        /// pre read parameters 
        /// </summary>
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

        /// <summary>
        /// creating variable table
        /// </summary>
        private void CreateVariableList()
        {

            // Each table holds a single entry; the percent range and analog output keys map to
            // different names (percentRange and loopCurrent), while the pressure value and
            // pressure units keys map to themselves.
            this.dictPVValue.Add("pressure_value", "pressure_value");
            this.dictPVPercent.Add("pressure_percent_range", "percentRange");
            this.dictAOValue.Add("analog_output_value", "loopCurrent");

            this.preReadVariable.Add("pressure_units", "pressure_units");
        }
    }
}
