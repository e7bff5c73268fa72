/*
 * Sets up the model for the second loop test: its own variable maps, an extra map of span
 * variables, and a communication model that carries this test's target bit. The base constructor
 * already calls the overridden CreateVariableList once, before this constructor's body runs. This
 * constructor then discards those dictionaries, builds fresh ones, fills them again and replaces
 * the base's communication model.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371a01
{
    public class LoopTest2DataModel : LoopTestDataModel
    {

        /// <summary>
        /// Has no initializer, so it is still null when the base constructor calls
        /// CreateVariableList.
        /// </summary>
        protected Dictionary<string, string> preReadVariableForCalcPercentRange;

        #region constructor
        /// <summary>
        /// LoopTest2DataModel constructor
        /// </summary>
        public LoopTest2DataModel(int funcId) : base(funcId)
        {
            // New, empty dictionaries are needed here because the second CreateVariableList call
            // uses Add, which would throw on keys left over from the first call.
            this.processVariableLabel = "AO2 select";
            this.dictPVValue = new Dictionary<string, string>();
            this.dictPVPercent = new Dictionary<string, string>();
            this.dictAOValue = new Dictionary<string, string>();
            this.preReadVariable = new Dictionary<string, string>();
            this.preReadVariableForCalcPercentRange = new Dictionary<string, string>();
            this.CreateVariableList();
            // Replaces the communication model that the base constructor created with one for this
            // test, which receives this same data model.
            this._loopTestCommunicationDataModel = new LoopTest2CommunicationDataModel371a01(this);
        }
        #endregion

        public Dictionary<string, string> PreReadVariableForCalcPercentRange
		{
            get { return this.preReadVariableForCalcPercentRange; }
            set { this.preReadVariableForCalcPercentRange = value; }
        }

        public override void CreateVariableList()
        {
            // These six entries line up in order with the six in the span map below. Both lists
            // start with a placeholder key mapped to an empty name.
            dictPVValue.Add("non_connect_dummy", "");                         //------------
            dictPVValue.Add("velocity_value", "Velocity_var");                //speed
            dictPVValue.Add("volume_flow_value", "Volume_var");               //volume_flow_rate
            dictPVValue.Add("mass_flow_value", "Mass_var");                   //mass_flow_rate
            dictPVValue.Add("calorific_val_value", "Calorific_value");        //calorific value
            dictPVValue.Add("noise_level_value", "Flow_noise_value");         //noise level value

            dictPVPercent.Add("dummy_percent_range", "PV_per_rnge");         //percent_range

            dictAOValue.Add("analog_output_value", "Analog_out2");            //analog output value

            preReadVariable.Add("velocity_unit", "Velocity_flow_unit");       //measurement unit of speed
            preReadVariable.Add("volume_flow_unit", "Volume_flow_unit_disp");   //measurement unit of volume flow rate
            preReadVariable.Add("mass_flow_unit", "Mass_flow_unit_disp");       //measurement unit of Mass flow rate
            preReadVariable.Add("calorific_val_unit", "Calorific_flow_unit_disp");//measurement unit of calorific value
            preReadVariable.Add("noise_level_unit", "noise_level_digital_unit");    //Flow Noise Unit display of noise level
            // variable_code is the key the communication model reads to decide whether a test is
            // valid; here it names AO2_select.
            preReadVariable.Add("variable_code", "AO2_select");               //AO2 select

            // Covers the first call, made by the base constructor before the field has ever been
            // assigned.
            if (preReadVariableForCalcPercentRange == null)
                preReadVariableForCalcPercentRange = new Dictionary<string, string>();
            preReadVariableForCalcPercentRange.Add("non_connect_dummy", "");                      //------------
            preReadVariableForCalcPercentRange.Add("velocity_flow_span", "Velocity_flow_span");       //velocity_flow_span value
            preReadVariableForCalcPercentRange.Add("volume_flow_span", "Volume_flow_span");       //volume_flow_span value
            preReadVariableForCalcPercentRange.Add("mass_flow_span", "Mass_flow_span");       //mass_flow_span value
            preReadVariableForCalcPercentRange.Add("calorific_span", "Calorific_span");       //calorific_span value
            preReadVariableForCalcPercentRange.Add("flow_noise_span", "Flow_noise_span");                      //flow_noise_span value
        }
    }
}
