/*
 * Builds a fixed, ordered table of parameter definitions for an advanced concentration calculation
 * and hands it to the BaseParameterDictionary contract. The ParematerDicCells property creates its
 * 164 FFParameterDefineInfo entries on first read and keeps them in a private field.
 * GetParematerDicCells then copies that table into a second list, appends the table of
 * ConcentrationCommonParametersDicFF, and keeps that combined list in another field. Control
 * therefore flows from the override through the property to the constructor calls, and a second
 * read of either member on the same instance returns the list already stored. Both stores belong
 * to the instance, so separate instances build separate lists.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;




namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.ParameterTables
{
    /// <summary>
    /// Supplies its list to BaseParameterDictionary through the GetParematerDicCells override. No
    /// constructor is declared, so both list fields start null and are filled lazily on first read
    /// rather than when the object is created.
    /// </summary>
    public class ConcentrationAdvParametersDicFF : BaseParameterDictionary
    {
        /// <summary>
        /// Holds the advanced-only table: null until ParematerDicCells is first read, then the very
        /// list that property returns on every later read. It contains just the 164 entries built
        /// below and none of the common entries.
        /// </summary>
        private List<FFParameterDefineInfo> parematerDicCells;
        /// <summary>
        /// Holds the combined list returned by GetParematerDicCells, with the advanced entries
        /// followed by the common ones. It is a separate List from parematerDicCells, so appending
        /// to it leaves the advanced-only table at 164 entries.
        /// </summary>
        private List<FFParameterDefineInfo> cells;
        /// <summary>
        /// Has only a getter, so callers cannot swap the table for another one. The getter still
        /// hands out the stored List itself, so an Add or Remove by any caller changes what every
        /// later reader of this instance sees. That includes GetParematerDicCells if it has not yet
        /// built its combined copy.
        /// </summary>
        internal List<FFParameterDefineInfo> ParematerDicCells
        {
            get
            {
                // This null check is the only thing that decides whether to build. Once the field
                // is set, the whole block is skipped. Nothing in the class clears the field again,
                // so the table stays fixed for the life of the object.
                if (this.parematerDicCells == null)
                {
                    // Entries go into a local list, which is stored in the field only after the
                    // last Add, so the field is never set to a half-filled table. Every
                    // constructor call passes eight strings. The first and fifth are empty in all
                    // of them, and the third is CTB in all of them. The second is the only
                    // argument that differs from entry to entry. The fourth is a key shared across
                    // sets. The sixth and seventh repeat one type name, and the eighth is a digit.
                    List<FFParameterDefineInfo> matCells = new List<FFParameterDefineInfo>();

                    // Indices 0 to 3 hold one Byte entry per set, no_of_temp_set1 through
                    // no_of_temp_set4. All four share the fourth argument ADV_CONC_TEMP_NUMBER, so
                    // only the second argument tells the sets apart. Throughout the table the
                    // eighth argument is 1 beside Byte and 4 beside Float, matching the byte
                    // widths of those types. Read that way, the whole table adds up to 4×1 + 160×4
                    // = 644.
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_no_of_temp_set1", "CTB", "ADV_CONC_TEMP_NUMBER", "", "Byte", "Byte", "1"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_no_of_temp_set2", "CTB", "ADV_CONC_TEMP_NUMBER", "", "Byte", "Byte", "1"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_no_of_temp_set3", "CTB", "ADV_CONC_TEMP_NUMBER", "", "Byte", "Byte", "1"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_no_of_temp_set4", "CTB", "ADV_CONC_TEMP_NUMBER", "", "Byte", "Byte", "1"));
                    // Indices 4 to 163 hold four sets of 40 Float entries. Within a set, groups 1
                    // to 8 each add temp, a, b, c and d in that order. An entry therefore sits at
                    // 4 + (set−1)×40 + (group−1)×5 + slot, where slot runs from 0 for temp to 4
                    // for d. For example, param_c3_set2 sits at 4 + 40 + 10 + 3 = 57. Inserting,
                    // removing or reordering one line shifts the index of every entry after it.
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp1_set1", "CTB", "ADV_CONC_TEMP_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a1_set1", "CTB", "ADV_CONC_A_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b1_set1", "CTB", "ADV_CONC_B_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c1_set1", "CTB", "ADV_CONC_C_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d1_set1", "CTB", "ADV_CONC_D_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp2_set1", "CTB", "ADV_CONC_TEMP_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a2_set1", "CTB", "ADV_CONC_A_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b2_set1", "CTB", "ADV_CONC_B_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c2_set1", "CTB", "ADV_CONC_C_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d2_set1", "CTB", "ADV_CONC_D_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp3_set1", "CTB", "ADV_CONC_TEMP_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a3_set1", "CTB", "ADV_CONC_A_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b3_set1", "CTB", "ADV_CONC_B_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c3_set1", "CTB", "ADV_CONC_C_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d3_set1", "CTB", "ADV_CONC_D_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp4_set1", "CTB", "ADV_CONC_TEMP_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a4_set1", "CTB", "ADV_CONC_A_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b4_set1", "CTB", "ADV_CONC_B_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c4_set1", "CTB", "ADV_CONC_C_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d4_set1", "CTB", "ADV_CONC_D_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp5_set1", "CTB", "ADV_CONC_TEMP_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a5_set1", "CTB", "ADV_CONC_A_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b5_set1", "CTB", "ADV_CONC_B_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c5_set1", "CTB", "ADV_CONC_C_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d5_set1", "CTB", "ADV_CONC_D_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp6_set1", "CTB", "ADV_CONC_TEMP_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a6_set1", "CTB", "ADV_CONC_A_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b6_set1", "CTB", "ADV_CONC_B_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c6_set1", "CTB", "ADV_CONC_C_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d6_set1", "CTB", "ADV_CONC_D_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp7_set1", "CTB", "ADV_CONC_TEMP_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a7_set1", "CTB", "ADV_CONC_A_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b7_set1", "CTB", "ADV_CONC_B_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c7_set1", "CTB", "ADV_CONC_C_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d7_set1", "CTB", "ADV_CONC_D_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp8_set1", "CTB", "ADV_CONC_TEMP_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a8_set1", "CTB", "ADV_CONC_A_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b8_set1", "CTB", "ADV_CONC_B_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c8_set1", "CTB", "ADV_CONC_C_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d8_set1", "CTB", "ADV_CONC_D_8", "", "Float", "Float", "4"));
                    // Set 2 starts at index 44 (4 + 40). Its fourth arguments repeat set 1's
                    // exactly, ADV_CONC_TEMP_1 through ADV_CONC_D_8. Each of those keys therefore
                    // occurs four times in the finished table, once per set. Only the second
                    // argument, ending in _set2 here, identifies a single entry.
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp1_set2", "CTB", "ADV_CONC_TEMP_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a1_set2", "CTB", "ADV_CONC_A_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b1_set2", "CTB", "ADV_CONC_B_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c1_set2", "CTB", "ADV_CONC_C_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d1_set2", "CTB", "ADV_CONC_D_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp2_set2", "CTB", "ADV_CONC_TEMP_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a2_set2", "CTB", "ADV_CONC_A_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b2_set2", "CTB", "ADV_CONC_B_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c2_set2", "CTB", "ADV_CONC_C_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d2_set2", "CTB", "ADV_CONC_D_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp3_set2", "CTB", "ADV_CONC_TEMP_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a3_set2", "CTB", "ADV_CONC_A_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b3_set2", "CTB", "ADV_CONC_B_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c3_set2", "CTB", "ADV_CONC_C_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d3_set2", "CTB", "ADV_CONC_D_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp4_set2", "CTB", "ADV_CONC_TEMP_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a4_set2", "CTB", "ADV_CONC_A_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b4_set2", "CTB", "ADV_CONC_B_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c4_set2", "CTB", "ADV_CONC_C_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d4_set2", "CTB", "ADV_CONC_D_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp5_set2", "CTB", "ADV_CONC_TEMP_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a5_set2", "CTB", "ADV_CONC_A_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b5_set2", "CTB", "ADV_CONC_B_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c5_set2", "CTB", "ADV_CONC_C_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d5_set2", "CTB", "ADV_CONC_D_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp6_set2", "CTB", "ADV_CONC_TEMP_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a6_set2", "CTB", "ADV_CONC_A_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b6_set2", "CTB", "ADV_CONC_B_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c6_set2", "CTB", "ADV_CONC_C_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d6_set2", "CTB", "ADV_CONC_D_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp7_set2", "CTB", "ADV_CONC_TEMP_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a7_set2", "CTB", "ADV_CONC_A_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b7_set2", "CTB", "ADV_CONC_B_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c7_set2", "CTB", "ADV_CONC_C_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d7_set2", "CTB", "ADV_CONC_D_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp8_set2", "CTB", "ADV_CONC_TEMP_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a8_set2", "CTB", "ADV_CONC_A_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b8_set2", "CTB", "ADV_CONC_B_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c8_set2", "CTB", "ADV_CONC_C_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d8_set2", "CTB", "ADV_CONC_D_8", "", "Float", "Float", "4"));
                    // Set 3 starts at index 84 (4 + 2×40) and follows the same temp, a, b, c, d
                    // pattern for groups 1 to 8. Only the _set3 suffix of the second argument
                    // separates these entries from the matching ones in sets 1, 2 and 4.
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp1_set3", "CTB", "ADV_CONC_TEMP_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a1_set3", "CTB", "ADV_CONC_A_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b1_set3", "CTB", "ADV_CONC_B_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c1_set3", "CTB", "ADV_CONC_C_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d1_set3", "CTB", "ADV_CONC_D_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp2_set3", "CTB", "ADV_CONC_TEMP_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a2_set3", "CTB", "ADV_CONC_A_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b2_set3", "CTB", "ADV_CONC_B_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c2_set3", "CTB", "ADV_CONC_C_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d2_set3", "CTB", "ADV_CONC_D_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp3_set3", "CTB", "ADV_CONC_TEMP_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a3_set3", "CTB", "ADV_CONC_A_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b3_set3", "CTB", "ADV_CONC_B_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c3_set3", "CTB", "ADV_CONC_C_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d3_set3", "CTB", "ADV_CONC_D_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp4_set3", "CTB", "ADV_CONC_TEMP_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a4_set3", "CTB", "ADV_CONC_A_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b4_set3", "CTB", "ADV_CONC_B_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c4_set3", "CTB", "ADV_CONC_C_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d4_set3", "CTB", "ADV_CONC_D_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp5_set3", "CTB", "ADV_CONC_TEMP_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a5_set3", "CTB", "ADV_CONC_A_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b5_set3", "CTB", "ADV_CONC_B_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c5_set3", "CTB", "ADV_CONC_C_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d5_set3", "CTB", "ADV_CONC_D_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp6_set3", "CTB", "ADV_CONC_TEMP_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a6_set3", "CTB", "ADV_CONC_A_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b6_set3", "CTB", "ADV_CONC_B_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c6_set3", "CTB", "ADV_CONC_C_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d6_set3", "CTB", "ADV_CONC_D_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp7_set3", "CTB", "ADV_CONC_TEMP_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a7_set3", "CTB", "ADV_CONC_A_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b7_set3", "CTB", "ADV_CONC_B_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c7_set3", "CTB", "ADV_CONC_C_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d7_set3", "CTB", "ADV_CONC_D_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp8_set3", "CTB", "ADV_CONC_TEMP_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a8_set3", "CTB", "ADV_CONC_A_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b8_set3", "CTB", "ADV_CONC_B_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c8_set3", "CTB", "ADV_CONC_C_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d8_set3", "CTB", "ADV_CONC_D_8", "", "Float", "Float", "4"));
                    // Set 4 starts at index 124 (4 + 3×40). Its last entry, param_d8_set4, lands
                    // at 124 + 35 + 4 = 163, which is the final index of the 164-entry table.
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp1_set4", "CTB", "ADV_CONC_TEMP_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a1_set4", "CTB", "ADV_CONC_A_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b1_set4", "CTB", "ADV_CONC_B_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c1_set4", "CTB", "ADV_CONC_C_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d1_set4", "CTB", "ADV_CONC_D_1", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp2_set4", "CTB", "ADV_CONC_TEMP_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a2_set4", "CTB", "ADV_CONC_A_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b2_set4", "CTB", "ADV_CONC_B_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c2_set4", "CTB", "ADV_CONC_C_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d2_set4", "CTB", "ADV_CONC_D_2", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp3_set4", "CTB", "ADV_CONC_TEMP_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a3_set4", "CTB", "ADV_CONC_A_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b3_set4", "CTB", "ADV_CONC_B_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c3_set4", "CTB", "ADV_CONC_C_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d3_set4", "CTB", "ADV_CONC_D_3", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp4_set4", "CTB", "ADV_CONC_TEMP_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a4_set4", "CTB", "ADV_CONC_A_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b4_set4", "CTB", "ADV_CONC_B_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c4_set4", "CTB", "ADV_CONC_C_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d4_set4", "CTB", "ADV_CONC_D_4", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp5_set4", "CTB", "ADV_CONC_TEMP_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a5_set4", "CTB", "ADV_CONC_A_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b5_set4", "CTB", "ADV_CONC_B_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c5_set4", "CTB", "ADV_CONC_C_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d5_set4", "CTB", "ADV_CONC_D_5", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp6_set4", "CTB", "ADV_CONC_TEMP_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a6_set4", "CTB", "ADV_CONC_A_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b6_set4", "CTB", "ADV_CONC_B_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c6_set4", "CTB", "ADV_CONC_C_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d6_set4", "CTB", "ADV_CONC_D_6", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp7_set4", "CTB", "ADV_CONC_TEMP_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a7_set4", "CTB", "ADV_CONC_A_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b7_set4", "CTB", "ADV_CONC_B_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c7_set4", "CTB", "ADV_CONC_C_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d7_set4", "CTB", "ADV_CONC_D_7", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_temp8_set4", "CTB", "ADV_CONC_TEMP_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_a8_set4", "CTB", "ADV_CONC_A_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_b8_set4", "CTB", "ADV_CONC_B_8", "", "Float", "Float", "4"));
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_c8_set4", "CTB", "ADV_CONC_C_8", "", "Float", "Float", "4"));
                    // This is the final Add. A new group or set keeps the index formula above
                    // valid only if it follows the same naming and the same temp, a, b, c, d order
                    // after this line.
                    matCells.Add(new FFParameterDefineInfo("", "CONC_CALC_ADV_param_d8_set4", "CTB", "ADV_CONC_D_8", "", "Float", "Float", "4"));

                    // The finished list is stored in one assignment. From here on, this property
                    // and GetParematerDicCells both work with this same object.
                    this.parematerDicCells = matCells;
                }
                // Returns the field rather than the local list. Since both point to the same
                // object after the build, the first read and every later read yield one identical
                // reference.
                return this.parematerDicCells;
            }
        }

        /// <summary>
        /// Implements the BaseParameterDictionary member that supplies the full parameter list. It
        /// reads ParematerDicCells, which builds the 164 advanced entries if needed, then appends
        /// the entries of a freshly created ConcentrationCommonParametersDicFF. The combined list
        /// is stored, so the common table is read only on the first call. Changes made to either
        /// source list after that point do not show up in the result.
        /// </summary>
        internal override List<FFParameterDefineInfo> GetParematerDicCells()
        {
            // Guards the combined build. Once cells is non-null, every call returns it without
            // further work. With 164 advanced entries and a common table of, say, N entries, every
            // call returns the same list of 164 + N entries.
            if (this.cells == null)
            {
                // A new list is created so the combined result is a different List object from
                // parematerDicCells. Appending the common entries straight onto the advanced table
                // would have grown what ParematerDicCells returns as well.
                this.cells = new List<FFParameterDefineInfo>();


                // The advanced entries come first, so positions 0 to 163 of the combined list
                // match the indices described above. Reading ParematerDicCells here also builds
                // the advanced table if no earlier read did.
                this.cells.AddRange(this.ParematerDicCells);
                // A ConcentrationCommonParametersDicFF instance is created only to read its table
                // and is not kept. Its entries follow from index 164 onward. Their number and
                // contents come from that class, and nothing here checks them against the names
                // used above.
                this.cells.AddRange(new ConcentrationCommonParametersDicFF().ParematerDicCells);
            }

            // Returns the stored combined list itself. As with ParematerDicCells, a caller that
            // changes it also changes the result of every later call on this instance.
            return this.cells;
        }
    }
}
