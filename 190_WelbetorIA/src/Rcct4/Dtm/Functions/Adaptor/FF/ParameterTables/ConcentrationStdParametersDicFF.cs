/*
 * Defines the FF rows for the standard concentration calculation and joins them with the common
 * concentration rows. The own list holds seven four-byte Float CTB parameters for each of four
 * sets. These are the reference temperature, the carrier and product reference densities, and the
 * A and B temperature coefficients of the carrier and of the product. The own list and the merged
 * list are each built lazily on first read and cached in separate fields. GetParematerDicCells
 * returns the merged list, with these 28 rows first and the common rows after them.
 */
using System.Collections.Generic;
using System.Web;
using Welbetor.IA.AdvFunc.FF.Datatypes;
using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;

namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.ParameterTables
{
    /// <summary>
    /// Takes its unit, name, mode and channel rows from ConcentrationCommonParametersDicFF, so a
    /// change there also changes what this table returns.
    /// </summary>
    public class ConcentrationStdParametersDicFF : BaseParameterDictionary
    {

        /// <summary>
        /// Holds only the 28 standard rows and stays null until the property is first read.
        /// </summary>
        List<FFParameterDefineInfo> parematerDicCells;
        /// <summary>
        /// Read by GetParematerDicCells to seed the merged list; on its own it contains none of the
        /// common rows.
        /// </summary>
        internal List<FFParameterDefineInfo> ParematerDicCells
        {
            get
            {
                if (parematerDicCells == null)
                {
                    // The sets reuse the same seven FF parameter names. For example,
                    // CONC_CALC_STD_ref_temp_set1 and CONC_CALC_STD_ref_temp_set4 both map to CTB
                    // STD_CONC_REF_TEMP, so only the local name's set suffix tells the sets apart.
                    parematerDicCells = new List<FFParameterDefineInfo>()
                {
//CONC_CALC_STD_ref_temp_set1
new FFParameterDefineInfo("","CONC_CALC_STD_ref_temp_set1","CTB","STD_CONC_REF_TEMP","","Float","Float","4"),
//CONC_CALC_STD_ref_dens_carrier_set1
new FFParameterDefineInfo("","CONC_CALC_STD_ref_dens_carrier_set1","CTB","STD_CONC_REF_DENS_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_a_carrier_set1
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_a_carrier_set1","CTB","STD_CONC_TEMP_COEFF_A_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_b_carrier_set1
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_b_carrier_set1","CTB","STD_CONC_TEMP_COEFF_B_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_ref_dens_product_set1
new FFParameterDefineInfo("","CONC_CALC_STD_ref_dens_product_set1","CTB","STD_CONC_REF_DENS_PRODUCT","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_a_product_set1
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_a_product_set1","CTB","STD_CONC_TEMP_COEFF_A_PRODUCT","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_b_product_set1
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_b_product_set1","CTB","STD_CONC_TEMP_COEFF_B_PRODUCT","","Float","Float","4"),

//CONC_CALC_STD_ref_temp_set2
new FFParameterDefineInfo("","CONC_CALC_STD_ref_temp_set2","CTB","STD_CONC_REF_TEMP","","Float","Float","4"),
//CONC_CALC_STD_ref_dens_carrier_set2
new FFParameterDefineInfo("","CONC_CALC_STD_ref_dens_carrier_set2","CTB","STD_CONC_REF_DENS_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_a_carrier_set2
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_a_carrier_set2","CTB","STD_CONC_TEMP_COEFF_A_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_b_carrier_set2
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_b_carrier_set2","CTB","STD_CONC_TEMP_COEFF_B_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_ref_dens_product_set2
new FFParameterDefineInfo("","CONC_CALC_STD_ref_dens_product_set2","CTB","STD_CONC_REF_DENS_PRODUCT","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_a_product_set2
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_a_product_set2","CTB","STD_CONC_TEMP_COEFF_A_PRODUCT","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_b_product_set2
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_b_product_set2","CTB","STD_CONC_TEMP_COEFF_B_PRODUCT","","Float","Float","4"),

 //CONC_CALC_STD_ref_temp_set3
new FFParameterDefineInfo("","CONC_CALC_STD_ref_temp_set3","CTB","STD_CONC_REF_TEMP","","Float","Float","4"),
//CONC_CALC_STD_ref_dens_carrier_set3
new FFParameterDefineInfo("","CONC_CALC_STD_ref_dens_carrier_set3","CTB","STD_CONC_REF_DENS_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_a_carrier_set3
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_a_carrier_set3","CTB","STD_CONC_TEMP_COEFF_A_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_b_carrier_set3
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_b_carrier_set3","CTB","STD_CONC_TEMP_COEFF_B_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_ref_dens_product_set3
new FFParameterDefineInfo("","CONC_CALC_STD_ref_dens_product_set3","CTB","STD_CONC_REF_DENS_PRODUCT","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_a_product_set3
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_a_product_set3","CTB","STD_CONC_TEMP_COEFF_A_PRODUCT","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_b_product_set3
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_b_product_set3","CTB","STD_CONC_TEMP_COEFF_B_PRODUCT","","Float","Float","4"),

//CONC_CALC_STD_ref_temp_set4
new FFParameterDefineInfo("","CONC_CALC_STD_ref_temp_set4","CTB","STD_CONC_REF_TEMP","","Float","Float","4"),
//CONC_CALC_STD_ref_dens_carrier_set4
new FFParameterDefineInfo("","CONC_CALC_STD_ref_dens_carrier_set4","CTB","STD_CONC_REF_DENS_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_a_carrier_set4
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_a_carrier_set4","CTB","STD_CONC_TEMP_COEFF_A_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_b_carrier_set4
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_b_carrier_set4","CTB","STD_CONC_TEMP_COEFF_B_CARRIER","","Float","Float","4"),
//CONC_CALC_STD_ref_dens_product_set4
new FFParameterDefineInfo("","CONC_CALC_STD_ref_dens_product_set4","CTB","STD_CONC_REF_DENS_PRODUCT","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_a_product_set4
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_a_product_set4","CTB","STD_CONC_TEMP_COEFF_A_PRODUCT","","Float","Float","4"),
//CONC_CALC_STD_temp_coeff_b_product_set4
new FFParameterDefineInfo("","CONC_CALC_STD_temp_coeff_b_product_set4","CTB","STD_CONC_TEMP_COEFF_B_PRODUCT","","Float","Float","4"),
            };
                }
                return parematerDicCells;
            }
           
        }
        /// <summary>
        /// Caches the merged result apart from parematerDicCells and never rebuilds it, so rows
        /// added to either source list after the first call do not appear here.
        /// </summary>
        List<FFParameterDefineInfo> cells;
        internal override List<FFParameterDefineInfo> GetParematerDicCells()
        {
            // The first call builds the merge, and every later call returns the same list object.
            if (cells == null)
            {
                cells = new List<FFParameterDefineInfo>();
                    // The standard rows go first, so indexes 0 to 27 of the merged list hold them
                    // and the common rows start at index 28.
                    cells.AddRange(ParematerDicCells);
                    // Creates a fresh common instance only for this copy. AddRange copies its row
                    // references, so the row objects are shared but the list is separate.
                    cells.AddRange(new ConcentrationCommonParametersDicFF().ParematerDicCells);
            }

            // Returns the cached merged list itself, so a caller's edits to it persist across
            // calls.
            return cells;
        }
    }
}
