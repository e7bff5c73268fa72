/*
 * Builds two fixed lookup tables when the object is constructed. The first maps variable names to
 * the names they pair with. The second is a list of nine threshold sets, each a dictionary from
 * eight limit symbols to float values. The constructor fills both tables before a caller can read
 * them through VariableList and SensitivityList, whose setters swap in a whole new collection.
 * Model is a plain settable string that the construction code never reads.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._37540c.TORSADEX
{
    public class TORSADEXDataModel
    {
        /// <summary>
        /// Every key maps to an identical string except "snsr_temp_value", which maps to
        /// "cap_temp_value". Dictionary.Add throws on a duplicate key, so repeating an existing
        /// name here makes the constructor throw.
        /// </summary>
        private Dictionary<String, String> variableList = new Dictionary<String, String>();

        private List<Dictionary<String, float>> sensitivityList = new List<Dictionary<String, float>>();

        /// <summary>
        /// Each row becomes one threshold set, and the rows are laid out in three groups of three.
        /// Columns match threasholdSymbols by position, so column 0 is lim_fdpmax and column 7 is
        /// lim_fsplmax. The number of rows decides how many dictionaries SensitivityList holds.
        /// </summary>
        float[,] thresholdParams = {
        {1.5f, 0.4f, 0.6f, 0.5f, -0.6f, 0.5f, 5, 5},
        {3.0f, 0.3f, 0.6f, 0.3f, -0.6f, 0.3f, 5, 5},
        {3.0f, 0.2f, 0.8f, 0.3f, -0.8f, 0.3f, 5, 5},

        {10000, 0.4f, 10, 0, -10, 0, 10000, 10000},
        {10000, 0.3f, 10, 0, -10, 0, 10000, 10000},
        {10000, 0.2f, 10, 0, -10, 0, 10000, 10000},

        {1.5f,  0.4f, 10, 0, -10, 0, 10000, 10000},
        {3,     0.3f, 10, 0, -10, 0, 10000, 10000},
        {3,     0.2f, 10, 0,  -10, 0, 10000, 10000}
        
        };

        /// <summary>
        /// CreateSensitivityList indexes this array with the column index of thresholdParams. Its
        /// order must therefore match the column order, and it needs at least as many entries as
        /// there are columns, or that loop throws IndexOutOfRangeException.
        /// </summary>
        String[] threasholdSymbols = {
        "lim_fdpmax",
        "lim_fdpmin",
        "lim_blkfmax",        
        "lim_fsphmin",
        "lim_blkfmin",
        "lim_fsplmin",
        "lim_fsphmax",
        "lim_fsplmax"
                                     };


        /// <summary>
        /// The getter hands out the live dictionary, so changes made by a caller are seen by every
        /// other user of this instance. The setter replaces the reference rather than merging
        /// entries.
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get { return variableList; }
            set { variableList = value; }

        }

        /// <summary>
        /// Index i of this list holds the threshold set built from row i of thresholdParams,
        /// because rows are appended in order.
        /// </summary>
        public List<Dictionary<string, float>> SensitivityList
        {
            get
            {
                return sensitivityList;
            }
            set
            {
                sensitivityList = value;

            }

        }

        public string Model { get; set; }

        /// <summary>
        /// Both tables are filled before the constructor returns, so the properties never expose
        /// empty default collections unless a caller later sets them.
        /// </summary>
        public TORSADEXDataModel()
        {
            CreateVariableList();
            CreateSensitivityList();
        }

        /// <summary>
        /// Adds 62 entries, and the insertion order carries no meaning for lookups.
        /// </summary>
        void CreateVariableList()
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
            variableList.Add("snsr_temp_value", "cap_temp_value");
            variableList.Add("ref_lim_blkfmax", "ref_lim_blkfmax");
            variableList.Add("diag_comp_flag", "diag_comp_flag");
            variableList.Add("ref_lim_fdpmin", "ref_lim_fdpmin");
            variableList.Add("ref_lim_fspmin", "ref_lim_fspmin");
            variableList.Add("pressure_value", "pressure_value");
            variableList.Add("model", "model");
            variableList.Add("pressure_upper_range_limit", "pressure_upper_range_limit");
        }

        /// <summary>
        /// Appends one dictionary per row of thresholdParams. For example, row 0 yields
        /// lim_fdpmax=1.5, lim_fdpmin=0.4, lim_blkfmax=0.6, lim_fsphmin=0.5, lim_blkfmin=-0.6,
        /// lim_fsplmin=0.5, lim_fsphmax=5 and lim_fsplmax=5.
        /// </summary>
        void CreateSensitivityList()
        {

            for (int i = 0; i < thresholdParams.GetLength(0); i++)
            {
                Dictionary<String, float> dict = new Dictionary<String, float>();


                // GetLength(1) is 8 here, so all eight symbols are set in every dictionary.
                for (int j = 0; j < thresholdParams.GetLength(1); j++)
                {
                    dict.Add(threasholdSymbols[j], thresholdParams[i, j]);
                }


                // The dictionary is added only once its loop has completed, so each entry in the
                // list is a complete set of eight limits.
                sensitivityList.Add(dict);
            }

        }
    }
}
