/*
 * Lazily builds and caches the 67 ServiceParameter entries for Service2, each naming a value and
 * the command that reads it. Most entries use ModuleReadCommand with a command string, a second
 * argument of 0 or 1, and two numbers. Within one command string, one entry's third plus fourth
 * argument usually equals another entry's third argument, so the pairs follow on from each other.
 * Among these entries, the second argument is 1 exactly where the name ends in 2. The last five
 * entries use Hart225ReadCommand or SymbolReadCommand instead. The list is built once and the same
 * instance is returned afterwards.
 */
using System.Collections.Generic;

namespace Welbetor.IA.DRS.Service.Datatypes.Parameter
{
    public class Service2ParameterTable : ServiceParameterTable
    {
        /// <summary>
        /// Backing cache for Variables, null until the first get builds it. It is separate from the
        /// cache in Service1ParameterTable.
        /// </summary>
        private List<ServiceParameter> variables;
        public override List<ServiceParameter> Variables
        {
            get
            {
                // The list is filled only while the cache is null. Insertion order is the order
                // callers see when they iterate.
                if (variables == null)
                {
                    variables = new List<ServiceParameter>();
                    // ExecCommand177 supplies four entries, with third arguments 1 and 13 and a
                    // fourth argument of 12, since 1 + 12 = 13. The 0 entries are asc_serial_no
                    // and extra_no, and the 1 entries are serial_no2 and extra_no2. The names
                    // differ beyond the suffix, so search by the exact string.
                    variables.Add(new ServiceParameter("asc_serial_no", new ModuleReadCommand("ExecCommand177", 0, 1, 12)));
                    variables.Add(new ServiceParameter("extra_no", new ModuleReadCommand("ExecCommand177", 0, 13, 12)));
                    variables.Add(new ServiceParameter("serial_no2", new ModuleReadCommand("ExecCommand177", 1, 1, 12)));
                    variables.Add(new ServiceParameter("extra_no2", new ModuleReadCommand("ExecCommand177", 1, 13, 12)));

                    // The ExecCommand178 entries are not listed in order of their third argument:
                    // soft_rev uses 1 with 4, mftr_date 19 with 3, and style_no 22 with 4, where
                    // 19 + 3 = 22.
                    variables.Add(new ServiceParameter("style_no", new ModuleReadCommand("ExecCommand178", 0, 22, 4)));
                    variables.Add(new ServiceParameter("mftr_date", new ModuleReadCommand("ExecCommand178", 0, 19, 3)));
                    variables.Add(new ServiceParameter("soft_rev", new ModuleReadCommand("ExecCommand178", 0, 1, 4)));

                    variables.Add(new ServiceParameter("style_no2", new ModuleReadCommand("ExecCommand178", 1, 22, 4)));
                    variables.Add(new ServiceParameter("mftr_date2", new ModuleReadCommand("ExecCommand178", 1, 19, 3)));
                    variables.Add(new ServiceParameter("soft_rev2", new ModuleReadCommand("ExecCommand178", 1, 1, 4)));

                    // ExecCommand216 pairs chain without gaps: 1 + 12 = 13, 13 + 3 = 16, 16 + 4 =
                    // 20, ending at 20 + 6 = 26.
                    variables.Add(new ServiceParameter("cap_sn", new ModuleReadCommand("ExecCommand216", 0, 1, 12)));
                    variables.Add(new ServiceParameter("cap_date", new ModuleReadCommand("ExecCommand216", 0, 13, 3)));
                    variables.Add(new ServiceParameter("cap_rev", new ModuleReadCommand("ExecCommand216", 0, 16, 4)));
                    variables.Add(new ServiceParameter("cap_info", new ModuleReadCommand("ExecCommand216", 0, 20, 6)));

                    variables.Add(new ServiceParameter("cap_sn2", new ModuleReadCommand("ExecCommand216", 1, 1, 12)));
                    variables.Add(new ServiceParameter("cap_date2", new ModuleReadCommand("ExecCommand216", 1, 13, 3)));
                    variables.Add(new ServiceParameter("cap_rev2", new ModuleReadCommand("ExecCommand216", 1, 16, 4)));
                    variables.Add(new ServiceParameter("cap_info2", new ModuleReadCommand("ExecCommand216", 1, 20, 6)));

                    // ExecCommand218 follows the same chain with a shorter first field: 1 + 6 = 7,
                    // 7 + 3 = 10, 10 + 4 = 14, ending at 14 + 6 = 20.
                    variables.Add(new ServiceParameter("amp_sn", new ModuleReadCommand("ExecCommand218", 0, 1, 6)));
                    variables.Add(new ServiceParameter("amp_date", new ModuleReadCommand("ExecCommand218", 0, 7, 3)));
                    variables.Add(new ServiceParameter("amp_rev", new ModuleReadCommand("ExecCommand218", 0, 10, 4)));
                    variables.Add(new ServiceParameter("amp_info", new ModuleReadCommand("ExecCommand218", 0, 14, 6)));

                    variables.Add(new ServiceParameter("amp_sn2", new ModuleReadCommand("ExecCommand218", 1, 1, 6)));
                    variables.Add(new ServiceParameter("amp_date2", new ModuleReadCommand("ExecCommand218", 1, 7, 3)));
                    variables.Add(new ServiceParameter("amp_rev2", new ModuleReadCommand("ExecCommand218", 1, 10, 4)));
                    variables.Add(new ServiceParameter("amp_info2", new ModuleReadCommand("ExecCommand218", 1, 14, 6)));

                    // ExecCommand220 chains 1 + 12 = 13, 13 + 3 = 16, 16 + 6 = 22, and ends with
                    // 22 + 3 = 25.
                    variables.Add(new ServiceParameter("sens_sn", new ModuleReadCommand("ExecCommand220", 0, 1, 12)));
                    variables.Add(new ServiceParameter("sens_date", new ModuleReadCommand("ExecCommand220", 0, 13, 3)));
                    variables.Add(new ServiceParameter("driver_sn", new ModuleReadCommand("ExecCommand220", 0, 16, 6)));
                    variables.Add(new ServiceParameter("driver_date", new ModuleReadCommand("ExecCommand220", 0, 22, 3)));

                    variables.Add(new ServiceParameter("sens_sn2", new ModuleReadCommand("ExecCommand220", 1, 1, 12)));
                    variables.Add(new ServiceParameter("sens_date2", new ModuleReadCommand("ExecCommand220", 1, 13, 3)));
                    variables.Add(new ServiceParameter("driver_sn2", new ModuleReadCommand("ExecCommand220", 1, 16, 6)));
                    variables.Add(new ServiceParameter("driver_date2", new ModuleReadCommand("ExecCommand220", 1, 22, 3)));

                    // ExecCommand234 and ExecCommand235 each give six entries of size 4, at third
                    // arguments 1, 5, 9, 13, 17 and 21, each one 4 past the last.
                    variables.Add(new ServiceParameter("fc", new ModuleReadCommand("ExecCommand234", 0, 1, 4)));
                    variables.Add(new ServiceParameter("fr", new ModuleReadCommand("ExecCommand234", 0, 5, 4)));
                    variables.Add(new ServiceParameter("fta", new ModuleReadCommand("ExecCommand234", 0, 9, 4)));
                    variables.Add(new ServiceParameter("fts", new ModuleReadCommand("ExecCommand234", 0, 13, 4)));
                    variables.Add(new ServiceParameter("comp_damp", new ModuleReadCommand("ExecCommand234", 0, 17, 4)));
                    variables.Add(new ServiceParameter("sp_comp", new ModuleReadCommand("ExecCommand234", 0, 21, 4)));

                    variables.Add(new ServiceParameter("fc2", new ModuleReadCommand("ExecCommand234", 1, 1, 4)));
                    variables.Add(new ServiceParameter("fr2", new ModuleReadCommand("ExecCommand234", 1, 5, 4)));
                    variables.Add(new ServiceParameter("fta2", new ModuleReadCommand("ExecCommand234", 1, 9, 4)));
                    variables.Add(new ServiceParameter("fts2", new ModuleReadCommand("ExecCommand234", 1, 13, 4)));
                    variables.Add(new ServiceParameter("comp_damp2", new ModuleReadCommand("ExecCommand234", 1, 17, 4)));
                    variables.Add(new ServiceParameter("sp_comp2", new ModuleReadCommand("ExecCommand234", 1, 21, 4)));

                    variables.Add(new ServiceParameter("x", new ModuleReadCommand("ExecCommand235", 0, 1, 4)));
                    variables.Add(new ServiceParameter("y", new ModuleReadCommand("ExecCommand235", 0, 5, 4)));
                    variables.Add(new ServiceParameter("dp_adj", new ModuleReadCommand("ExecCommand235", 0, 9, 4)));
                    variables.Add(new ServiceParameter("sp_adj", new ModuleReadCommand("ExecCommand235", 0, 13, 4)));
                    variables.Add(new ServiceParameter("dp_a_rate", new ModuleReadCommand("ExecCommand235", 0, 17, 4)));
                    variables.Add(new ServiceParameter("dp_b_rate", new ModuleReadCommand("ExecCommand235", 0, 21, 4)));

                    variables.Add(new ServiceParameter("x2", new ModuleReadCommand("ExecCommand235", 1, 1, 4)));
                    variables.Add(new ServiceParameter("y2", new ModuleReadCommand("ExecCommand235", 1, 5, 4)));
                    variables.Add(new ServiceParameter("dp_adj2", new ModuleReadCommand("ExecCommand235", 1, 9, 4)));
                    variables.Add(new ServiceParameter("sp_adj2", new ModuleReadCommand("ExecCommand235", 1, 13, 4)));
                    variables.Add(new ServiceParameter("dp_a_rate2", new ModuleReadCommand("ExecCommand235", 1, 17, 4)));
                    variables.Add(new ServiceParameter("dp_b_rate2", new ModuleReadCommand("ExecCommand235", 1, 21, 4)));

                    // The ExecCommand236 entries start at 10 rather than 1: 10 with 4, then 14
                    // with 4, for both second-argument values.
                    variables.Add(new ServiceParameter("dp_c_rate", new ModuleReadCommand("ExecCommand236", 0, 10, 4)));
                    variables.Add(new ServiceParameter("sp_rate", new ModuleReadCommand("ExecCommand236", 0, 14, 4)));
                    variables.Add(new ServiceParameter("dp_c_rate2", new ModuleReadCommand("ExecCommand236", 1, 10, 4)));
                    variables.Add(new ServiceParameter("sp_rate2", new ModuleReadCommand("ExecCommand236", 1, 14, 4)));

                    // The recover counts use Hart225ReadCommand with a first argument of 0 or 1.
                    // This matches the suffix rule of the ModuleReadCommand entries, and both pass
                    // 1 as the second argument.
                    variables.Add(new ServiceParameter("auto_recover_count", new Hart225ReadCommand(0, 1)));
                    variables.Add(new ServiceParameter("auto_recover_count2", new Hart225ReadCommand(1, 1)));

                    // These three read by symbol names that are identical to their parameter
                    // names, and none has a suffixed twin.
                    variables.Add(new ServiceParameter("read_memory_addr", new SymbolReadCommand("read_memory_addr")));
                    variables.Add(new ServiceParameter("read_memory_len", new SymbolReadCommand("read_memory_len")));
                    variables.Add(new ServiceParameter("read_memory_data", new SymbolReadCommand("read_memory_data")));
                }
                // Returns the same cached list on every call, so edits to the list or its entries
                // persist for later callers.
                return variables;
            }
        }
    }
}
