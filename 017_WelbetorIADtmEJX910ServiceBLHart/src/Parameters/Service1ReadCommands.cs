/*
 * Maps each service1 parameter name to the command object that reads its value from the device,
 * using three kinds of command. Tag, Serial_No, Mftr_Date and Software_rev use SymbolReadCommand
 * with a lowercase symbol name, Current_Error uses JustReadCommand with the string ExecCommand230
 * and the numbers 0 and 8, and every other entry uses Hart238ReadCommand with four numeric
 * arguments. The keys repeat the names returned by Service1Parameters in the same order, so the
 * two collections have to be edited together. Each call builds a fresh dictionary of new command
 * objects and keeps nothing between calls.
 */
namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Parameters
{
    using System.Collections.Generic;
    using Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Parameters.ReadCommands;
    using Welbetor.IA.Service.BL.Hart;

    /// <summary>
    /// The read command collection of service1.
    /// </summary>
    internal class Service1ReadCommands
    {
        /// <summary>
        /// Returns the dictionary of read commands.
        /// </summary>
        /// <returns>The dictionary of read commands.</returns>
        public Dictionary<string, ReadCommand> GetReadCommands()
        {
            // Several entries share a first argument and differ only in the last two, so they read
            // different parts of one block: Runtime_Count and ErrRec_Point both use 0x200264, with
            // 0 and 2 versus 2 and 1, and Interval_1 and Interval_2 both use 0x2002B0, with 0 and
            // 2 versus 2 and 2. In every Hart238ReadCommand here the third plus the fourth
            // argument is at most the second, 4; ErrRec_Point gives 2 + 1 = 3 and Interval_2 gives
            // 2 + 2 = 4. Keys use the default exact string comparison, so the ExtTemp_Min key
            // keeps its trailing space to match the name in the parameter list.
            Dictionary<string, ReadCommand> readCommands = new Dictionary<string, ReadCommand>
            {
                /// Key: Parameter name.
                /// Value: Read command.

                { "Tag", new SymbolReadCommand("tag") },
                { "Serial_No", new SymbolReadCommand("asc_serial_no") },
                { "Mftr_Date", new SymbolReadCommand("mftr_date") },
                { "Software_rev", new SymbolReadCommand("software_revision_2") },
                { "DP_Max_Range", new Hart238ReadCommand(0x1010C4, 4, 0, 4) },
                { "SP_Max_Range", new Hart238ReadCommand(0x1010D4, 4, 0, 4) },
                { "Current_Error", new JustReadCommand("ExecCommand230", 0, 8)},
                { "Runtime", new Hart238ReadCommand(0x200260, 4, 0, 4) },
                { "Runtime_Count", new Hart238ReadCommand(0x200264, 4, 0, 2) },
                { "ErrRec_Point", new Hart238ReadCommand(0x200264, 4, 2, 1) },
                { "ErrRec_Count", new Hart238ReadCommand(0x200267, 4, 0, 2) },
                { "ErrRec_User_Point", new Hart238ReadCommand(0x200267, 4, 2, 1) },
                { "MaxMin_Count", new Hart238ReadCommand(0x20026A, 4, 0, 2) },
                { "Runtime_LatestError", new Hart238ReadCommand(0x20026C, 4, 0, 4) },
                { "ErrRec_1A", new Hart238ReadCommand(0x200270, 4, 0, 4) },
                { "ErrRec_1B", new Hart238ReadCommand(0x200274, 4, 0, 4) },
                { "ErrRec_2A", new Hart238ReadCommand(0x200278, 4, 0, 4) },
                { "ErrRec_2B", new Hart238ReadCommand(0x20027C, 4, 0, 4) },
                { "ErrRec_3A", new Hart238ReadCommand(0x200280, 4, 0, 4) },
                { "ErrRec_3B", new Hart238ReadCommand(0x200284, 4, 0, 4) },
                { "ErrRec_4A", new Hart238ReadCommand(0x200288, 4, 0, 4) },
                { "ErrRec_4B", new Hart238ReadCommand(0x20028C, 4, 0, 4) },
                { "ErrRec_5A", new Hart238ReadCommand(0x200290, 4, 0, 4) },
                { "ErrRec_5B", new Hart238ReadCommand(0x200294, 4, 0, 4) },
                { "ErrRec_6A", new Hart238ReadCommand(0x200298, 4, 0, 4) },
                { "ErrRec_6B", new Hart238ReadCommand(0x20029C, 4, 0, 4) },
                { "ErrRec_7A", new Hart238ReadCommand(0x2002A0, 4, 0, 4) },
                { "ErrRec_7B", new Hart238ReadCommand(0x2002A4, 4, 0, 4) },
                { "ErrRec_8A", new Hart238ReadCommand(0x2002A8, 4, 0, 4) },
                { "ErrRec_8B", new Hart238ReadCommand(0x2002AC, 4, 0, 4) },
                { "Interval_1", new Hart238ReadCommand(0x2002B0, 4, 0, 2) },
                { "Interval_2", new Hart238ReadCommand(0x2002B0, 4, 2, 2) },
                { "Interval_3", new Hart238ReadCommand(0x2002B4, 4, 0, 2) },
                { "Interval_4", new Hart238ReadCommand(0x2002B4, 4, 2, 2) },
                { "Interval_5", new Hart238ReadCommand(0x2002B8, 4, 0, 2) },
                { "Interval_6", new Hart238ReadCommand(0x2002B8, 4, 2, 2) },
                { "Interval_7", new Hart238ReadCommand(0x2002BC, 4, 0, 2) },
                { "Interval_8", new Hart238ReadCommand(0x2002BC, 4, 2, 2) },
                { "Dpcomp_Max", new Hart238ReadCommand(0x2002C0, 4, 0, 4) },
                { "Dpcomp_Min", new Hart238ReadCommand(0x2002C4, 4, 0, 4) },
                { "Spcomp_Max", new Hart238ReadCommand(0x2002C8, 4, 0, 4) },
                { "Spcomp_Min", new Hart238ReadCommand(0x2002CC, 4, 0, 4) },
                { "CapTemp_Max", new Hart238ReadCommand(0x2002D0, 4, 0, 4) },
                { "CapTemp_Min", new Hart238ReadCommand(0x2002D4, 4, 0, 4) },
                { "AmpTemp_Max", new Hart238ReadCommand(0x2002D8, 4, 0, 4) },
                { "AmpTemp_Min", new Hart238ReadCommand(0x2002DC, 4, 0, 4) },
                { "ExtTemp_Max", new Hart238ReadCommand(0x2002F0, 4, 0, 4) },
                { "ExtTemp_Min ", new Hart238ReadCommand(0x2002F4, 4, 0, 4) },
                { "FlowRate_Max", new Hart238ReadCommand(0x2002F8, 4, 0, 4) },
                { "FlowRate_Min", new Hart238ReadCommand(0x2002FC, 4, 0, 4) },
                { "Fc_Error", new Hart238ReadCommand(0x2002E0, 4, 0, 4) },
                { "Fr_Error", new Hart238ReadCommand(0x2002E4, 4, 0, 4) },
                { "Fts_Error", new Hart238ReadCommand(0x2002E8, 4, 0, 4) },
                { "Fta_Error", new Hart238ReadCommand(0x2002EC, 4, 0, 4) },
                { "Fc_Unosc_Count", new Hart238ReadCommand(0x0000042C, 4, 0, 2) },
                { "Fr_Unosc_Count", new Hart238ReadCommand(0x0000042C, 4, 2, 2) },
                { "Fc_Outside_Count", new Hart238ReadCommand(0x00000430, 4, 0, 2) },
                { "Fr_Outside_Count", new Hart238ReadCommand(0x00000430, 4, 2, 2) },
                { "AL01_Sensor_Recover_Cnt", new Hart238ReadCommand(0x200252, 4, 0, 1) },
                { "AL01_Unosc_Recover_Cnt", new Hart238ReadCommand(0x200256, 4, 0, 1) }
            };

            // The collection initializer adds entries one by one through Add, so a repeated key
            // throws ArgumentException when this method runs instead of replacing the earlier
            // entry. Lookup is by name, so the order of entries, such as Fc_Error through
            // Fta_Error listed after FlowRate_Min despite their lower first arguments, does not
            // change which command a name gets.
            return readCommands;
        }
    }
}
