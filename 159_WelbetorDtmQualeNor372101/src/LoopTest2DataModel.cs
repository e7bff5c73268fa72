/*
 * Sets up the data model for a loop test labelled AO2 select. It builds tables naming the device
 * variables that can serve as the process value, its percent range, the analog output value and
 * their units, plus the variable that holds the selected variable code under the key
 * variable_code, which is the key LoopTestCommunicationDataModel372101 looks up. The constructor
 * creates the dictionaries and fills them, and only then attaches a
 * LoopTest2CommunicationDataModel372101 that keeps this model.
 */
using System;
using System.Collections.Generic;

using Welbetor.Dtm.QualeNor;

namespace Welbetor.Dtm.QualeNor._372101
{
    public class LoopTest2DataModel : LoopTestDataModel
    {
        public LoopTest2DataModel(int funcId)
            : base(funcId)
        {
            processVariableLabel = "AO2 select";

            // dictionary of variable
            dictPVValue = new Dictionary<string, string>();
            // New dictionaries must exist before CreateVariableList runs, because that method only
            // adds entries.
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();

            preReadVariable = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();

            CreateVariableList();

            // Created last, so every table on this model is already filled when the communication
            // model receives it.
            _loopTestCommunicationDataModel = new LoopTest2CommunicationDataModel372101(this);
        }

        /// <summary>
        /// Dictionary.Add throws on duplicate keys, so calling this again on the same instance
        /// fails unless the dictionaries are replaced first.
        /// </summary>
        public override void CreateVariableList()
        {
            // Primary Variable(PV) Value
            dictPVValue.Add("v_oxygen_conc", "v_oxygen_conc");
            // With the entry above, these are the same seventeen self-mapped variables as in
            // DeviceStatusDataModel.
            dictPVValue.Add("v_humidity_conc", "v_humidity_conc");
            dictPVValue.Add("v_mixing_ratio", "v_mixing_ratio");
            dictPVValue.Add("v_relative_humidity", "v_relative_humidity");
            dictPVValue.Add("v_dew_point", "v_dew_point");
            dictPVValue.Add("v_exces_air_ratio", "v_exces_air_ratio");
            dictPVValue.Add("v_moisture_content", "v_moisture_content");
            dictPVValue.Add("v_cell_temperature", "v_cell_temperature");
            dictPVValue.Add("v_cj_temperature", "v_cj_temperature");
            dictPVValue.Add("v_exhaust_temperature", "v_exhaust_temperature");
            dictPVValue.Add("v_exhaust_pressure", "v_exhaust_pressure");
            dictPVValue.Add("v_cell_voltage", "v_cell_voltage");
            dictPVValue.Add("v_thermo_voltage", "v_thermo_voltage");
            dictPVValue.Add("v_cj_pt1000_resistance", "v_cj_pt1000_resistance");
            dictPVValue.Add("v_cj_tr_voltage", "v_cj_tr_voltage");
            dictPVValue.Add("v_ai_current", "v_ai_current");
            dictPVValue.Add("v_simple_cell_measure", "v_simple_cell_measure");

            // Primary Variable(PV) Percent Range
            dictPVPercent.Add("percent_range", "v_ao_percent_1");

            // Analog Output(AO) Value
            dictAOValue.Add("analog_output_value", "v_ao_1");

            // Primary Variable(PV) Unit
            preReadPVUnit.Add("v_oxygen_conc_unit", "v_oxygen_conc_unit");
            // Same unit table as preReadVariableList in DeviceStatusDataModel. Temperature and
            // pressure units point at shared device variables, for example cell, cj and exhaust
            // temperature plus dew point all read v_temperature_dev_var_unit.
            preReadPVUnit.Add("v_humidity_conc_unit", "v_humidity_conc_unit");
            preReadPVUnit.Add("v_mixing_ratio_unit", "v_mixing_ratio_unit");
            preReadPVUnit.Add("v_relative_humidity_unit", "v_relative_humidity_unit");
            preReadPVUnit.Add("vv_dew_point_unit", "v_temperature_dev_var_unit");
            preReadPVUnit.Add("v_exces_air_ratio_unit", "v_exces_air_ratio_unit");
            preReadPVUnit.Add("v_moisture_content_unit", "v_moisture_content_unit");
            preReadPVUnit.Add("v_cell_temperature_unit", "v_temperature_dev_var_unit");
            preReadPVUnit.Add("v_cj_temperature_unit", "v_temperature_dev_var_unit");
            preReadPVUnit.Add("v_exhaust_temperature_unit", "v_temperature_dev_var_unit");
            preReadPVUnit.Add("v_exhaust_pressure_unit", "v_pressure_dev_var_unit");
            preReadPVUnit.Add("v_cell_voltage_unit", "v_cell_voltage_unit");
            preReadPVUnit.Add("v_thermo_voltage_unit", "v_tc_voltage_unit");
            preReadPVUnit.Add("v_cj_pt1000_resistance_unit", "v_cj_resist_unit");
            preReadPVUnit.Add("v_cj_voltage_unit", "v_cj_voltage_unit");
            preReadPVUnit.Add("v_ai_current_unit", "v_ai_current_unit");
            preReadPVUnit.Add("v_simple_cell_measure_unit", "v_simple_cell_resist_unit");

            // Variable code
            preReadVariable.Add("variable_code", "v_ao2_select");

        }
    }
}
