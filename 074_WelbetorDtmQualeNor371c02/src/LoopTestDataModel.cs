/*
 * Holds the display settings and variable name tables for this device's loop test: the chart's
 * axis range, title and process variable label, the value and unit variable tables, and the
 * communication model. The constructor allocates the tables, fills them through the virtual
 * CreateVariableList, records the function id and creates the communication model. Subclasses
 * override CreateVariableList and may replace the tables and the communication model after this
 * constructor returns.
 */
using System.Windows.Media;
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371c02
{
    public class LoopTestDataModel
    {
        protected int functionId;
        /// <summary>
        /// The -10 and 110 axis limits match the -10% and 110% stated in the title.
        /// </summary>
        protected double minAxis = -10;
        protected double maxAxis = 110;
        protected string title = "This feature can be used to output a fixed current from 2.4mA(-10%) to 21.6mA(110%)for loop checks.";
        protected string processVariableLabel = "Primary Variable (PV)";

        protected double primaryValue;
        protected double primaryValueUnit;
        protected double analogOutputValue;
        protected double analogOutputValueUnit;

        protected Dictionary<string, string> preReadVariable;
        protected Dictionary<string, string> preReadPVUnit;
        protected Dictionary<string, string> dictPVValue;
        protected Dictionary<string, string> dictPVPercent;
        protected Dictionary<string, string> dictAOValue;

        /// <summary>
        /// This stays null until a caller assigns DeviceImage.
        /// </summary>
        protected ImageSource deviceImage = null;
        protected LoopTestCommunicationDataModel _loopTestCommunicationDataModel;

        public LoopTestDataModel(int funcId)
        {
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();
            // This is a virtual call, so an override runs before any subclass constructor body and
            // sees subclass fields without an initializer as null.
            CreateVariableList();
            // functionId is assigned after CreateVariableList, so an override sees it as 0 during
            // that call.
            functionId = funcId;

            // This passes the object while construction is still running; a subclass may swap in
            // its own model afterwards, as LoopTest2DataModel does.
            _loopTestCommunicationDataModel = new LoopTestCommunicationDataModel371c02(this);
        }

        /// <summary>
        /// The private setters leave outside code able only to read; the values change only through
        /// the protected fields.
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
        /// This property has only a getter; LoopTest2DataModel changes the label through the
        /// protected field.
        /// </summary>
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

        public Dictionary<string, string> PreReadPVUnit
        {
            get { return preReadPVUnit; }
            set { preReadPVUnit = value; }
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
        /// The setter swaps the communication model created in the constructor.
        /// </summary>
        public LoopTestCommunicationDataModel LoopTestCommunicationDataModel
        {
            get { return _loopTestCommunicationDataModel; }
            set { _loopTestCommunicationDataModel = value; }
        }

        /// <summary>
        /// This fills the primary output tables, mapping analog_output_value to Analog_out1 and
        /// variable_code to PV_flow_select. An override that does not call this method gets none of
        /// these entries.
        /// </summary>
        public virtual void CreateVariableList()
        {
            dictPVValue.Add("velocity_value", "Velocity_var");              // Velocity flow
            dictPVValue.Add("volume_flow_value", "Volume_var");             // Volume flow
            dictPVValue.Add("mass_flow_value", "Mass_var");                 // Mass flow
            dictPVValue.Add("noise_level_value", "Flow_noise_value");       // Noise level(digital)
            dictPVPercent.Add("percent_range", "PV_per_rnge");
            dictAOValue.Add("analog_output_value", "Analog_out1");

            preReadPVUnit.Add("velocity_unit", "Velocity_flow_unit");                   // Velocity flow
            preReadPVUnit.Add("volume_flow_unit", "Volume_flow_unit_disp");             // Volume flow
            preReadPVUnit.Add("mass_flow_unit", "Mass_flow_unit_disp");                 // Mass flow
            preReadPVUnit.Add("noise_level_unit", "noise_level_digital_unit");          // Noise level(digital)

            preReadVariable.Add("variable_code", "PV_flow_select");
        }
    }
}
