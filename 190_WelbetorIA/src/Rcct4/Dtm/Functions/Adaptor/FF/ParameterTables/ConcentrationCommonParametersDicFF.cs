/*
 * Defines the FF parameter rows shared by the concentration functions as one list of
 * FFParameterDefineInfo entries, built on first read and kept for the life of the instance. Each
 * row pairs a local name with an FF block (MTB, CTB, FCB or AI1 to AI6), a block parameter, an
 * optional sub-element, a value kind, a data type and a byte length given as a string.
 * GetParematerDicCells returns the cached list unchanged, and ConcentrationStdParametersDicFF
 * reads the internal property to append these rows after its own. The rows cover the four
 * concentration sets' unit strings, names and unit codes, density and temperature units, block
 * modes, AI channels and AI transducer scale units.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Welbetor.IA.AdvFunc.FF.Datatypes;
using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;

namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.ParameterTables
{
    /// <summary>
    /// Its only state is the cached list, and ConcentrationStdParametersDicFF creates an instance
    /// of it to reuse these rows, so an edit here changes both tables.
    /// </summary>
    public class ConcentrationCommonParametersDicFF : BaseParameterDictionary
    {
        /// <summary>
        /// Null until ParematerDicCells is first read; after that every read returns this same list
        /// object, so changes a caller makes to it persist for this instance.
        /// </summary>
        List<FFParameterDefineInfo> parematerDicCells;

        /// <summary>
        /// Internal, and read directly by ConcentrationStdParametersDicFF to get just these rows.
        /// </summary>
        internal List<FFParameterDefineInfo> ParematerDicCells
        {
            get
            {
                // The null check builds the list once per instance; each new instance builds its
                // own separate list.
                if (parematerDicCells == null)
                {
                    // An empty sub-element means the row addresses the whole parameter, while rows
                    // such as CONC_OUT_unit_set1 name UNITS_INDEX inside CONC_VALUE_RANGE and the
                    // MODE_BLK rows name PERMITTED or TARGET. Several local names map to the same
                    // FF parameter. For example, density_digital_unit and DENSITY_unit both map to
                    // MTB DENSITY_VALUE_UNITS, and the four CONC_OUT_user_unit rows all map to CTB
                    // CONC_USER_UNIT, so only the local name's set suffix separates them. The
                    // MODE_BLK local names are dotted, while the AI channel and scale names are
                    // joined with underscores.
                    parematerDicCells = new List<FFParameterDefineInfo>()
                {
//Local Parameters            //block name    //param name  //special param name// Value Rage ENUM/BitArray//data type //length
	 new FFParameterDefineInfo("","SERVICE_si_option_val","MTB","SI_CONTROL_CODES","","Enum","Byte","1"),

//CONC_OUT_user_unit_set1
new FFParameterDefineInfo("","CONC_OUT_user_unit_set1","CTB","CONC_USER_UNIT","","String","String","8"),
//CONC_OUT_user_unit_set2
new FFParameterDefineInfo("","CONC_OUT_user_unit_set2","CTB","CONC_USER_UNIT","","String","String","8"),
//CONC_OUT_user_unit_set3
new FFParameterDefineInfo("","CONC_OUT_user_unit_set3","CTB","CONC_USER_UNIT","","String","String","8"),
//CONC_OUT_user_unit_set4
new FFParameterDefineInfo("","CONC_OUT_user_unit_set4","CTB","CONC_USER_UNIT","","String","String","8"),
//DENSITY_user_unit
new FFParameterDefineInfo("","DENSITY_user_unit","FCB","SECONDARY_VALUE_USER_UNIT","","String","String","8"),

//CONC_OUT_name_of_set1
new FFParameterDefineInfo("","CONC_OUT_name_of_set1","CTB","CONC_NAME","","String","String","16"),
//CONC_OUT_name_of_set2
new FFParameterDefineInfo("","CONC_OUT_name_of_set2","CTB","CONC_NAME","","String","String","16"),
//CONC_OUT_name_of_set3
new FFParameterDefineInfo("","CONC_OUT_name_of_set3","CTB","CONC_NAME","","String","String","16"),
//CONC_OUT_name_of_set4
new FFParameterDefineInfo("","CONC_OUT_name_of_set4","CTB","CONC_NAME","","String","String","16"),

//CONCENTRATION_CALC_selected_conc_set
new FFParameterDefineInfo("","CONCENTRATION_CALC_selected_conc_set","CTB","SELECTED_CONC_SET","","Enum","Byte","1"),
//CONFIG_AT_SHIP_concentr_meas_sel
new FFParameterDefineInfo("","CONFIG_AT_SHIP_concentr_meas_sel","MTB","CONC_MEAS_SEL","","Enum","Byte","1"),
//density_digital_unit
new FFParameterDefineInfo("","density_digital_unit","MTB","DENSITY_VALUE_UNITS","","Enum","UInt","2"),
//temperature_digital_unit
new FFParameterDefineInfo("","temperature_digital_unit","MTB","TEMPERATURE_VALUE_UNITS","","Enum","UInt","2"),

//CONC_OUT_unit_set1  
new FFParameterDefineInfo("","CONC_OUT_unit_set1","CTB","CONC_VALUE_RANGE","UNITS_INDEX","Enum","UInt","2"),
//CONC_OUT_unit_set2  
new FFParameterDefineInfo("","CONC_OUT_unit_set2","CTB","CONC_VALUE_RANGE","UNITS_INDEX","Enum","UInt","2"),
//CONC_OUT_unit_set3  
new FFParameterDefineInfo("","CONC_OUT_unit_set3","CTB","CONC_VALUE_RANGE","UNITS_INDEX","Enum","UInt","2"),
//CONC_OUT_unit_set4  
new FFParameterDefineInfo("","CONC_OUT_unit_set4","CTB","CONC_VALUE_RANGE","UNITS_INDEX","Enum","UInt","2"),

//DENSITY_unit  
new FFParameterDefineInfo("","DENSITY_unit","MTB","DENSITY_VALUE_UNITS","","Enum","UInt","2"),
//TEMPERATURE_unit  
new FFParameterDefineInfo("","TEMPERATURE_unit","MTB","TEMPERATURE_VALUE_UNITS","","Enum","UInt","2"),

//AI1_MODE_PERMITTED  
new FFParameterDefineInfo("","AI1.MODE_BLK.PERMITTED","AI1","MODE_BLK","PERMITTED","BitArray","UInt","1"),
//AI1_MODE_TARGET
new FFParameterDefineInfo("","AI1.MODE_BLK.TARGET","AI1","MODE_BLK","TARGET","BitArray","UInt","1"),

//AI2_MODE_PERMITTED  
new FFParameterDefineInfo("","AI2.MODE_BLK.PERMITTED","AI2","MODE_BLK","PERMITTED","BitArray","UInt","1"),
//AI2_MODE_TARGET
new FFParameterDefineInfo("","AI2.MODE_BLK.TARGET","AI2","MODE_BLK","TARGET","BitArray","UInt","1"),

//AI3_MODE_PERMITTED  
new FFParameterDefineInfo("","AI3.MODE_BLK.PERMITTED","AI3","MODE_BLK","PERMITTED","BitArray","UInt","1"),
//AI3_MODE_TARGET
new FFParameterDefineInfo("","AI3.MODE_BLK.TARGET","AI3","MODE_BLK","TARGET","BitArray","UInt","1"),

//AI4_MODE_PERMITTED  
new FFParameterDefineInfo("","AI4.MODE_BLK.PERMITTED","AI4","MODE_BLK","PERMITTED","BitArray","UInt","1"),
//AI4_MODE_TARGET
new FFParameterDefineInfo("","AI4.MODE_BLK.TARGET","AI4","MODE_BLK","TARGET","BitArray","UInt","1"),

//AI5_MODE_PERMITTED  
new FFParameterDefineInfo("","AI5.MODE_BLK.PERMITTED","AI5","MODE_BLK","PERMITTED","BitArray","UInt","1"),
//AI5_MODE_TARGET
new FFParameterDefineInfo("","AI5.MODE_BLK.TARGET","AI5","MODE_BLK","TARGET","BitArray","UInt","1"),

//AI6_MODE_PERMITTED  
new FFParameterDefineInfo("","AI6.MODE_BLK.PERMITTED","AI6","MODE_BLK","PERMITTED","BitArray","UInt","1"),
//AI6_MODE_TARGET
new FFParameterDefineInfo("","AI6.MODE_BLK.TARGET","AI6","MODE_BLK","TARGET","BitArray","UInt","1"),

//MTB_MODE_PERMITTED  
new FFParameterDefineInfo("","MTB.MODE_BLK.PERMITTED","MTB","MODE_BLK","PERMITTED","BitArray","UInt","1"),
//MTB_MODE_TARGET
new FFParameterDefineInfo("","MTB.MODE_BLK.TARGET","MTB","MODE_BLK","TARGET","BitArray","UInt","1"),

//CTB_MODE_PERMITTED  
new FFParameterDefineInfo("","CTB.MODE_BLK.PERMITTED","CTB","MODE_BLK","PERMITTED","BitArray","UInt","1"),
//CTB_MODE_TARGET
new FFParameterDefineInfo("","CTB.MODE_BLK.TARGET","CTB","MODE_BLK","TARGET","BitArray","UInt","1"),

//FCB_MODE_PERMITTED  
new FFParameterDefineInfo("","FCB.MODE_BLK.PERMITTED","FCB","MODE_BLK","PERMITTED","BitArray","UInt","1"),
//FCB_MODE_TARGET
new FFParameterDefineInfo("","FCB.MODE_BLK.TARGET","FCB","MODE_BLK","TARGET","BitArray","UInt","1"),

//CONCENTRATION_CALC_select_conc_set_man
new FFParameterDefineInfo("","CONCENTRATION_CALC_select_conc_set_man","CTB","SELECT_CONC_SET_MANUAL","","Enum","Byte","1"),

//AI1.CHANNEL
new FFParameterDefineInfo("","AI1_CHANNEL","AI1","CHANNEL","","Enum","UInt","2"),
//AI2.CHANNEL
new FFParameterDefineInfo("","AI2_CHANNEL","AI2","CHANNEL","","Enum","UInt","2"),
//AI3.CHANNEL
new FFParameterDefineInfo("","AI3_CHANNEL","AI3","CHANNEL","","Enum","UInt","2"),
//AI4.CHANNEL
new FFParameterDefineInfo("","AI4_CHANNEL","AI4","CHANNEL","","Enum","UInt","2"),
//AI5.CHANNEL
new FFParameterDefineInfo("","AI5_CHANNEL","AI5","CHANNEL","","Enum","UInt","2"),
//AI6.CHANNEL
new FFParameterDefineInfo("","AI6_CHANNEL","AI6","CHANNEL","","Enum","UInt","2"),

//AI1.XD_SCALE.UNITS_INDEX
new FFParameterDefineInfo("","AI1_XD_SCALE_UNITS_INDEX","AI1","XD_SCALE","UNITS_INDEX","Enum","UInt","2"),
//AI2.XD_SCALE.UNITS_INDEX
new FFParameterDefineInfo("","AI2_XD_SCALE_UNITS_INDEX","AI2","XD_SCALE","UNITS_INDEX","Enum","UInt","2"),
//AI3.XD_SCALE.UNITS_INDEX
new FFParameterDefineInfo("","AI3_XD_SCALE_UNITS_INDEX","AI3","XD_SCALE","UNITS_INDEX","Enum","UInt","2"),
//AI4.XD_SCALE.UNITS_INDEX
new FFParameterDefineInfo("","AI4_XD_SCALE_UNITS_INDEX","AI4","XD_SCALE","UNITS_INDEX","Enum","UInt","2"),
//AI5.XD_SCALE.UNITS_INDEX
new FFParameterDefineInfo("","AI5_XD_SCALE_UNITS_INDEX","AI5","XD_SCALE","UNITS_INDEX","Enum","UInt","2"),
//AI6.XD_SCALE.UNITS_INDEX
new FFParameterDefineInfo("","AI6_XD_SCALE_UNITS_INDEX","AI6","XD_SCALE","UNITS_INDEX","Enum","UInt","2"),

    	};
                }
                // Returns the cached list itself, not a copy.
                return parematerDicCells;
            }
        }

        /// <summary>
        /// Returns the common rows alone, and unlike the standard concentration table this override
        /// merges in nothing from other tables.
        /// </summary>
        internal override List<FFParameterDefineInfo> GetParematerDicCells()
        {
            return ParematerDicCells;
        }
    }
}
