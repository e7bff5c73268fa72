namespace Welbetor.Dtm.QualeNor._371301
{
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.Dtm.QualeNor.LoopTestGeneric;
    /// <summary>
    /// the D.D model for the model
    /// </summary>
    public class LoopTestDataModel
    {
        /// <summary>
        /// function id
        /// </summary>
        protected int functionId;

        /// <summary>
        /// minimum value fro the axis
        /// </summary>
        protected double minAxis;

        /// <summary>
        /// maximum value of the axis
        /// </summary>
        protected double maxAxis;

        /// <summary>
        /// Title
        /// </summary>
        protected string title;

        /// <summary>
        /// Title for device with NE43 function
        /// </summary>
        protected string titleNE43;

        /// <summary>
        /// The Image of the device
        /// </summary>
        protected System.Windows.Media.ImageSource deviceImage;

        /// <summary>
        /// The Process Variable Label
        /// </summary>
        protected string processVariableLabel;

        /// <summary>
        /// Contains the PV Value.
        /// This is the value returned from D.D (GET_DD_VARIABLE_BY_NAME)
        /// </summary>
        protected double primaryValue;

        /// <summary>
        /// Contains the PV units.
        /// This is the value returned from D.D (GET_DD_VARIABLE_BY_NAME)
        /// </summary>
        protected double primaryValueUnit;

        /// <summary>
        /// value for the AO
        /// </summary>
        protected double analogOutputValue;

        /// <summary>
        /// contains the AO units
        /// This is the value returned from D.D (GET_DD_VARIABLE_BY_NAME)
        /// </summary>
        protected double analogOutputValueUnit;

        /// <summary>
        /// The Process Variables for the screen
        /// </summary>
        protected Dictionary<string, string> preReadVariable;

        /// <summary>
        /// preread variable unit
        /// </summary>
        protected Dictionary<string, string> preReadPVUnit;

        /// <summary>
        /// the PV list
        /// </summary>
        protected Dictionary<string, string> dictPVValue;

        /// <summary>
        /// the PV list
        /// </summary>
        protected Dictionary<string, string> dictPVPercent;

        /// <summary>
        /// The analog output list
        /// </summary>
        protected Dictionary<string, string> dictAOValue;

		/// <summary>
		/// The communication data model.
		/// </summary>
		protected LoopTestCommunicationDataModel _loopTestCommunicationDataModel;

        /// <summary>
        /// Constructor
        /// </summary>
        public LoopTestDataModel(int funcId)
        {
            //set defaults
            minAxis = -10;
            // The range -10 to 110 leaves 10 on each side of 0 to 100, so the axis spans 120.
            maxAxis = 110;

            // The two titles differ only in the current range they state: 3.6 to 21.6 mA here and
            // 3.8 to 20.5 mA in the NE43 text. Both are fixed after construction because their
            // setters are private.
            title = "This feature can be used to output a fixed current from 3.6mA to 21.6mA for loop checks.";
            titleNE43 = "This feature can be used to output a fixed current from 3.8mA to 20.5mA for loop checks.";

            processVariableLabel = "Primary Variable (PV)";

            // All five dictionaries must exist before CreateVariableList runs, because that method
            // adds to them.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();
            // CreateVariableList is virtual and called from this constructor, so an override in a
            // derived class runs before that class's own constructor body. Calling it again on the
            // same instance throws, because Dictionary.Add rejects duplicate keys.
            CreateVariableList();
			// Assigned after CreateVariableList, so an override that reads functionId still sees
			// 0.
			functionId = funcId;
			// Created last and given this instance, because its parse methods read
			// PreReadVariable, which must already hold "variable_code".
			_loopTestCommunicationDataModel = new LoopTestCommunicationDataModel371301(this);
        }

        /// <summary>
        /// accessor for minimum value of the axis
        /// </summary>
        public double MinAxis
        {
            get
            {
                return minAxis;
            }

            private set
            {
                minAxis = value;
            }
        }

        /// <summary>
        /// accessor for the maximum value of the axis
        /// </summary>
        public double MaxAxis
        {
            get
            {
                return maxAxis;
            }

            private set
            {
                maxAxis = value;
            }
        }

        /// <summary>
        /// Accessor for the title
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }

            private set
            {
                title = value;
            }
        }

        /// <summary>
        /// The Image of the device
        /// </summary>
        public System.Windows.Media.ImageSource DeviceImage
        {
            get
            {
                return deviceImage;
            }

            set
            {
                deviceImage = value;
            }
        }

        /// <summary>
        /// Accessor for the "Process Variable Label"
        /// </summary>
        public string ProcessVariableLabel
        {
            get
            {
                return processVariableLabel;
            }
        }

        /// <summary>
        /// Accessor for the PV.
        /// </summary>
        /// <value>the value of the variable, taken from the D.D</value>
        public double PrimaryValue
        {
            get
            {
                return primaryValue;
            }

            set
            {
                primaryValue = value;
            }
        }

        /// <summary>
        /// accesor for the primary value units
        /// </summary>
        public double PrimaryValueUnit
        {
            get
            {
                return primaryValueUnit;
            }

            set
            {
                primaryValueUnit = value;
            }
        }

        /// <summary>
        /// Accessor for the analog output value
        /// </summary>
        /// <value>the value, taken from the D.D</value>
        public double AnalogOutputValue
        {
            get
            {
                return analogOutputValue;
            }

            set
            {
                analogOutputValue = value;
            }
        }

        /// <summary>
        /// Accessor for the analog output value unit
        /// </summary>
        /// <value>the unit, taken from the D.D</value>
        public double AnalogOutputValueUnit
        {
            get
            {
                return analogOutputValueUnit;
            }

            set
            {
                analogOutputValueUnit = value;
            }
        }

        /// <summary>
        /// Accessor for the dictionary containing the names of the variables which may need to be read in
        /// </summary>
        /// <value>Dictionary containing the processVariable values</value>
        public Dictionary<string, string> PreReadVariable
        {
            get
            {
                return preReadVariable;
            }

            // The communication data model reads this property through the instance it was given,
            // so a replacement dictionary also changes what it parses.
            set
            {
                preReadVariable = value;
            }
        }

        /// <summary>
        /// Accessor for the dictionary containing the names of the variable which contains the Process Variable units
        /// </summary>
        /// <value>Dictionary containing the processVariableUnit values</value>
        public Dictionary<string, string> PreReadPVUnit
        {
            get
            {
                return preReadPVUnit;
            }

            set
            {
                preReadPVUnit = value;
            }
        }

        /// <summary>
        /// accessor for the dictionary containing hte names of the variables related to the pv values
        /// </summary>
        public Dictionary<string, string> DictPVValue
        {
            get
            {
                return dictPVValue;
            }

            set
            {
                dictPVValue = value;
            }
        }

        /// <summary>
        /// accessor for the dictionary containing the names of the variables related to the pv percent values
        /// </summary>
        public Dictionary<string, string> DictPVPercent
        {
            get
            {
                return dictPVPercent;
            }

            set
            {
                dictPVPercent = value;
            }
        }

        /// <summary>
        /// accessor for the dictionary containing the names of the variables related to the ao values
        /// </summary>
        public Dictionary<string, string> DictAOValue
        {
            get
            {
                return dictAOValue;
            }

            set
            {
                dictAOValue = value;
            }
        }

		/// <summary>
		/// Accessor for the communication data model
		/// </summary>
		public LoopTestCommunicationDataModel LoopTestCommunicationDataModel
		{
			get
			{
				return _loopTestCommunicationDataModel;
			}

			set
			{
				_loopTestCommunicationDataModel = value;
			}
		}

        /// <summary>
        /// Title
        /// </summary>
        public string TitleNE43
        {
            get
            {
                return titleNE43;
            }

            private set
            {
                titleNE43 = value;
            }
        }

        /// <summary>
        /// Adds variable names to the respective locations
        /// Variables will be updated(requested) from the device and
        /// their values will be inserted to respective locations inside crated datamodel
        /// </summary>
        public virtual void CreateVariableList()
        {
            //Will be used to show the proces variable
            dictPVValue.Add("flow_rate_digital_value", "flow_rate_digital_value");
            dictPVValue.Add("total_digital_value", "total_digital_value");
            dictPVValue.Add("temperature_digital_value", "temperature_digital_value");
            dictPVValue.Add("density_digital_value", "density_digital_value");
            dictPVValue.Add("pressure_digital_value", "pressure_digital_value");

            //Only one of these will be used as the percent variable
            dictPVPercent.Add("percent_range_1", "flow_rate_per");
            dictPVPercent.Add("percent_range_2", "temperature_per");
            dictPVPercent.Add("percent_range_3", "pressure_per");

            //the AO value
            dictAOValue.Add("analog_output_value", "loop_current");

            //unit variables
            preReadPVUnit.Add("flow_rate_digital_unit", "flow_rate_digital_unit");
            preReadPVUnit.Add("total_digital_unit", "total_digital_unit");
            preReadPVUnit.Add("temperature_digital_unit", "temperature_digital_unit");
            preReadPVUnit.Add("density_digital_unit", "density_digital_unit");
            preReadPVUnit.Add("pressure_digital_unit", "pressure_digital_unit");

			// LoopTestCommunicationDataModel371301.ParseVariableCode looks up the key
			// "variable_code", so it must stay unchanged here.
			preReadVariable.Add("variable_code", "primary_variable_code");

            //miscellaneous
            preReadVariable.Add("option_ne43", "option_ne43");
            preReadVariable.Add("analog_output_select", "analog_output_select");
        }

    }
}
