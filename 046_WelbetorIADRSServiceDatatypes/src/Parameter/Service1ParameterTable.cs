using System.Collections.Generic;

namespace Welbetor.IA.DRS.Service.Datatypes.Parameter
{
    /// <summary>
    /// Table of service parameters for the first service type, mapping each parameter name to the
    /// device read that fetches its value.
    /// </summary>
    public class Service1ParameterTable : ServiceParameterTable
    {
        private List<ServiceParameter> variables;
        public override List<ServiceParameter> Variables
        {
            get
            {
                // The list is built once on first access and the same instance is returned
                // afterwards, so callers that add or remove entries change the table for everyone
                // holding this object.
                if (variables == null)
                {
                    variables = new List<ServiceParameter>();
                    // Symbol reads fetch a value by its symbol name; the second set of symbols
                    // repeats the first with a "2" suffix.
                    variables.Add(new ServiceParameter("A-1", new SymbolReadCommand("tag")));
                    variables.Add(new ServiceParameter("A-2", new SymbolReadCommand("ms_code1_3")));
                    variables.Add(new ServiceParameter("A-3", new SymbolReadCommand("asc_serial_no")));
                    variables.Add(new ServiceParameter("A-4", new SymbolReadCommand("mftr_date")));
                    variables.Add(new ServiceParameter("A-5", new SymbolReadCommand("firmware_revision")));
                    variables.Add(new ServiceParameter("A-6", new SymbolReadCommand("asc_serial_no2")));
                    variables.Add(new ServiceParameter("A-7", new SymbolReadCommand("mftr_date2")));
                    variables.Add(new ServiceParameter("A-8", new SymbolReadCommand("firmware_revision2")));
                    // Names are not added in numeric order: come before A-9, so code
                    // that relies on list position must not assume the names are sorted.
                    variables.Add(new ServiceParameter("A-13", new Hart232ReadCommand(0, 8)));
                    variables.Add(new ServiceParameter("A-14", new Hart232ReadCommand(14, 8)));
                    // Memory reads take an address and a byte count; most entries read 4 bytes at
                    // addresses 4 apart, e.g. 2097772, 2097776, 2097780.
                    variables.Add(new ServiceParameter("A-9", new Hart238ReadCommand(1052868, 4)));
                    variables.Add(new ServiceParameter("A-10", new Hart238ReadCommand(1052884, 4)));
                    variables.Add(new ServiceParameter("A-11", new Hart238ReadCommand(5247172, 4)));
                    variables.Add(new ServiceParameter("A-12", new Hart238ReadCommand(5247188, 4)));
                    variables.Add(new ServiceParameter("A-15", new Hart238ReadCommand(2097760, 4)));
                    // Two extra arguments are given where several parameters share one 4-byte
                    // read, e.g. both read address 2097764, one with 0,2 and one
                    // with 2,1.
                    variables.Add(new ServiceParameter("A-16", new Hart238ReadCommand(2097764, 4,0,2)));
                    variables.Add(new ServiceParameter("A-17", new Hart238ReadCommand(2097764, 4,2,1)));
                    // Address 2097767 is only 3 above 2097764, so this read overlaps bytes of the
                    // previous one.
                    variables.Add(new ServiceParameter("A-18", new Hart238ReadCommand(2097767, 4,0,2)));
                    variables.Add(new ServiceParameter("A-19", new Hart238ReadCommand(2097767, 4,2,1)));
                    variables.Add(new ServiceParameter("A-20", new Hart238ReadCommand(2097770, 4,0,2)));
                    variables.Add(new ServiceParameter("A-21", new Hart238ReadCommand(2097772, 4)));
                    variables.Add(new ServiceParameter("A-22", new Hart238ReadCommand(2097776, 4)));
                    variables.Add(new ServiceParameter("A-23", new Hart238ReadCommand(2097780, 4)));
                    variables.Add(new ServiceParameter("A-24", new Hart238ReadCommand(2097784, 4)));
                    variables.Add(new ServiceParameter("A-25", new Hart238ReadCommand(2097788, 4)));
                    variables.Add(new ServiceParameter("A-26", new Hart238ReadCommand(2097792, 4)));
                    variables.Add(new ServiceParameter("A-27", new Hart238ReadCommand(2097796, 4)));
                    variables.Add(new ServiceParameter("A-28", new Hart238ReadCommand(2097800, 4)));
                    variables.Add(new ServiceParameter("A-29", new Hart238ReadCommand(2097804, 4)));
                    variables.Add(new ServiceParameter("A-30", new Hart238ReadCommand(2097808, 4)));
                    variables.Add(new ServiceParameter("A-31", new Hart238ReadCommand(2097812, 4)));
                    variables.Add(new ServiceParameter("A-32", new Hart238ReadCommand(2097816, 4)));
                    variables.Add(new ServiceParameter("A-33", new Hart238ReadCommand(2097820, 4)));
                    variables.Add(new ServiceParameter("A-34", new Hart238ReadCommand(2097824, 4)));
                    variables.Add(new ServiceParameter("A-35", new Hart238ReadCommand(2097828, 4)));
                    variables.Add(new ServiceParameter("A-36", new Hart238ReadCommand(2097832, 4)));
                    variables.Add(new ServiceParameter("A-37", new Hart238ReadCommand(2097836, 4)));
                    // Each address here yields two parameters, one with 0,2 and one with 2,2, so
                    // each parameter appears to cover half of the 4 bytes read.
                    variables.Add(new ServiceParameter("A-38", new Hart238ReadCommand(2097840, 4,0,2)));
                    variables.Add(new ServiceParameter("A-39", new Hart238ReadCommand(2097840, 4,2,2)));
                    variables.Add(new ServiceParameter("A-40", new Hart238ReadCommand(2097844, 4,0,2)));
                    variables.Add(new ServiceParameter("A-41", new Hart238ReadCommand(2097844, 4,2,2)));
                    variables.Add(new ServiceParameter("A-42", new Hart238ReadCommand(2097848, 4,0,2)));
                    variables.Add(new ServiceParameter("A-43", new Hart238ReadCommand(2097848, 4,2,2)));
                    variables.Add(new ServiceParameter("A-44", new Hart238ReadCommand(2097852, 4,0,2)));
                    variables.Add(new ServiceParameter("A-45", new Hart238ReadCommand(2097852, 4,2,2)));
                    variables.Add(new ServiceParameter("A-46", new Hart238ReadCommand(2097856, 4)));
                    variables.Add(new ServiceParameter("A-47", new Hart238ReadCommand(2097860, 4)));
                    variables.Add(new ServiceParameter("A-48", new Hart238ReadCommand(2097864, 4)));
                    variables.Add(new ServiceParameter("A-49", new Hart238ReadCommand(2097868, 4)));
                    variables.Add(new ServiceParameter("A-50", new Hart238ReadCommand(2097872, 4)));
                    variables.Add(new ServiceParameter("A-51", new Hart238ReadCommand(2097876, 4)));
                    variables.Add(new ServiceParameter("A-52", new Hart238ReadCommand(2097880, 4)));
                    variables.Add(new ServiceParameter("A-53", new Hart238ReadCommand(2097884, 4)));
                    variables.Add(new ServiceParameter("A-54", new Hart238ReadCommand(2097888, 4)));
                    variables.Add(new ServiceParameter("A-55", new Hart238ReadCommand(2097892, 4)));
                    variables.Add(new ServiceParameter("A-56", new Hart238ReadCommand(2097896, 4)));
                    variables.Add(new ServiceParameter("A-57", new Hart238ReadCommand(2097900, 4)));
                    // Low addresses such as 1068 sit outside the 2097xxx range used above; they
                    // follow the same two-parameters-per-address split.
                    variables.Add(new ServiceParameter("A-58", new Hart238ReadCommand(1068, 4,0,2)));
                    variables.Add(new ServiceParameter("A-59", new Hart238ReadCommand(1068, 4,2,2)));
                    variables.Add(new ServiceParameter("A-60", new Hart238ReadCommand(1072, 4,0,2)));
                    variables.Add(new ServiceParameter("A-61", new Hart238ReadCommand(1072, 4,2,2)));
                    // These entries split a read with 0,1 and 1,1; the next entry reads from an
                    // address only 4 above this one.
                    variables.Add(new ServiceParameter("A-62", new Hart238ReadCommand(2097746,4,0,1)));
                    variables.Add(new ServiceParameter("A-63", new Hart238ReadCommand(2097746,4,1,1)));
                    variables.Add(new ServiceParameter("A-64", new Hart238ReadCommand(2097750,4,0,1)));
                    variables.Add(new ServiceParameter("A-65", new Hart238ReadCommand(2098528, 4)));
                    variables.Add(new ServiceParameter("A-66", new Hart238ReadCommand(2098532, 4)));
                    variables.Add(new ServiceParameter("A-67", new Hart238ReadCommand(2098536, 4)));
                    variables.Add(new ServiceParameter("A-68", new Hart238ReadCommand(2098540, 4)));
                    variables.Add(new ServiceParameter("A-69", new Hart238ReadCommand(2098544, 4)));
                    variables.Add(new ServiceParameter("A-70", new Hart238ReadCommand(2098548, 4)));
                    variables.Add(new ServiceParameter("A-71", new Hart238ReadCommand(2098552, 4)));
                    variables.Add(new ServiceParameter("A-72", new Hart238ReadCommand(2098556, 4)));
                    variables.Add(new ServiceParameter("A-73", new Hart238ReadCommand(2098560, 4)));
                    variables.Add(new ServiceParameter("A-74", new Hart238ReadCommand(2098564, 4)));
                    variables.Add(new ServiceParameter("A-75", new Hart238ReadCommand(2098568, 4)));
                    variables.Add(new ServiceParameter("A-76", new Hart238ReadCommand(2098572, 4)));
                    variables.Add(new ServiceParameter("A-77", new Hart238ReadCommand(2098576, 4)));
                    variables.Add(new ServiceParameter("A-78", new Hart238ReadCommand(2098580, 4)));
                    variables.Add(new ServiceParameter("A-79", new Hart238ReadCommand(2098584, 4)));
                    variables.Add(new ServiceParameter("A-80", new Hart238ReadCommand(2098588, 4)));
                    // The step from 2098588 to 2098596 is 8, not 4, so no entry reads 2098592.
                    variables.Add(new ServiceParameter("A-81", new Hart238ReadCommand(2098596, 4)));
                    variables.Add(new ServiceParameter("A-82", new Hart238ReadCommand(2098600, 4)));
                    variables.Add(new ServiceParameter("A-83", new Hart238ReadCommand(2098604, 4)));
                    variables.Add(new ServiceParameter("A-84", new Hart238ReadCommand(2098608, 4)));
                    variables.Add(new ServiceParameter("A-85", new Hart238ReadCommand(2098612, 4)));
                    variables.Add(new ServiceParameter("A-86", new Hart238ReadCommand(2098616, 4)));
                    variables.Add(new ServiceParameter("A-87", new Hart238ReadCommand(2098620, 4)));
                    variables.Add(new ServiceParameter("A-88", new Hart238ReadCommand(2098624, 4)));
                    variables.Add(new ServiceParameter("A-89", new Hart238ReadCommand(2098628, 4)));
                    variables.Add(new ServiceParameter("A-90", new Hart238ReadCommand(1160, 4,0,2)));
                    variables.Add(new ServiceParameter("A-91", new Hart238ReadCommand(1160, 4,2,2)));
                    variables.Add(new ServiceParameter("A-92", new Hart238ReadCommand(1164, 4,0,2)));
                    variables.Add(new ServiceParameter("A-93", new Hart238ReadCommand(1164, 4,2,2)));
                    // 2098638 is only 2 above 2098636, so these reads overlap.
                    variables.Add(new ServiceParameter("A-94", new Hart238ReadCommand(2098636,4,0,1)));
                    variables.Add(new ServiceParameter("A-95", new Hart238ReadCommand(2098636,4,1,1)));
                    variables.Add(new ServiceParameter("A-96", new Hart238ReadCommand(2098638,4,0,1)));
                    // continue the 0,2 and 2,2 split over five consecutive
                    // 4-byte addresses from 1196 to 1212.
                    variables.Add(new ServiceParameter("A-97", new Hart238ReadCommand(1196, 4,0,2)));
                    variables.Add(new ServiceParameter("A-98", new Hart238ReadCommand(1196, 4,2,2)));
                    variables.Add(new ServiceParameter("A-99", new Hart238ReadCommand(1200, 4,0,2)));
                    variables.Add(new ServiceParameter("A-100", new Hart238ReadCommand(1200, 4,2,2)));
                    variables.Add(new ServiceParameter("A-101", new Hart238ReadCommand(1204, 4,0,2)));
                    variables.Add(new ServiceParameter("A-102", new Hart238ReadCommand(1204, 4,2,2)));
                    variables.Add(new ServiceParameter("A-103", new Hart238ReadCommand(1208, 4,0,2)));
                    variables.Add(new ServiceParameter("A-104", new Hart238ReadCommand(1208, 4,2,2)));
                    variables.Add(new ServiceParameter("A-105", new Hart238ReadCommand(1212, 4,0,2)));
                    variables.Add(new ServiceParameter("A-106", new Hart238ReadCommand(1212, 4,2,2)));
                }
                // The getter never returns null; on first access it builds and returns the
                // populated list.
                return variables;
            }
        }
    }
}
