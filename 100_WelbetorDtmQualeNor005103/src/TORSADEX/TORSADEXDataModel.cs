/*
 * Supplies the variable names for a diagnostic view and builds a list of preset threshold sets
 * from a constant table. The field initializers run before the constructor body, so the table, the
 * symbol array and both collections exist before CreateVariableList and CreateSensitivityList fill
 * them. Each preset becomes one dictionary that maps the eight threshold symbols to that row's
 * values. Model is a plain auto-property that nothing here assigns.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._005103.TORSADEX
{
    public class TORSADEXDataModel
    {
        public Dictionary<string, string> VariableList
        {
            get { return variableList; }
            set { this.variableList = value; }
        }
        /// <summary>
        /// Key and value are the same except for "model". Its key is "model" and its value is
        /// "module_capsule_model".
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string,string>();

        public List<Dictionary<string, float>> SensitivityList
        {
            get { return sensitivityList; }
            set { this.sensitivityList = value; }
        }
        /// <summary>
        /// Entry i holds row i of thresholdParams keyed by symbol, so the list has nine
        /// dictionaries.
        /// </summary>
        private List<Dictionary<string, float>> sensitivityList = new List<Dictionary<string, float>>();
        /// <summary>
        /// The table has nine rows of eight values, and column j pairs with threasholdSymbols[j].
        /// For example, row 0 becomes lim_fdpmax 1.5, lim_fdpmin 0.4, lim_blkfmax 0.6, lim_fsphmin
        /// 0.5, lim_blkfmin −0.6, lim_fsplmin 0.5, lim_fsphmax 5 and lim_fsplmax 5.
        /// </summary>
        private float[,] thresholdParams =
            new float[,] { {1.5F, 0.4F, 0.6F, 0.5F, -0.6F, 0.5F, 5F, 5F}, 
                           {3F, 0.3F, 0.6F, 0.3F, -0.6F, 0.3F, 5F, 5F},
                           {3F, 0.2F, 0.8F, 0.3F, -0.8F, 0.3F, 5F, 5F},
                           {10000F, 0.4F, 10F, 0F, -10F, 0F, 10000F, 10000F}, 
                           {10000F, 0.3F, 10F, 0F, -10F, 0F, 10000F, 10000F},
                           {10000F, 0.2F, 10F, 0F, -10F, 0F, 10000F, 10000F},
                           {1.5F, 0.4F, 10F, 0F, -10F, 0F, 10000F, 10000F},
                           {3F, 0.3F, 10F, 0F, -10F, 0F, 10000F, 10000F},
                           {3F, 0.2F, 10F, 0F, -10F, 0F, 10000F, 10000F}
                         };
        /// <summary>
        /// The order of these symbols sets the column meaning, and it is not alphabetical.
        /// Reordering them without reordering the table columns would attach the values to the
        /// wrong symbols.
        /// </summary>
        private string[] threasholdSymbols =
            new string[] { "lim_fdpmax",
                           "lim_fdpmin",
                           "lim_blkfmax",
                           "lim_fsphmin",
                           "lim_blkfmin",
                           "lim_fsplmin",
                           "lim_fsphmax",
                           "lim_fsplmax" };
        /// <summary>
        /// Not assigned anywhere in this class, so it is null until a caller sets it.
        /// </summary>
        public string Model
        {
            get;
            set;
        }
        public TORSADEXDataModel()
        {
            CreateVariableList();
            CreateSensitivityList();
        }
        /// <summary>
        /// Adds about sixty names: measured values and their status variables, reference values,
        /// the lim_ thresholds, diagnostic settings and temperatures. A name listed twice would
        /// make Dictionary.Add throw during construction.
        /// </summary>
        private void CreateVariableList()
        {
            variableList.Add("value_fsph", "value_fsph");
            variableList.Add("diag_err", "diag_err");
            variableList.Add("diag_option", "diag_option");
            variableList.Add("value_fsph_status", "value_fsph_status");
            variableList.Add("diag_fixed_out_val", "diag_fixed_out_val");
            variableList.Add("diag_mode", "diag_mode");
            variableList.Add("diag_applicable", "diag_applicable");
            variableList.Add("flg_temp_hi_alert_val", "flg_temp_hi_alert_val");

            variableList.Add("ratio_fdp_status", "ratio_fdp_status");
            variableList.Add("ratio_fdp", "ratio_fdp");
            variableList.Add("ratio_fspl_status", "ratio_fspl_status");
            variableList.Add("ratio_fspl", "ratio_fspl");
            variableList.Add("ratio_fsph_status", "ratio_fsph_status");
            variableList.Add("ratio_fsph", "ratio_fsph");

            variableList.Add("value_blkf_status", "value_blkf_status");
            variableList.Add("value_blkf", "value_blkf");
            variableList.Add("value_dpavg_status", "value_dpavg_status");
            variableList.Add("value_dpavg", "value_dpavg");

            variableList.Add("cratio_fdp_status", "cratio_fdp_status");
            variableList.Add("cratio_fdp", "cratio_fdp");
            variableList.Add("nratio_fdp_status", "nratio_fdp_status");
            variableList.Add("nratio_fdp", "nratio_fdp");
            variableList.Add("diag_out_option", "diag_out_option");

            variableList.Add("diag_description", "diag_description");

            variableList.Add("ref_fdp_status", "ref_fdp_status");
            variableList.Add("ref_fdp", "ref_fdp");

            variableList.Add("ref_fspl_status", "ref_fspl_status");
            variableList.Add("ref_fspl", "ref_fspl");
            variableList.Add("ref_fsph_status", "ref_fsph_status");
            variableList.Add("ref_fsph", "ref_fsph");

            variableList.Add("ref_blkf_status", "ref_blkf_status");
            variableList.Add("ref_blkf", "ref_blkf");
            variableList.Add("ref_dpavg_status", "ref_dpavg_status");
            variableList.Add("ref_dpavg", "ref_dpavg");

            variableList.Add("lim_fsphmax", "lim_fsphmax");
            variableList.Add("value_fdp_status", "value_fdp_status");
            variableList.Add("value_fdp", "value_fdp");

            variableList.Add("value_fspl_status", "value_fspl_status");
            variableList.Add("value_fspl", "value_fspl");

            variableList.Add("lim_dpavgmin", "lim_dpavgmin");
            variableList.Add("flg_temp_lo_alert_val", "flg_temp_lo_alert_val");
            variableList.Add("flg_temp_coef", "flg_temp_coef");
            variableList.Add("diag_period", "diag_period");
            variableList.Add("lim_fdpmax", "lim_fdpmax");
            variableList.Add("lim_fdpmin", "lim_fdpmin");
            variableList.Add("lim_fsplmax", "lim_fsplmax");
            variableList.Add("lim_fsplmin", "lim_fsplmin");
            variableList.Add("lim_fsphmin", "lim_fsphmin");
            variableList.Add("lim_blkfmax", "lim_blkfmax");
            variableList.Add("lim_blkfmin", "lim_blkfmin");
            variableList.Add("lim_dpavgmax", "lim_dpavgmax");

            variableList.Add("amp_temp_value", "amp_temp_value");
            variableList.Add("flg_temp_value", "flg_temp_value");
            variableList.Add("diag_count", "diag_count");
            variableList.Add("snsr_temp_value", "snsr_temp_value");

            variableList.Add("ref_lim_blkfmax", "ref_lim_blkfmax");
            variableList.Add("diag_comp_flag", "diag_comp_flag");
            variableList.Add("ref_lim_fdpmin", "ref_lim_fdpmin");
            variableList.Add("ref_lim_fspmin", "ref_lim_fspmin");

            variableList.Add("pressure_value", "pressure_value");

            // Model is name instead of number by using capsule model variable
            variableList.Add("model", "module_capsule_model");
            variableList.Add("pressure_upper_range_limit", "pressure_upper_range_limit");
        }

        /// <summary>
        /// The outer loop runs GetLength(0) = 9 times and the inner loop GetLength(1) = 8 times. A
        /// new dictionary is made for each row, so the presets share no state. If threasholdSymbols
        /// had fewer than eight entries the inner loop would throw IndexOutOfRangeException, and
        /// any extra symbols would simply go unused.
        /// </summary>
        private void CreateSensitivityList()
        {
            for (int i = 0; i < thresholdParams.GetLength(0); i++)
            {
                Dictionary<string, float> dict = new Dictionary<string, float>();

                for(int j = 0; j < thresholdParams.GetLength(1); j++)
                {
                    // Add throws if a symbol appears twice in threasholdSymbols, so the symbols
                    // must be distinct.
                    dict.Add(threasholdSymbols[j], thresholdParams[i,j]);
                }
                sensitivityList.Add(dict);
            }
        }
    }
}
