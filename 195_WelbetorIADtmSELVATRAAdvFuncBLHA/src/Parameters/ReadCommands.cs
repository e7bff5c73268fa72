/*
 * Builds the table that maps read-command keys to command objects, so callers can look up a read
 * by name. A single method returns a freshly built dictionary on every call. Its entries come in
 * four kinds: reads by device symbol name, reads that pass a numeric parameter id to a named
 * command, reads that pass an index, and reads of a command alone. Keys mirror the constructor
 * arguments, so "CmdRead_140_22511" holds the command name "ExecCommand140" with id 22511, and
 * "CmdRead_217_3" holds "ExecCommand217" with index 3. Nothing is cached, so calls share no state.
 */
using Welbetor.IA.Dtm.AdvFunc.Comm;
using System.Collections.Generic;
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Parameters
{
    /// <summary>
    /// Has no fields and serves only to host GetReadCommands, so reusing one instance or making a
    /// new one each time gives the same result.
    /// </summary>
    public class ReadCommands
    {
        /// <summary>
        /// Each call creates a new dictionary and new command objects, so a caller may add, remove
        /// or replace entries without affecting what any other caller gets. Lookups use the default
        /// string comparer and are case-sensitive, so "cmdread_13" would not find the "CmdRead_13"
        /// entry. The command names and numbers are handed unchanged to the command constructors.
        /// </summary>
        public Dictionary<string, ReadCommand> GetReadCommands()
        {
            // The collection initializer calls Add for each pair in turn, so a repeated key makes
            // the whole call throw ArgumentException rather than keep the last value; check that a
            // new key is not already present before adding it. Only "DeviceType", "DeviceID" and
            // "DevRev" break the "CmdRead_" pattern; they read by symbol name, and "DevRev" maps
            // to "transmitter_revision", not to a symbol that matches its key. Keys with one
            // number use JustReadCommand. The entries for commands 214, 217 and 219 use
            // ReadByIndexCommand with the trailing number as the index, and every other two-number
            // key uses ReadByPrameterIdCommand with the trailing number as the id. The order of
            // entries has no effect on lookups.
            return new Dictionary<string, ReadCommand>
            {
                {"DeviceType", new SymbolReadCommand("device_type")},
                {"DeviceID", new SymbolReadCommand("device_id")},
                {"DevRev", new SymbolReadCommand("transmitter_revision")},
				{ "CmdRead_140_22511",new ReadByPrameterIdCommand("ExecCommand140", 22511)},
				{ "CmdRead_140_22504",new ReadByPrameterIdCommand("ExecCommand140", 22504)},
				{ "CmdRead_140_22500",new ReadByPrameterIdCommand("ExecCommand140", 22500)},
				{ "CmdRead_140_17200",new ReadByPrameterIdCommand("ExecCommand140", 17200)},
				{ "CmdRead_140_22501",new ReadByPrameterIdCommand("ExecCommand140", 22501)},
				{ "CmdRead_140_21003",new ReadByPrameterIdCommand("ExecCommand140", 21003)},
				{ "CmdRead_140_5040",new ReadByPrameterIdCommand("ExecCommand140", 5040)},
				{ "CmdRead_140_8000",new ReadByPrameterIdCommand("ExecCommand140", 8000)},
				{ "CmdRead_140_8002",new ReadByPrameterIdCommand("ExecCommand140", 8002)},
				{ "CmdRead_140_8022",new ReadByPrameterIdCommand("ExecCommand140", 8022)},
				{ "CmdRead_140_8023",new ReadByPrameterIdCommand("ExecCommand140", 8023)},
				{ "CmdRead_140_8024",new ReadByPrameterIdCommand("ExecCommand140", 8024)},
				{ "CmdRead_140_8025",new ReadByPrameterIdCommand("ExecCommand140", 8025)},
				{ "CmdRead_140_8026",new ReadByPrameterIdCommand("ExecCommand140", 8026)},
				{ "CmdRead_140_8027",new ReadByPrameterIdCommand("ExecCommand140", 8027)},
				{ "CmdRead_150_22100",new ReadByPrameterIdCommand("ExecCommand150", 22100)},
				{ "CmdRead_150_22108",new ReadByPrameterIdCommand("ExecCommand150", 22108)},
				{ "CmdRead_150_22116",new ReadByPrameterIdCommand("ExecCommand150", 22116)},
				{ "CmdRead_150_22124",new ReadByPrameterIdCommand("ExecCommand150", 22124)},
				{ "CmdRead_150_22132",new ReadByPrameterIdCommand("ExecCommand150", 22132)},
				{ "CmdRead_150_22140",new ReadByPrameterIdCommand("ExecCommand150", 22140)},
				{ "CmdRead_150_22148",new ReadByPrameterIdCommand("ExecCommand150", 22148)},
				{ "CmdRead_150_22156",new ReadByPrameterIdCommand("ExecCommand150", 22156)},
				{ "CmdRead_150_22200",new ReadByPrameterIdCommand("ExecCommand150", 22200)},
				{ "CmdRead_150_22208",new ReadByPrameterIdCommand("ExecCommand150", 22208)},
				{ "CmdRead_150_22216",new ReadByPrameterIdCommand("ExecCommand150", 22216)},
				{ "CmdRead_150_22224",new ReadByPrameterIdCommand("ExecCommand150", 22224)},
				{ "CmdRead_150_22164",new ReadByPrameterIdCommand("ExecCommand150", 22164)},
				{ "CmdRead_150_22264",new ReadByPrameterIdCommand("ExecCommand150", 22264)},
				{ "CmdRead_150_22232",new ReadByPrameterIdCommand("ExecCommand150", 22232)},
				{ "CmdRead_150_22240",new ReadByPrameterIdCommand("ExecCommand150", 22240)},
				{ "CmdRead_150_23050",new ReadByPrameterIdCommand("ExecCommand150", 23050)},
				{ "CmdRead_150_23058",new ReadByPrameterIdCommand("ExecCommand150", 23058)},
				{ "CmdRead_150_23216",new ReadByPrameterIdCommand("ExecCommand150", 23216)},
				{ "CmdRead_150_23224",new ReadByPrameterIdCommand("ExecCommand150", 23224)},
				{ "CmdRead_150_23240",new ReadByPrameterIdCommand("ExecCommand150", 23240)},
				{ "CmdRead_150_23232",new ReadByPrameterIdCommand("ExecCommand150", 23232)},
				{ "CmdRead_140_21000",new ReadByPrameterIdCommand("ExecCommand140", 21000)},
				{ "CmdRead_140_21001",new ReadByPrameterIdCommand("ExecCommand140", 21001)},
				{ "CmdRead_140_21002",new ReadByPrameterIdCommand("ExecCommand140", 21002)},
				{ "CmdRead_154_21012",new ReadByPrameterIdCommand("ExecCommand154", 21012)},
				{ "CmdRead_140_21010",new ReadByPrameterIdCommand("ExecCommand140", 21010)},
				{ "CmdRead_156_23116",new ReadByPrameterIdCommand("ExecCommand156", 23116)},
				{ "CmdRead_150_19000",new ReadByPrameterIdCommand("ExecCommand150", 19000)},
				{ "CmdRead_150_23100",new ReadByPrameterIdCommand("ExecCommand150", 23100)},
				{ "CmdRead_150_23108",new ReadByPrameterIdCommand("ExecCommand150", 23108)},
				{ "CmdRead_154_1108",new ReadByPrameterIdCommand("ExecCommand154", 1108)},
				{ "CmdRead_140_20100",new ReadByPrameterIdCommand("ExecCommand140", 20100)},
				{ "CmdRead_140_20300",new ReadByPrameterIdCommand("ExecCommand140", 20300)},
				{ "CmdRead_142_8001",new ReadByPrameterIdCommand("ExecCommand142", 8001)},
				{ "CmdRead_142_5000",new ReadByPrameterIdCommand("ExecCommand142", 5000)},
				{ "CmdRead_154_5001",new ReadByPrameterIdCommand("ExecCommand154", 5001)},
				{ "CmdRead_13",new JustReadCommand("ExecCommand13")},
				{ "CmdRead_20",new JustReadCommand("ExecCommand20")},
				{ "CmdRead_7",new JustReadCommand("ExecCommand7")},
				{ "CmdRead_2",new JustReadCommand("ExecCommand2")},
				{ "CmdRead_154_24014",new ReadByPrameterIdCommand("ExecCommand154", 24014)},
				{ "CmdRead_154_24011",new ReadByPrameterIdCommand("ExecCommand154", 24011)},
				{ "CmdRead_140_24016",new ReadByPrameterIdCommand("ExecCommand140", 24016)},
				{ "CmdRead_154_24017",new ReadByPrameterIdCommand("ExecCommand154", 24017)},
				{ "CmdRead_154_24019",new ReadByPrameterIdCommand("ExecCommand154", 24019)},
				{ "CmdRead_215",new JustReadCommand("ExecCommand215")},
				{ "CmdRead_216",new JustReadCommand("ExecCommand216")},
				{ "CmdRead_217_0", new ReadByIndexCommand("ExecCommand217",0)},
				{ "CmdRead_217_1", new ReadByIndexCommand("ExecCommand217",1)},
				{ "CmdRead_217_2", new ReadByIndexCommand("ExecCommand217",2)},
				{ "CmdRead_217_3", new ReadByIndexCommand("ExecCommand217",3)},
				{ "CmdRead_217_4", new ReadByIndexCommand("ExecCommand217",4)},
				{ "CmdRead_218",new JustReadCommand("ExecCommand218")},
				{ "CmdRead_140_24022",new ReadByPrameterIdCommand("ExecCommand140", 24022)},
				{ "CmdRead_219_0", new ReadByIndexCommand("ExecCommand219",0)},
				{ "CmdRead_219_1", new ReadByIndexCommand("ExecCommand219",1)},
				{ "CmdRead_219_2", new ReadByIndexCommand("ExecCommand219",2)},
				{ "CmdRead_213",new JustReadCommand("ExecCommand213")},
				{ "CmdRead_214_0", new ReadByIndexCommand("ExecCommand214",0)},
				{ "CmdRead_214_1", new ReadByIndexCommand("ExecCommand214",1)},
				{ "CmdRead_214_2", new ReadByIndexCommand("ExecCommand214",2)},
				{ "CmdRead_214_3", new ReadByIndexCommand("ExecCommand214",3)},
				{ "CmdRead_214_4", new ReadByIndexCommand("ExecCommand214",4)},
				{ "CmdRead_214_5", new ReadByIndexCommand("ExecCommand214",5)},
				{ "CmdRead_214_6", new ReadByIndexCommand("ExecCommand214",6)},
				{ "CmdRead_214_7", new ReadByIndexCommand("ExecCommand214",7)},
				{ "CmdRead_214_8", new ReadByIndexCommand("ExecCommand214",8)},
				{ "CmdRead_214_9", new ReadByIndexCommand("ExecCommand214",9)},
				{ "CmdRead_140_20210",new ReadByPrameterIdCommand("ExecCommand140", 20210)},
				{ "CmdRead_130_20401",new ReadByPrameterIdCommand("ExecCommand130", 20401)},
				{ "CmdRead_140_12000",new ReadByPrameterIdCommand("ExecCommand140", 12000)},
			};
        }
    }
}
