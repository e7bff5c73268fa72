/*
 * Extends the base Service2Variables model with a second-generation variable layout. It overrides
 * the flow variable table with 68 entries and adds a 40-entry coefficient table, both built on
 * first read and cached in fields. Each entry pairs a display key ("F-n" or "C-n") with a
 * ServiceDiaplyVariable whose ServiceParameter holds a label, a variable name, a display format
 * and, for Float entries, the ":e7" format string. The three overridden methods each run the base
 * behaviour first and then extend it to the coefficient table: GetVariablesNames appends its
 * variable names, SetVariablesValue copies a matching incoming value into it, and
 * CreateServiceOutput appends a titled section for it. All three read the table through the
 * virtual CoefficientTable property, so whichever runs first builds it, and values stored by
 * SetVariablesValue stay in those cached objects for later output.
 */
using System.Collections.Generic;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter;
using Welbetor.IA.EJX910.Service.UI.Model.Parameter;

namespace Welbetor.IA.EJX910.Service.UI.Model
{
    /// <summary>
    /// The class declares no constructor and only one field of its own, the coefficient table
    /// cache. The flow table it fills is kept in the inherited flowVairables field, so the base
    /// class and this override share one cache.
    /// </summary>
    public class Service2VariablesGen2 : Service2Variables
    {
        /// <summary>
        /// The getter builds the dictionary only while the shared flowVairables field is null. The
        /// first read therefore fixes its contents, and every later read returns the same instance,
        /// including any values written into its entries afterwards.
        /// </summary>
        public override Dictionary<string, ServiceDiaplyVariable> FlowVairables
        {
            get
            {
                // Null is the only trigger for a rebuild. Assigning null to flowVairables makes
                // the next read create fresh entries with no stored values, while assigning a
                // non-null dictionary first bypasses this table entirely.
                if (flowVairables == null)
                {
                    // The collection initializer calls Add for each pair, so a repeated key would
                    // throw ArgumentException on the first read; the keys run F-1 to F-68 with no
                    // gaps or repeats. F-1 to F-8 use Unsigned8 and pass no format string, while
                    // F-9 onward are Float with ":e7". From F-33 the entries form six groups of
                    // six, each with Index K0 to K5, and only the K0 entry of a group has a label.
                    // For key F-n with n ≥ 33, the group is (n−33)/6 and the index is K((n−33)%6),
                    // so F-40 gives 7 → group 1 (EXPANSION_FACT_COEF), K1.
                    flowVairables = new Dictionary<string, ServiceDiaplyVariable> {
                                        { "F-1" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Primary Device","Primary_Device", DisplayFormats.Unsigned8) } },
                                        { "F-2" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Device Sub Code","Device_Sub_Code", DisplayFormats.Unsigned8) } },
                                        { "F-3" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Flow Coef Option","Flow_Coef_Option", DisplayFormats.Unsigned8) } },
                                        { "F-4" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Num of Points","Num_of_Points", DisplayFormats.Unsigned8) } },
                                        { "F-5" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Gas Exp Option","Gas_Exp_Option", DisplayFormats.Unsigned8) } },
                                        { "F-6" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Density Unit","Density_Unit", DisplayFormats.Unsigned8) } },
                                        { "F-7" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Length Unit","Length_Unit", DisplayFormats.Unsigned8) } },
                                        { "F-8" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("ET Unit","ET_Unit", DisplayFormats.Unsigned8) } },
                                        { "F-9" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("ad","ad", DisplayFormats.Float, ":e7") } },
                                        { "F-10", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("aD","aD", DisplayFormats.Float, ":e7") } },
                                        { "F-11", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Isentropic Exponent","Isentropic_Exponent", DisplayFormats.Float, ":e7") } },
                                        { "F-12", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Vol Flow Base Dens","Vol_Flow_Base_Dens", DisplayFormats.Float, ":e7") } },
                                        { "F-13", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("dr","dr", DisplayFormats.Float, ":e7") } },
                                        { "F-14", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Dr","Dr", DisplayFormats.Float, ":e7") } },
                                        { "F-15", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Tdr","Tdr", DisplayFormats.Float, ":e7") } },
                                        { "F-16", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("TDr","TDr", DisplayFormats.Float, ":e7") } },
                                        { "F-17", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("dK","dK", DisplayFormats.Float, ":e7") } },
                                        { "F-18", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("DK","DK", DisplayFormats.Float, ":e7") } },
                                        { "F-19", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("V0 Value","V0_Value", DisplayFormats.Float, ":e7") } },
                                        { "F-20", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("V1 Value","V1_Value", DisplayFormats.Float, ":e7") } },
                                        { "F-21", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("V2 Value","V2_Value", DisplayFormats.Float, ":e7") } },
                                        { "F-22", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("V3 Value","V3_Value", DisplayFormats.Float, ":e7") } },
                                        { "F-23", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Resistance Value","Resistance_Value", DisplayFormats.Float, ":e7") } },
                                        { "F-24", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("External Temp Cmp","External_Temp_Cmp", DisplayFormats.Float, ":e7") } },
                                        { "F-25", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Comp Damp","Comp_Damp", DisplayFormats.Float, ":e7") } },
                                        { "F-26", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Temp Damp","Temp_Damp", DisplayFormats.Float, ":e7") } },
                                        { "F-27", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Resistance Damp","Resistance_Damp", DisplayFormats.Float, ":e7") } },
                                        { "F-28", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("pK","pK", DisplayFormats.Float, ":e7") } },
                                        { "F-29", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("CK","CK", DisplayFormats.Float, ":e7") } },
                                        { "F-30", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("eK","eK", DisplayFormats.Float, ":e7") } },
                                        { "F-31", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Reynolds# K","Reynolds_K", DisplayFormats.Float, ":e7") } },
                                        { "F-32", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("uK","uK", DisplayFormats.Float, ":e7") } },
                                        { "F-33" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("DISCHARGE COEF","DISCHARGE_COEF_K0", DisplayFormats.Float, ":e7") { Index = "K0" } } },
                                        { "F-34"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DISCHARGE_COEF_K1", DisplayFormats.Float, ":e7")  { Index = "K1" } } },
                                        { "F-35"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DISCHARGE_COEF_K2", DisplayFormats.Float, ":e7")  { Index = "K2" } } },
                                        { "F-36"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DISCHARGE_COEF_K3", DisplayFormats.Float, ":e7") { Index = "K3" } } },
                                        { "F-37"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DISCHARGE_COEF_K4", DisplayFormats.Float, ":e7") { Index = "K4" } } },
                                        { "F-38"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DISCHARGE_COEF_K5", DisplayFormats.Float, ":e7") { Index = "K5" } } },
                                        { "F-39" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("EXPANSION FACT. COEF","EXPANSION_FACT_COEF_K0", DisplayFormats.Float, ":e7") { Index = "K0" } } },
                                        { "F-40"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","EXPANSION_FACT_COEF_K1", DisplayFormats.Float, ":e7")  { Index = "K1" } } },
                                        { "F-41"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","EXPANSION_FACT_COEF_K2", DisplayFormats.Float, ":e7")  { Index = "K2" } } },
                                        { "F-42"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","EXPANSION_FACT_COEF_K3", DisplayFormats.Float, ":e7") { Index = "K3" } } },
                                        { "F-43"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","EXPANSION_FACT_COEF_K4", DisplayFormats.Float, ":e7") { Index = "K4" } } },
                                        { "F-44"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","EXPANSION_FACT_COEF_K5", DisplayFormats.Float, ":e7") { Index = "K5" } } },
                                        { "F-45" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("VISCOSITY COEF","VISCOSITY_COEF_K0", DisplayFormats.Float, ":e7") { Index = "K0" } } },
                                        { "F-46"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","VISCOSITY_COEF_K1", DisplayFormats.Float, ":e7")  { Index = "K1" } } },
                                        { "F-47"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","VISCOSITY_COEF_K2", DisplayFormats.Float, ":e7")  { Index = "K2" } } },
                                        { "F-48"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","VISCOSITY_COEF_K3", DisplayFormats.Float, ":e7") { Index = "K3" } } },
                                        { "F-49"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","VISCOSITY_COEF_K4", DisplayFormats.Float, ":e7") { Index = "K4" } } },
                                        { "F-50"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","VISCOSITY_COEF_K5", DisplayFormats.Float, ":e7") { Index = "K5" } } },
                                        { "F-51" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("DENSITY COEF0","DENSITY_COEF0_K0", DisplayFormats.Float, ":e7") { Index = "K0" } } },
                                        { "F-52"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF0_K1", DisplayFormats.Float, ":e7")  { Index = "K1" } } },
                                        { "F-53"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF0_K2", DisplayFormats.Float, ":e7")  { Index = "K2" } } },
                                        { "F-54"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF0_K3", DisplayFormats.Float, ":e7") { Index = "K3" } } },
                                        { "F-55"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF0_K4", DisplayFormats.Float, ":e7") { Index = "K4" } } },
                                        { "F-56"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF0_K5", DisplayFormats.Float, ":e7") { Index = "K5" } } },
                                        { "F-57" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("DENSITY COEF1","DENSITY_COEF1_K0", DisplayFormats.Float, ":e7") { Index = "K0" } } },
                                        { "F-58"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF1_K1", DisplayFormats.Float, ":e7")  { Index = "K1" } } },
                                        { "F-59"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF1_K2", DisplayFormats.Float, ":e7")  { Index = "K2" } } },
                                        { "F-60"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF1_K3", DisplayFormats.Float, ":e7") { Index = "K3" } } },
                                        { "F-61"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF1_K4", DisplayFormats.Float, ":e7") { Index = "K4" } } },
                                        { "F-62"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF1_K5", DisplayFormats.Float, ":e7") { Index = "K5" } } },
                                        { "F-63" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("DENSITY COEF2","DENSITY_COEF2_K0", DisplayFormats.Float, ":e7") { Index = "K0" } } },
                                        { "F-64"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF2_K1", DisplayFormats.Float, ":e7")  { Index = "K1" } } },
                                        { "F-65"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF2_K2", DisplayFormats.Float, ":e7")  { Index = "K2" } } },
                                        { "F-66"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF2_K3", DisplayFormats.Float, ":e7") { Index = "K3" } } },
                                        { "F-67"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF2_K4", DisplayFormats.Float, ":e7") { Index = "K4" } } },
                                        { "F-68"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","DENSITY_COEF2_K5", DisplayFormats.Float, ":e7") { Index = "K5" } } },
                    };
                }
                // Returns the cached dictionary itself, so callers that modify it or its entries
                // change what every later reader sees.
                return flowVairables;
            }
        }

        /// <summary>
        /// Backing cache for CoefficientTable. It is protected, so a subclass can pre-fill it or
        /// clear it, and it follows the same null-triggers-rebuild rule as the flow table.
        /// </summary>
        protected Dictionary<string, ServiceDiaplyVariable> coefficientTable;
        /// <summary>
        /// Virtual so a subclass can supply a different table. GetVariablesNames, SetVariablesValue
        /// and CreateServiceOutput all read through this property, so one override changes all
        /// three together.
        /// </summary>
        public virtual Dictionary<string, ServiceDiaplyVariable> CoefficientTable
        {
            get
            {
                // The table is built once, on the first read, by whichever of the three overridden
                // methods or outside callers touches it first.
                if (coefficientTable == null)
                {
                    // Forty entries in two blocks of twenty: C-1 to C-20 hold Reynolds_number_01
                    // to _20, and C-21 to C-40 hold Flow_Coefficient_01 to _20, both blocks with
                    // Index "01" to "20". For key C-n, the block is Reynolds when n ≤ 20, and the
                    // index is n (or n − 20) zero-padded to two digits. So C-25 gives 25 − 20 = 5,
                    // which maps to Flow_Coefficient_05 with Index "05". As in the flow table,
                    // only the first entry of each block carries a label.
                    coefficientTable = new Dictionary<string, ServiceDiaplyVariable> {
                                        { "C-1" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Reynolds number","Reynolds_number_01", DisplayFormats.Float, ":e7") { Index = "01" } } },
                                        { "C-2"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_02", DisplayFormats.Float, ":e7")  { Index = "02" } } },
                                        { "C-3"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_03", DisplayFormats.Float, ":e7")  { Index = "03" } } },
                                        { "C-4"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_04", DisplayFormats.Float, ":e7") { Index = "04" } } },
                                        { "C-5"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_05", DisplayFormats.Float, ":e7") { Index = "05" } } },
                                        { "C-6"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_06", DisplayFormats.Float, ":e7") { Index = "06" } } },
                                        { "C-7"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_07", DisplayFormats.Float, ":e7") { Index = "07" } } },
                                        { "C-8"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_08", DisplayFormats.Float, ":e7") { Index = "08" } } },
                                        { "C-9"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_09", DisplayFormats.Float, ":e7") { Index = "09" } } },
                                        { "C-10"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_10", DisplayFormats.Float, ":e7") { Index = "10" } } },
                                        { "C-11"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_11", DisplayFormats.Float, ":e7") { Index = "11" } } },
                                        { "C-12"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_12", DisplayFormats.Float, ":e7") { Index = "12" } } },
                                        { "C-13"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_13", DisplayFormats.Float, ":e7") { Index = "13" } } },
                                        { "C-14"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_14", DisplayFormats.Float, ":e7") { Index = "14" } } },
                                        { "C-15"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_15", DisplayFormats.Float, ":e7") { Index = "15" } } },
                                        { "C-16"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_16", DisplayFormats.Float, ":e7") { Index = "16" } } },
                                        { "C-17"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_17", DisplayFormats.Float, ":e7") { Index = "17" } } },
                                        { "C-18"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_18", DisplayFormats.Float, ":e7") { Index = "18" } } },
                                        { "C-19"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_19", DisplayFormats.Float, ":e7") { Index = "19" } } },
                                        { "C-20"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Reynolds_number_20", DisplayFormats.Float, ":e7") { Index = "20" } } },
                                        { "C-21" , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Flow Coefficient","Flow_Coefficient_01", DisplayFormats.Float, ":e7") { Index = "01" } } },
                                        { "C-22"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_02", DisplayFormats.Float, ":e7")  { Index = "02" } } },
                                        { "C-23"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_03", DisplayFormats.Float, ":e7")  { Index = "03" } } },
                                        { "C-24"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_04", DisplayFormats.Float, ":e7") { Index = "04" } } },
                                        { "C-25"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_05", DisplayFormats.Float, ":e7") { Index = "05" } } },
                                        { "C-26"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_06", DisplayFormats.Float, ":e7") { Index = "06" } } },
                                        { "C-27"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_07", DisplayFormats.Float, ":e7") { Index = "07" } } },
                                        { "C-28"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_08", DisplayFormats.Float, ":e7") { Index = "08" } } },
                                        { "C-29"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_09", DisplayFormats.Float, ":e7") { Index = "09" } } },
                                        { "C-30"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_10", DisplayFormats.Float, ":e7") { Index = "10" } } },
                                        { "C-31"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_11", DisplayFormats.Float, ":e7") { Index = "11" } } },
                                        { "C-32"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_12", DisplayFormats.Float, ":e7") { Index = "12" } } },
                                        { "C-33"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_13", DisplayFormats.Float, ":e7") { Index = "13" } } },
                                        { "C-34"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_14", DisplayFormats.Float, ":e7") { Index = "14" } } },
                                        { "C-35"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_15", DisplayFormats.Float, ":e7") { Index = "15" } } },
                                        { "C-36"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_16", DisplayFormats.Float, ":e7") { Index = "16" } } },
                                        { "C-37"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_17", DisplayFormats.Float, ":e7") { Index = "17" } } },
                                        { "C-38"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_18", DisplayFormats.Float, ":e7") { Index = "18" } } },
                                        { "C-39"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_19", DisplayFormats.Float, ":e7") { Index = "19" } } },
                                        { "C-40"  , new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("","Flow_Coefficient_20", DisplayFormats.Float, ":e7") { Index = "20" } } },
                    };
                }
                // The same instance is returned on every read, and values stored by
                // SetVariablesValue remain in these entries until the field is reset to null.
                return coefficientTable;
            }
        }

        /// <summary>
        /// Extends the base name list with the coefficient table's variable names, so callers get
        /// one list that covers both.
        /// </summary>
        public override List<string> GetVariablesNames()
        {
            // The base list comes first, so its order is kept and the coefficient names follow it.
            var result = base.GetVariablesNames();

            // Names are taken in the dictionary's enumeration order. Reading CoefficientTable here
            // builds the table if nothing has yet.
            foreach (ServiceDiaplyVariable variable in CoefficientTable.Values)
            {
                // Skips any name the base list already holds, and any name repeated inside the
                // coefficient table, so no coefficient name is added twice. Contains compares
                // strings ordinally with a linear scan of the growing list, once for each of the
                // forty entries.
                if (!result.Contains(variable.Parameter.VariableName))
                {
                    result.Add(variable.Parameter.VariableName);
                }
            }
            // Returns the same list object the base call produced, now extended in place.
            return result;
        }


        /// <summary>
        /// Stores an incoming value in the matching coefficient-table entry, but only after the
        /// base class has accepted the same value.
        /// </summary>
        public override bool SetVariablesValue(ParameterData value)
        {
            // The base call runs first and decides success, so the coefficient table is never
            // updated for a value the base rejects.
            bool ret = base.SetVariablesValue(value);
            // Early exit: a false from the base is passed straight back, and the loop below does
            // not run.
            if (!ret) return false;

            // Every entry is checked with no break, so if two entries shared a variable name both
            // would receive the value. As built here, each name is distinct.
            foreach (ServiceDiaplyVariable variable in CoefficientTable.Values)
            {
                // This is plain, case-sensitive string equality: an ID of "Flow_Coefficient_05"
                // matches only C-25, while "flow_coefficient_05" matches nothing. value.Parameter
                // is dereferenced on each pass, so it must be non-null here.
                if (variable.Parameter.VariableName == value.Parameter.ID)
                {
                    // Stores the incoming data as the entry's value before the display conversion
                    // below.
                    variable.Parameter.ParameterValue = value;
                    // Runs only for entries whose value was just replaced, so entries that did not
                    // match keep their earlier display state.
                    variable.ConvertToDisplayValue();
                }
            }

            // Returns true even when no coefficient entry matched, because the result reflects
            // only the base call. An ID that the base accepts but that is absent from this table
            // still yields true.
            return true;
        }

        /// <summary>
        /// Appends a coefficient section to the base service text.
        /// </summary>
        public override string CreateServiceOutput()
        {
            // The base text is kept unchanged as the start of the output.
            var serviceOutput = base.CreateServiceOutput();
            // The builder is seeded with the base text, so the appends below land after it.
            StringBuilder output = new StringBuilder(serviceOutput);
            
            // AppendLine with an empty string adds only a line break. If the base text already
            // ends in one, this leaves a blank line before the heading; if not, it just ends the
            // base's last line.
            output.AppendLine(string.Empty);
            // Fixed heading line that marks where the coefficient entries begin.
            output.AppendLine("------------Coefficient table-------------------------------------------");
            // The inherited CreateOutput receives the builder by ref and writes the table's
            // entries into it. Reading CoefficientTable here builds the table if needed, so a
            // report made before any value arrives still passes all forty entries.
            CreateOutput(ref output, CoefficientTable);

            // Returns the base text, the separator, the heading and the coefficient section as a
            // single string.
            return output.ToString();

        }
    }
}
