/*
 * Holds the state of a loop test screen: chart axis range, title, labels, measured values, and
 * four maps from keys to device variable names. The constructor sets fixed defaults, fills the
 * maps through the virtual CreateVariableList and stores the function id. Last, it creates a
 * communication model holding this object, so that model can read PreReadVariable later. Derived
 * models override CreateVariableList and may replace the maps and the communication model once
 * this constructor returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371a01
{
    public class LoopTestDataModel
    {
        #region ProtectedFields
        /// <summary>
        /// Assigned only after CreateVariableList has run, so an override called from the
        /// constructor still sees 0.
        /// </summary>
        protected int functionId;

        /// <summary>
        /// Together with maxAxis this gives the -10 to 110 percent range named in the title. With
        /// 16 mA spanning 0 to 100 percent above 4 mA, -10% gives 4 - 1.6 = 2.4 mA and 110% gives 4
        /// + 17.6 = 21.6 mA.
        /// </summary>
        protected double minAxis;

        protected double maxAxis;

        protected string title;

        /// <summary>
        /// Stays null until a caller sets DeviceImage.
        /// </summary>
        protected System.Windows.Media.ImageSource deviceImage = null;

        /// <summary>
        /// LoopTest2DataModel overwrites this default label in its own constructor.
        /// </summary>
        protected string processVariableLabel;

        protected double primaryValue;

        protected double primaryValueUnit;

        protected double analogOutputValue;

        protected double analogOutputValueUnit;

        /// <summary>
        /// Its keys must match the ones the communication model asks for by name: variable_code,
        /// io_type_ao1, select_ms_code and sensor_type.
        /// </summary>
        protected Dictionary<string, string> preReadVariable;

        protected Dictionary<string, string> dictPVValue;

        protected Dictionary<string, string> dictPVPercent;

        protected Dictionary<string, string> dictAOValue;

        /// <summary>
        /// Created at the end of the constructor and replaceable through its property, as
        /// LoopTest2DataModel does.
        /// </summary>
        protected LoopTestCommunicationDataModel _loopTestCommunicationDataModel;

        #endregion 

        #region constructor
        /// <summary>
        /// LoopTestDataModel constructor
        /// </summary>
        public LoopTestDataModel(int funcId)
        {
            this.minAxis = -10;
            this.maxAxis = 110;
            this.title = "This feature can be used to output a fixed current from 2.4mA(-10%) to 21.6mA(110%)for loop checks.";
            this.processVariableLabel = "Primary Variable (PV)";
            // The maps are created before CreateVariableList because that method adds into them
            // directly.
            this.dictPVValue = new Dictionary<string, string>();
            this.dictPVPercent = new Dictionary<string, string>();
            this.dictAOValue = new Dictionary<string, string>();
            this.preReadVariable = new Dictionary<string, string>();
            // This is a virtual call from the constructor: a derived override runs before the
            // derived constructor body, while that class's uninitialized fields are still null.
            this.CreateVariableList();
            this.functionId = funcId;
            // Created last, so it receives a model whose maps are already filled.
            this._loopTestCommunicationDataModel = new LoopTestCommunicationDataModel371a01(this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// MinAxis
        /// </summary>
        /// <value>minAxis</value>
        public double MinAxis
        {
            get { return this.minAxis; }
            private set { this.minAxis = value; }
        }
        /// <summary>
        /// MaxAxis
        /// </summary>
        /// <value>maxAxis</value>
        public double MaxAxis
        {
            get { return this.maxAxis; }
            private set { this.maxAxis = value; }
        }
        /// <summary>
        /// Title
        /// </summary>
        /// <value>title</value>
        public string Title
        {
            get { return this.title; }
            private set { this.title = value; }
        }
        /// <summary>
        /// Device Image
        /// </summary>
        /// <returns>ImageSource</returns>
        public ImageSource DeviceImage
		{
            get
            {
                return this.deviceImage;
            }
            set { this.deviceImage = value; }
        }
        /// <summary>
        /// ProcessVariableLabel
        /// </summary>
        /// <value>processVariableLabel</value>
        public string ProcessVariableLabel
        {
            // There is no setter, so derived classes change the label only through the field.
            get { return this.processVariableLabel; }
        }
        /// <summary>
        /// PrimaryValue
        /// </summary>
        /// <value>primaryValue</value>
        public double PrimaryValue
        {
            get { return this.primaryValue; }
            set
            {
                this.primaryValue = value;
            }
        }
        /// <summary>
        /// PrimaryValueUnit
        /// </summary>
        /// <value>primaryValueUnit</value>
        public double PrimaryValueUnit
        {
            get { return this.primaryValueUnit; }
            set
            {
                this.primaryValueUnit = value;
            }
        }
        /// <summary>
        /// AnalogOutputValue
        /// </summary>
        /// <value>analogOutputValue</value>
        public double AnalogOutputValue
        {
            get { return this.analogOutputValue; }
            set
            {
                this.analogOutputValue = value;
            }
        }
        /// <summary>
        /// AnalogOutputValueUnit
        /// </summary>
        /// <value>analogOutputValueUnit</value>
        public double AnalogOutputValueUnit
        {
            get { return this.analogOutputValueUnit; }
            set
            {
                this.analogOutputValueUnit = value;
            }
        }

        /// <summary>
        /// PreReadVariable
        /// </summary>
        public Dictionary<string, string> PreReadVariable
        {
            // The communication model reads this on every parse, so a new map assigned here
            // affects all later decoding.
            get { return this.preReadVariable; }
            set { this.preReadVariable = value; }
        }
        /// <summary>
        /// Dictionaty of variable list of Primary Value
        /// </summary>
        public Dictionary<string, string> DictPVValue
		{
            get { return this.dictPVValue; }
            set { this.dictPVValue = value; }
        }
        /// <summary>
        /// Dictionaty of variable list of Primary Value Percent
        /// </summary>
        public Dictionary<string, string> DictPVPercent
		{
            get { return this.dictPVPercent; }
            set { this.dictPVPercent = value; }
        }
        /// <summary>
        /// Dictionaty of variable list of Analog Output Value
        /// </summary>
        public Dictionary<string, string> DictAOValue
		{
            get { return this.dictAOValue; }
            set { this.dictAOValue = value; }
        }
        /// <summary>
        /// Loop test communication data model
        /// </summary>
        public LoopTestCommunicationDataModel LoopTestCommunicationDataModel
		{
            get { return this._loopTestCommunicationDataModel; }
            set { this._loopTestCommunicationDataModel = value; }
        }
        #endregion

        /// <summary>
        /// Uses Add, which throws on a repeated key, so a second call on the same dictionaries
        /// fails; LoopTest2DataModel recreates them first.
        /// </summary>
        public virtual void CreateVariableList()
        {
            dictPVValue.Add("velocity_value", "Velocity_var");            //speed
            dictPVValue.Add("volume_flow_value", "Volume_var");           //volume_flow_rate
            dictPVValue.Add("mass_flow_value", "Mass_var");               //mass_flow_rate
            dictPVValue.Add("noise_level_value", "Flow_noise_value");        //noise level value

            dictPVPercent.Add("percent_range", "PV_per_rnge");           //percent_range

            dictAOValue.Add("analog_output_value", "Analog_out1");        //analog output value

            preReadVariable.Add("velocity_unit", "Velocity_flow_unit");       //measurement unit of speed
            preReadVariable.Add("volume_flow_unit", "Volume_flow_unit_disp");   //measurement unit of volume flow rate
            preReadVariable.Add("mass_flow_unit", "Mass_flow_unit_disp");       //measurement unit of Mass flow rate
            preReadVariable.Add("noise_level_unit", "noise_level_digital_unit");    //Flow Noise Unit display of noise level
            // Here variable_code names PV_flow_select, and ParseVariableCode decodes it for the
            // validity checks.
            preReadVariable.Add("variable_code", "PV_flow_select");           //select PV
            // These three keys feed VALID_AO1_ENUM and VALID_AXG1A_4A_NOT_CA_ENUM in the
            // communication model.
            preReadVariable.Add("io_type_ao1", "IO_Type_AO1");                //IO Type AO1
            preReadVariable.Add("select_ms_code", "Select_MS_code");          //Select method
            preReadVariable.Add("sensor_type", "Sensor_type");                //sensor type
        }
    }
}
