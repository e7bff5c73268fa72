/*
 * Sets up the loop test model for the second analog output, adding a calorific value entry, a
 * not-connected entry and a table of span variables for percent range calculation. Its constructor
 * replaces the tables and the communication model that the base constructor built, then fills the
 * tables again.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371c02
{
    public class LoopTest2DataModel : LoopTestDataModel
    {
        /// <summary>
        /// This field has no initializer, so it is still null when the base constructor calls the
        /// overridden CreateVariableList.
        /// </summary>
        protected Dictionary<string, string> preReadVariableForCalcPercentRange;

        public LoopTest2DataModel(int funcId)
            : base(funcId)
        {
            processVariableLabel = "AO2 select";
            // Fresh dictionaries discard the entries already added by the base constructor's call
            // to the override; without them the second CreateVariableList call would repeat keys
            // and Dictionary.Add would throw.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();
            preReadVariableForCalcPercentRange = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();
            CreateVariableList();

            // This replaces the communication model created by the base constructor, so the AO2
            // variant with its test mode bit is used.
            _loopTestCommunicationDataModel = new LoopTest2CommunicationDataModel371c02(this);
        }

        public Dictionary<string, string> PreReadVariableForCalcPercentRange
        {
            get { return preReadVariableForCalcPercentRange; }
            set { preReadVariableForCalcPercentRange = value; }
        }

        public override void CreateVariableList()
        {
            // dictPVValue, preReadPVUnit and preReadVariableForCalcPercentRange each get six
            // entries in the same order: non_connect_dummy with an empty name, then velocity,
            // volume, mass, calorific value and noise level.
            dictPVValue.Add("non_connect_dummy", "");
            dictPVValue.Add("velocity_value", "Velocity_var");              // Velocity flow
            dictPVValue.Add("volume_flow_value", "Volume_var");             // Volume flow
            dictPVValue.Add("mass_flow_value", "Mass_var");                 // Mass flow
            dictPVValue.Add("calorific_val_value", "Calorific_value");      // Calorific value
            dictPVValue.Add("noise_level_value", "Flow_noise_value");       // Noise level(digital)
            dictPVPercent.Add("dummy_percent_range", "PV_per_rnge");
            dictAOValue.Add("analog_output_value", "Analog_out2");

            preReadPVUnit.Add("non_connect_dummy", "");
            preReadPVUnit.Add("velocity_unit", "Velocity_flow_unit");                   // Velocity flow
            preReadPVUnit.Add("volume_flow_unit", "Volume_flow_unit_disp");             // Volume flow
            preReadPVUnit.Add("mass_flow_unit", "Mass_flow_unit_disp");                 // Mass flow
            preReadPVUnit.Add("calorific_val_unit", "Calorific_flow_unit_disp");        // Calorific value
            preReadPVUnit.Add("noise_level_unit", "noise_level_digital_unit");          // Noise level(digital)

            // The AO2 communication model reads this key to get the variable code that decides
            // whether the test is valid.
            preReadVariable.Add("variable_code", "AO2_select");

            // This check is needed for the first call, which runs from the base constructor before
            // this class's constructor body has created the dictionary.
            if (preReadVariableForCalcPercentRange == null)
            {
                preReadVariableForCalcPercentRange = new Dictionary<string, string>();
            }
            preReadVariableForCalcPercentRange.Add("non_connect_dummy", "");
            preReadVariableForCalcPercentRange.Add("velocity_flow_span", "Velocity_flow_span");     // Velocity flow
            preReadVariableForCalcPercentRange.Add("volume_flow_span", "Volume_flow_span");         // Volume flow
            preReadVariableForCalcPercentRange.Add("mass_flow_span", "Mass_flow_span");             // Mass flow
            preReadVariableForCalcPercentRange.Add("calorific_span", "Calorific_span");             // Calorific value
            preReadVariableForCalcPercentRange.Add("flow_noise_span", "Flow_noise_span");           // Noise level(digital)
        }
    }
}
