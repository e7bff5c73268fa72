/*
 * Sets up the loop test for the second analog output. It replaces the value, unit and selection
 * maps with AO2 entries, adds a map of span variable names, and swaps in
 * LoopTest2CommunicationDataModel371b03.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371b03
{
    public class LoopTest2DataModel : LoopTestDataModel
    {
        protected Dictionary<string, string> preReadVariableForCalcPercentRange;

        /// <summary>
        /// The base constructor calls the virtual CreateVariableList, which runs this override
        /// while preReadVariableForCalcPercentRange is still null. This constructor then starts
        /// over with new maps and fills them a second time.
        /// </summary>
        public LoopTest2DataModel(int funcId)
            :base(funcId)
        {
            processVariableLabel = "AO2 select";
            // New empty maps are needed because the base constructor's call already added these
            // keys, and a second Add of the same key would throw.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();
            preReadVariableForCalcPercentRange = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();
            CreateVariableList();
            // Replaces the communication model that the base constructor created, so the AO2 test
            // mode commands are used.
            _loopTestCommunicationDataModel = new LoopTest2CommunicationDataModel371b03(this);
        }

        public Dictionary<string, string> PreReadVariableForCalcPercentRange
        {
            get { return preReadVariableForCalcPercentRange; }
            set { preReadVariableForCalcPercentRange = value; }
        }


        public override void CreateVariableList()
        {
            // "non_connect_dummy" with an empty variable name also appears in the unit map and in
            // the span map.
            dictPVValue.Add("non_connect_dummy", "");
            dictPVValue.Add("velocity_value", "Velocity_var");              //VELOCITY
            dictPVValue.Add("volume_flow_value", "Volume_var");             //VOLUME_FLOW
            dictPVValue.Add("mass_flow_value", "Mass_var");                 //MASS
            dictPVValue.Add("calorific_val_value", "Calorific_value");      //CALORIFIC_VAL

            dictPVPercent.Add("dummy_percent_range", "PV_per_rnge");

            dictAOValue.Add("analog_output_value", "Analog_out2");

            // for unit
            preReadPVUnit.Add("non_connect_dummy", "");
            preReadPVUnit.Add("velocity_unit", "Velocity_flow_unit");
            preReadPVUnit.Add("volume_flow_unit", "Volume_flow_unit_disp");
            preReadPVUnit.Add("mass_flow_unit", "Mass_flow_unit_disp");
            preReadPVUnit.Add("calorific_val_unit", "Calorific_flow_unit_disp");

            // for AO2 select enum
            preReadVariable.Add("variable_code", "AO2_select");
            // for calc the range
            if (preReadVariableForCalcPercentRange == null)
                preReadVariableForCalcPercentRange = new Dictionary<string, string>();
            preReadVariableForCalcPercentRange.Add("non_connect_dummy", "");
            preReadVariableForCalcPercentRange.Add("velocity_flow_span", "Velocity_flow_span");
            preReadVariableForCalcPercentRange.Add("volume_flow_span", "Volume_flow_span");
            preReadVariableForCalcPercentRange.Add("mass_flow_span", "Mass_flow_span");
            preReadVariableForCalcPercentRange.Add("calorific_span", "Calorific_span");
        }
    }
}
