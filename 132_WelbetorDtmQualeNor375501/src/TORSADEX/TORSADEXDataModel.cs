/*
 * Builds two lookup structures for a diagnostic screen: a key-to-name table of device variables,
 * and a list of threshold sets. At construction, CreateVariableList fills variableList, and then
 * CreateSensitivityList turns each row of the fixed threshold table into a dictionary keyed by the
 * symbol at the same position in threasholdSymbols. Both collections are created by field
 * initializers, so they exist before the constructor body runs, and either can be replaced
 * wholesale through its setter. Model is a separate auto-property that stays null until a caller
 * assigns it.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._375501.TORSADEX
{
    public class TORSADEXDataModel
    {

        #region メンバ変数
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        /// <summary>
        /// Ends up with one dictionary per row of thresholdParams, in row order, so an index into
        /// this list selects the matching row of that table.
        /// </summary>
        private List<Dictionary<string, float>> sensitivityList = new List<Dictionary<string, float>>();
        /// <summary>
        /// Nine rows of eight columns; the rows repeat the SenL, Std, Dmp order three times, the
        /// last three labeled as the no-dp variants, and each column lines up with the symbol at
        /// the same position in threasholdSymbols.
        /// </summary>
        private float[,] thresholdParams = new float[,]{
                    //fdpmax, fdpmin, blkfmax, fsphmin, blkfmin, fsplmin, fsphmax, fsplmax
                    { 1.5f, 0.4f, 0.6f, 0.5f, -0.6f, 0.5f, 5.0f, 5.0f },     // SenL
                    { 3.0f, 0.3f, 0.6f, 0.3f, -0.6f, 0.3f, 5.0f, 5.0f },     // Std
                    { 3.0f, 0.2f, 0.8f, 0.3f, -0.8f, 0.3f, 5.0f, 5.0f },     // Dmp
                    { 10000.0f, 0.4f, 10.0f, 0.0f, -10.0f, 0.0f, 10000.0f, 10000.0f },  // SenL
                    { 10000.0f, 0.3f, 10.0f, 0.0f, -10.0f, 0.0f, 10000.0f, 10000.0f },  // Std
                    { 10000.0f, 0.2f, 10.0f, 0.0f, -10.0f, 0.0f, 10000.0f, 10000.0f },  // Dmp
                    { 1.5f, 0.4f, 10.0f, 0.0f, -10.0f, 0.0f, 10000.0f, 10000.0f },      // SenL no dp
                    { 3.0f, 0.3f, 10.0f, 0.0f, -10.0f, 0.0f, 10000.0f, 10000.0f },      // Std no dp
                    { 3.0f, 0.2f, 10.0f, 0.0f, -10.0f, 0.0f, 10000.0f, 10000.0f }       // Dmp no dp
                };
        /// <summary>
        /// Position j here names column j of thresholdParams, so reordering either array would pair
        /// values with the wrong symbol without any error.
        /// </summary>
        private String[] threasholdSymbols = { "lim_fdpmax", "lim_fdpmin", "lim_blkfmax", "lim_fsphmin", "lim_blkfmin", "lim_fsplmin", "lim_fsphmax", "lim_fsplmax" };
        #endregion

        #region プロパティ
        /// <summary>
        /// 変数のリスト
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get
            {
                return variableList;
            }
            // Whatever dictionary is assigned, including null, is stored as given and replaces the
            // one built by the constructor.
            set
            {
                this.variableList = value;
            }
        }

        /// <summary>
        /// 感度設定値のリスト
        /// </summary>
        public List<Dictionary<string, float>> SensitivityList
        {
            get
            {
                return sensitivityList;
            }
            set
            {
                this.sensitivityList = value;
            }
        }

        /// <summary>
        /// 形式
        /// </summary>
        public String Model
        {
            get;
            set;
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// The two calls fill separate collections and neither reads the other's, so their order
        /// does not affect the result.
        /// </summary>
        public TORSADEXDataModel()
        {
            CreateVariableList();
            CreateSensitivityList();
        }
        #endregion

        #region メソッド
        private void CreateVariableList()
        {
            // Most entries map a name to itself; Add throws on a repeated key, so this method can
            // run only once per instance.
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
            // Together with the lim_ entries above, this table holds all eight symbols from
            // threasholdSymbols, plus lim_dpavgmin and lim_dpavgmax, which have no column in the
            // threshold table.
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
            // This entry and a few below rename instead of mapping to themselves:
            // "snsr_temp_value" gives "temperature1_value", "pressure_value" gives "dp_value",
            // "model" gives "model1" and "pressure_upper_range_limit" gives
            // "dp_upper_range_limit".
            variableList.Add("snsr_temp_value", "temperature1_value");
            variableList.Add("ref_lim_blkfmax", "ref_lim_blkfmax");
            variableList.Add("diag_comp_flag", "diag_comp_flag");
            variableList.Add("ref_lim_fdpmin", "ref_lim_fdpmin");
            variableList.Add("ref_lim_fspmin", "ref_lim_fspmin");
            variableList.Add("pressure_value", "dp_value");
            variableList.Add("model", "model1");
            variableList.Add("pressure_upper_range_limit", "dp_upper_range_limit");
            variableList.Add("device_type", "device_type");
        }

        private void CreateSensitivityList()
        {
            //各モードの感度設定値をリストに格納
            for(int i=0; i < thresholdParams.GetLength( 0 ); i++){
                // A new dictionary is created for every row, so different rows never share an
                // instance; with 9 rows and 8 columns the loops produce nine dictionaries of eight
                // entries each.
                Dictionary<string, float> threshold = new Dictionary<string, float>();

                for (int j = 0; j < thresholdParams.GetLength(1); j++)
                {
                    // threasholdSymbols needs at least as many entries as the table has columns,
                    // or this index throws IndexOutOfRangeException; its symbols are distinct, so
                    // Add never sees a duplicate. For example, i = 1, j = 0 adds "lim_fdpmax" with
                    // 3.0f, so SensitivityList[1]["lim_fdpmax"] returns 3.0f.
                    threshold.Add(threasholdSymbols[j], thresholdParams[i, j]);
                }
                sensitivityList.Add(threshold);
            }
        }
        #endregion
    }
}
