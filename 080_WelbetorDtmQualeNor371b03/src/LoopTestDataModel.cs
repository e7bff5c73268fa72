using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371b03
{
    /// <summary>
    /// Loop-test data for the first analog output (Analog_out1): axis range, labels, and the device
    /// variable names read for the primary value, its unit and the output.
    /// </summary>
    public class LoopTestDataModel
    {
        protected int functionId;
        protected double minAxis;
        protected double maxAxis;
        protected string title;
        protected System.Windows.Media.ImageSource deviceImage;
        protected string processVariableLabel;
        protected double primaryValue;
        protected double primaryValueUnit;
        protected double analogOutputValue;
        protected double analogOutputValueUnit;
        protected Dictionary<string, string> preReadVariable;
        protected Dictionary<string, string> preReadPVUnit;
        protected Dictionary<string, string> dictPVValue;
        protected Dictionary<string, string> dictPVPercent;
        protected Dictionary<string, string> dictAOValue;
        protected LoopTestCommunicationDataModel _loopTestCommunicationDataModel;


        public LoopTestDataModel(int funcId)
        {
            // The axis is in percent of range. The title's end points imply a 4 to 20 mA span:
            // -10% is 4 + 16 × -0.10 = 2.4 mA and 110% is 4 + 16 × 1.10 = 21.6 mA.
            minAxis = -10.0;
            maxAxis = 110.0;
            title = "This feature can be used to output a fixed current from 2.4mA(-10%) to 21.6mA(110%)for loop checks.";
            processVariableLabel = "Primary Variable (PV)";
            // The dictionaries must exist before the virtual CreateVariableList call, because an
            // override fills them as well.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();
            // This virtual call runs a derived override before the derived constructor body.
            // functionId is assigned only afterwards, so no override can rely on it.
            CreateVariableList();
            functionId = funcId;
            // Built last because it is handed this model and reads PreReadVariable from it.
            // Derived classes may replace it.
            _loopTestCommunicationDataModel = new LoopTestCommunicationDataModel371b03(this);
        }

        /// <summary>
        /// Gets the min axis.
        /// </summary>
        /// <value>The min axis.</value>
        public double MinAxis
        {
            get { return this.minAxis; }
            private set { this.minAxis = value; }
        }

        /// <summary>
        /// Gets the max axis.
        /// </summary>
        /// <value>The max axis.</value>
        public double MaxAxis
        {
            get { return this.maxAxis; }
            private set { this.maxAxis = value; }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return this.title; }
            private set { this.title = value; }
        }

        /// <summary>
        /// Gets the device image.
        /// </summary>
        /// <value>The device image.</value>
        public System.Windows.Media.ImageSource DeviceImage
        {
            get { return this.deviceImage; }
            set { this.deviceImage = value; }
        }

        /// <summary>
        /// Gets the label of processVariable.
        /// </summary>
        /// <value>The label of processVariable.</value>
        public string ProcessVariableLabel
        {
            get { return this.processVariableLabel; }
        }

        /// <summary>
        /// Gets or sets the primary value.
        /// </summary>
        /// <value>The primary value.</value>
        public double PrimaryValue
        {
            get { return this.primaryValue; }
            set { this.primaryValue = value; }
        }

        /// <summary>
        /// Gets or sets the primary value unit.
        /// </summary>
        /// <value>The primary value unit.</value>
        public double PrimaryValueUnit
        {
            get { return this.primaryValueUnit; }
            set { this.primaryValueUnit = value; }
        }

        /// <summary>
        /// Gets or sets the analog output value.
        /// </summary>
        /// <value>The analog output value.</value>
        public double AnalogOutputValue
        {
            get { return this.analogOutputValue; }
            set { this.analogOutputValue = value; }
        }

        /// <summary>
        /// Gets or sets the analog output value unit.
        /// </summary>
        /// <value>The analog output value unit.</value>
        public double AnalogOutputValueUnit
        {
            get { return this.analogOutputValueUnit; }
            set { this.analogOutputValueUnit = value; }
        }

        /// <summary>
        /// Gets or sets the prereadVariable.
        /// </summary>
        /// <value>The prereadVariable.</value>
        public Dictionary<string, string> PreReadVariable
        {
            get { return this.preReadVariable; }
            set { this.preReadVariable = value; }
        }

        /// <summary>
        /// Gets or sets the prereadPVUnit.
        /// </summary>
        /// <value>The prereadPVUnit.</value>
        public Dictionary<string, string> PreReadPVUnit
        {
            get { return this.preReadPVUnit; }
            set { this.preReadPVUnit = value; }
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

        public LoopTestCommunicationDataModel LoopTestCommunicationDataModel
        {
            get { return _loopTestCommunicationDataModel; }
            set { _loopTestCommunicationDataModel = value; }
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so this runs only once per set of dictionaries.
        /// Keys are plugin names, and values are device variable names.
        /// </summary>
        public virtual void CreateVariableList()
        {
            dictPVValue.Add("velocity_value", "Velocity_var");           // VELOCITY
            dictPVValue.Add("volume_flow_value", "Volume_var");          // VOLUME_FLOW
            dictPVValue.Add("mass_flow_value", "Mass_var");              // MASS

            dictPVPercent.Add("percent_range", "PV_per_rnge");

            dictAOValue.Add("analog_output_value", "Analog_out1");

            // for unit
            preReadPVUnit.Add("velocity_unit", "Velocity_flow_unit");
            preReadPVUnit.Add("volume_flow_unit", "Volume_flow_unit_disp");
            preReadPVUnit.Add("mass_flow_unit", "Mass_flow_unit_disp");

            // for PV Unit enum
            preReadVariable.Add("variable_code", "PV_flow_select");
        }
    }
}
