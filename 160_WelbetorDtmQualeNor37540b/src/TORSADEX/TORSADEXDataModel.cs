/*
 * Holds fixed settings for a diagnostic feature: a map of variable names and a list of nine
 * threshold presets. The constructor first fills the variable map, then turns each row of the
 * thresholdParams table into a dictionary keyed by threasholdSymbols by column position. Model is
 * a plain auto-property that nothing here sets.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._37540b.TORSADEX
{
    public class TORSADEXDataModel
    {
        public Dictionary<string, string> VariableList
        {
            get
            {
                return variableList;
            }
            set
            {
                variableList = value;
            }
        }

        /// <summary>
        /// Built once from thresholdParams. Index i holds row i of the table as eight named values,
        /// and the getter returns the live list.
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
        /// <summary>
        /// Stays null until a caller assigns it. No code in this class reads it.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Both collections are created by their field initializers, so they already exist when the
        /// constructor calls the two builder methods.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        private List<Dictionary<string, float>> sensitivityList = new List<Dictionary<string, float>>();

        /// <summary>
        /// Nine rows by eight columns; column j is the value for threasholdSymbols[j]. Rows 3 to 5
        /// repeat the second column of rows 0 to 2 and set the others to fixed values. Rows 6 to 8
        /// take their first two columns from rows 0 to 2 and their last six from rows 3 to 5.
        /// </summary>
        private float[,] thresholdParams = new float[,]
        {
            { 1.5f,     0.4f, 0.6f,     0.5f, -0.6f,    0.5f,   5f,     5f      },
            { 3f,       0.3f, 0.6f,     0.3f, -0.6f,    0.3f,   5f,     5f      },
            { 3f,       0.2f, 0.8f,     0.3f, -0.8f,    0.3f,   5f,     5f      },
            { 10000f,   0.4f, 10f,      0f,   -10f,     0f,     10000f, 10000f  },
            { 10000f,   0.3f, 10f,      0f,   -10f,     0f,     10000f, 10000f  },
            { 10000f,   0.2f, 10f,      0f,   -10f,     0f,     10000f, 10000f  },
            { 1.5f,     0.4f, 10f,      0f,   -10f,     0f,     10000f, 10000f  },
            { 3f,       0.3f, 10f,      0f,   -10f,     0f,     10000f, 10000f  },
            { 3f,       0.2f, 10f,      0f,   -10f,     0f,     10000f, 10000f  },     
        };

        /// <summary>
        /// The order has to match the table's columns, since CreateSensitivityList pairs them by
        /// index. If there were fewer than eight names, threasholdSymbols[j] would throw
        /// IndexOutOfRangeException, and a repeated name would make Dictionary.Add throw. Each of
        /// the eight also appears as a key in variableList.
        /// </summary>
        private string[] threasholdSymbols = new string[]
        { 
            "lim_fdpmax",
            "lim_fdpmin",
            "lim_blkfmax",
            "lim_fsphmin",
            "lim_blkfmin",
            "lim_fsplmin",
            "lim_fsphmax",
            "lim_fsplmax",
        };

        public TORSADEXDataModel()
        {
            CreateVariableList();
            CreateSensitivityList();
        }

        /// <summary>
        /// Keys equal values except for one entry. Dictionary.Add throws on a duplicate key, so any
        /// new name must be distinct from all the others.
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
            // This is the only entry whose value differs from its key: the key snsr_temp_value
            // maps to cap_temp_value.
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
        /// GetLength(0) is 9 rows and GetLength(1) is 8 columns, giving nine dictionaries of eight
        /// entries each. For example, row 1 becomes lim_fdpmax=3, lim_fdpmin=0.3, lim_blkfmax=0.6,
        /// lim_fsphmin=0.3, lim_blkfmin=-0.6, lim_fsplmin=0.3, lim_fsphmax=5, lim_fsplmax=5.
        /// </summary>
        private void CreateSensitivityList()
        {
            for (int i = 0; i < thresholdParams.GetLength(0); i++)
            {
                // A new dictionary for each row keeps the presets separate, so changing one does
                // not affect another.
                Dictionary<string, float> parameters = new Dictionary<string, float>();

                for (int j = 0; j < thresholdParams.GetLength(1); j++)
                {
                   parameters.Add(threasholdSymbols[j], thresholdParams[i,j]);
                }

                // Adding in row order makes the list index equal the table row index.
                sensitivityList.Add(parameters);
            }
        }
    }
}
