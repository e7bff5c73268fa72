/*
 * Builds two lookup tables that map string keys to device communication command objects: one for
 * reading values and one for writing them. Neither method keeps state. Each call constructs a new
 * dictionary filled with new command instances, so the methods can be called in any order and as
 * often as needed. Each command object holds a command name and, depending on its type, a
 * parameter id, a list of values, a flag or an integer. How a command is carried out against the
 * device is up to its own class.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands;
using Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Commands;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Parameters
{
    /// <summary>
    /// Gets Inputs and Outputs for Validation Rules
    /// </summary>
    internal class StandardVFReadCommands
    {
        /// <summary>
        /// Gets all commands for reading inputs
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ReadCommand> GetReadCommands()
        {
            // Four read command shapes appear here: a symbol read by name, a named command with
            // one parameter id, a named command with no argument, and a named command with a list
            // of ushort values (each list given holds six entries). The key is only the lookup
            // name; what runs is set by the constructor arguments, so for example
            // CmdRead_202_34311 passes id 4311. Edit the arguments, not the key text, to change
            // what is read. The collection initializer calls Add for each entry, so a repeated key
            // would throw ArgumentException the moment this method runs.
            var commandsDictionary = new Dictionary<string, ReadCommand>
            {
                {"DeviceType", new SymbolReadCommand("device_type")},
                {"DeviceID", new SymbolReadCommand("device_id")},
                {"DevRev", new SymbolReadCommand("transmitter_revision")},
                {"CmdRead_128_11501", new ReadByPrameterIdCommand("ExecCommand128", 11501)},
                {"CmdRead_128_11500", new ReadByPrameterIdCommand("ExecCommand128", 11500)},
                {"CmdRead_128_11502", new ReadByPrameterIdCommand("ExecCommand128", 11502)},
                {"CmdRead_154", new JustReadCommand("ExecCommand154")},
                {"CmdWrite_170_11502", new ReadByPrameterIdCommand("ExecCommand128", 11502)},
                {"CmdRead_156", new JustReadCommand("ExecCommand156")},
                {"CmdRead_140_11337", new ReadByPrameterIdCommand("ExecCommand140", 11337)},
                {"CmdRead_140_11338", new ReadByPrameterIdCommand("ExecCommand140", 11338)},
                {"CmdRead_212", new JustReadCommand("ExecCommand212")},
                {"CmdRead_211_1", new Hart211ReadCommand("ExecCommand211", new List<ushort> {4210,4211,4220,4221,4230,0})},
                {"CmdRead_211_2", new Hart211ReadCommand("ExecCommand211", new List<ushort> {4240,4241,4250,4251,4252,0})},
                {"CmdRead_211_3", new Hart211ReadCommand("ExecCommand211", new List<ushort> {4264,4265,4301,4302,0,0})},
                {"CmdRead_202_34311", new ReadByPrameterIdCommand("ExecCommand202", 4311)},
                {"CmdRead_202_34321", new ReadByPrameterIdCommand("ExecCommand202", 4321)},
                {"CmdRead_202_34331", new ReadByPrameterIdCommand("ExecCommand202", 4331)},
                {"CmdRead_204_34341", new ReadByPrameterIdCommand("ExecCommand204", 4341)},
                {"CmdRead_128_9530", new ReadByPrameterIdCommand("ExecCommand128", 9530)},
                {"CmdRead_205_33700", new ReadByPrameterIdCommand("ExecCommand205", 3700)},
                {"CmdRead_128_9500", new ReadByPrameterIdCommand("ExecCommand128", 9500)},
                {"CmdRead_128_10670", new ReadByPrameterIdCommand("ExecCommand128", 10670)},
                {"CmdRead_155", new JustReadCommand("ExecCommand155")},
                {"CmdRead_128_6210", new ReadByPrameterIdCommand("ExecCommand128", 6210)},
                {"CmdRead_140_2309", new ReadByPrameterIdCommand("ExecCommand140", 2309)},
                {"CmdRead_128_10110", new ReadByPrameterIdCommand("ExecCommand128", 10110)},
                {"CmdRead_7", new JustReadCommand("ExecCommand7")},
                {"CmdRead_128_13100", new ReadByPrameterIdCommand("ExecCommand128", 13100)},
                {"CmdRead_136_13103", new ReadByPrameterIdCommand("ExecCommand136", 13103)},
                {"CmdRead_140_13204", new ReadByPrameterIdCommand("ExecCommand140", 13204)},
                {"CmdRead_140_13207", new ReadByPrameterIdCommand("ExecCommand140", 13207)},
                {"CmdRead_128_4110", new ReadByPrameterIdCommand("ExecCommand128", 4110)},
                {"CmdRead_129_13205", new ReadByPrameterIdCommand("ExecCommand129", 13205)},
                {"CmdRead_128_4211", new ReadByPrameterIdCommand("ExecCommand128", 4211)},
                {"CmdRead_129_13208", new ReadByPrameterIdCommand("ExecCommand129", 13208)},
                {"CmdRead_128_4210", new ReadByPrameterIdCommand("ExecCommand128", 4210)},
                {"CmdRead_128_4212", new ReadByPrameterIdCommand("ExecCommand128", 4212)},
                {"CmdRead_128_4215", new ReadByPrameterIdCommand("ExecCommand128", 4215)},
                {"CmdRead_140_4216", new ReadByPrameterIdCommand("ExecCommand140", 4216)},
                {"CmdRead_128_4214", new ReadByPrameterIdCommand("ExecCommand128", 4214)},
                {"CmdRead_128_6300", new ReadByPrameterIdCommand("ExecCommand128", 6300)},
                {"CmdRead_140_6320", new ReadByPrameterIdCommand("ExecCommand140", 6320)},
                {"CmdRead_140_2350", new ReadByPrameterIdCommand("ExecCommand140", 2350)},
                {"CmdRead_191_33550", new ReadByPrameterIdCommand("ExecCommand191", 3550)},
                {"CmdRead_128_2204", new ReadByPrameterIdCommand("ExecCommand128", 2204)},
                {"CmdRead_209_33111", new ReadByPrameterIdCommand("ExecCommand209", 3111)},
                {"CmdRead_209_33110", new ReadByPrameterIdCommand("ExecCommand209", 3110)},
                {"CmdRead_200_31411", new ReadByPrameterIdCommand("ExecCommand200", 1411)},
                {"CmdRead_200_31410", new ReadByPrameterIdCommand("ExecCommand200", 1410)},
                {"CmdRead_209_31422", new ReadByPrameterIdCommand("ExecCommand209", 1422)},
                {"CmdRead_209_31423", new ReadByPrameterIdCommand("ExecCommand209", 1423)},
                {"CmdRead_128_11540", new ReadByPrameterIdCommand("ExecCommand128", 11540)},
                {"CmdRead_201_31412", new ReadByPrameterIdCommand("ExecCommand201", 1412)},
                {"CmdRead_138_10200", new ReadByPrameterIdCommand("ExecCommand138", 10200)},
                {"CmdRead_128_15100", new ReadByPrameterIdCommand("ExecCommand128", 15100)},
                {"CmdRead_138_10201", new ReadByPrameterIdCommand("ExecCommand138", 10201)},
                {"CmdRead_138_10202", new ReadByPrameterIdCommand("ExecCommand138", 10202)},
                {"CmdRead_138_10203", new ReadByPrameterIdCommand("ExecCommand138", 10203)},
                {"CmdRead_138_10204", new ReadByPrameterIdCommand("ExecCommand138", 10204)},
                {"CmdRead_138_10205", new ReadByPrameterIdCommand("ExecCommand138", 10205)},
                {"CmdRead_138_10206", new ReadByPrameterIdCommand("ExecCommand138", 10206)},
                {"CmdRead_138_10207", new ReadByPrameterIdCommand("ExecCommand138", 10207)},
                {"CmdRead_138_10208", new ReadByPrameterIdCommand("ExecCommand138", 10208)},
                {"CmdRead_138_10209", new ReadByPrameterIdCommand("ExecCommand138", 10209)},
                {"CmdRead_138_10210", new ReadByPrameterIdCommand("ExecCommand138", 10210)},
                {"CmdRead_138_10211", new ReadByPrameterIdCommand("ExecCommand138", 10211)},
                {"CmdRead_138_10212", new ReadByPrameterIdCommand("ExecCommand138", 10212)},
                {"CmdRead_138_10213", new ReadByPrameterIdCommand("ExecCommand138", 10213)},
                {"CmdRead_149", new JustReadCommand("ExecCommand149")},
                {"CmdRead_128_2205", new ReadByPrameterIdCommand("ExecCommand128", 2205)},
                {"CmdRead_128_2206", new ReadByPrameterIdCommand("ExecCommand128", 2206)},
                {"CmdRead_140_2207", new ReadByPrameterIdCommand("ExecCommand140", 2207)},
                {"CmdRead_140_2501", new ReadByPrameterIdCommand("ExecCommand140", 2501)},
                {"CmdRead_137_10400", new ReadByPrameterIdCommand("ExecCommand137", 10400)},
                {"CmdRead_137_10401", new ReadByPrameterIdCommand("ExecCommand137", 10401)},
                {"CmdRead_137_10402", new ReadByPrameterIdCommand("ExecCommand137", 10402)},
                {"CmdRead_13", new JustReadCommand("ExecCommand13")},
                {"CmdRead_138_10220", new ReadByPrameterIdCommand("ExecCommand138", 10220)},
                {"CmdRead_138_10221", new ReadByPrameterIdCommand("ExecCommand138", 10221)},
                {"CmdRead_138_10101", new ReadByPrameterIdCommand("ExecCommand138", 10101)},
                {"CmdRead_128_2300", new ReadByPrameterIdCommand("ExecCommand128", 2300)},
                {"CmdRead_140_2306", new ReadByPrameterIdCommand("ExecCommand140", 2306)},
                {"CmdRead_128_2301", new ReadByPrameterIdCommand("ExecCommand128", 2301)},
                {"CmdRead_140_2100", new ReadByPrameterIdCommand("ExecCommand140", 2100)},
                {"CmdRead_140_2307", new ReadByPrameterIdCommand("ExecCommand140", 2307)},
                {"CmdRead_128_2302", new ReadByPrameterIdCommand("ExecCommand128", 2302)},
                {"CmdRead_128_2305", new ReadByPrameterIdCommand("ExecCommand128", 2305)},
                {"CmdRead_140_2102", new ReadByPrameterIdCommand("ExecCommand140", 2102)},
                {"CmdRead_140_2308", new ReadByPrameterIdCommand("ExecCommand140", 2308)},
                {"CmdRead_128_2303", new ReadByPrameterIdCommand("ExecCommand128", 2303)},
                {"CmdRead_140_2104", new ReadByPrameterIdCommand("ExecCommand140", 2104)},
                {"CmdRead_140_11320", new ReadByPrameterIdCommand("ExecCommand140", 11320)},
                {"CmdRead_140_11321", new ReadByPrameterIdCommand("ExecCommand140", 11321)},
                {"CmdRead_200_33551", new ReadByPrameterIdCommand("ExecCommand200", 3551)}
            };

            // Returning a freshly built dictionary means a caller that adds, removes or replaces
            // entries alters only its own copy, and later calls still get the full table. Lookups
            // use the default string comparer, so keys are case-sensitive. A key that is not
            // present throws KeyNotFoundException through the indexer, while TryGetValue returns
            // false instead.
            return commandsDictionary;
        }

        /// <summary>
        /// Gets all commands for writing inputs
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, WriteCommand> GetWriteCommands()
        {
            // Three write command shapes appear: a named command with a parameter id and a boolean
            // flag, a named command with only its name, and the two packed ASCII writes, each
            // given an integer argument of 6. The flag is true for every parameter-id write except
            // the ExecCommand178 entry, which passes false. CmdWrite_253_4147 and CmdWrite_253_0
            // are built with identical arguments, so they differ only by key and by being separate
            // instances; anything that tells them apart has to come from outside this table. As
            // with the read table, a repeated key would throw ArgumentException here.
            var commandsDictionary = new Dictionary<string, WriteCommand>
            {
                {"CmdWrite_170_11500", new WriteWithParameterIdCommand("ExecCommand170", 11500, true)},
                {"CmdWrite_170_11501", new WriteWithParameterIdCommand("ExecCommand170", 11501, true)},
                {"CmdWrite_170_11502", new WriteWithParameterIdCommand("ExecCommand170", 11502, true)},
                {"CmdWrite_170_9500", new WriteWithParameterIdCommand("ExecCommand170", 9500, true)},
                {"CmdWrite_252_1", new WriteServiceModelCommand("ExecCommand252")},
                {"CmdWrite_160_1", new WriteServiceModelCommand("ExecCommand160")},
                {"CmdWrite_253_4147", new WriteServiceModelCommand("ExecCommand253")},
                {"CmdWrite_253_0", new WriteServiceModelCommand("ExecCommand253")},
                {"CmdWrite_170_13100", new WriteWithParameterIdCommand("ExecCommand170", 13100, true)},
                {"CmdWrite_178_13103", new WriteWithParameterIdCommand("ExecCommand178", 13103, false)},
                {"CmdWrite_182_13204", new WriteWithParameterIdCommand("ExecCommand182", 13204, true)},
                {"CmdWrite_182_13207", new WriteWithParameterIdCommand("ExecCommand182", 13207, true)},
                {"CmdWrite_170_6300", new WriteWithParameterIdCommand("ExecCommand170", 6300, true)},
                {"CmdWrite_170_4110", new WriteWithParameterIdCommand("ExecCommand170", 4110, true)},
                {"CmdWrite_171_13205", new WriteWithParameterIdCommand("ExecCommand171", 13205, true)},
                {"CmdWrite_170_4211", new WriteWithParameterIdCommand("ExecCommand170", 4211, true)},
                {"CmdWrite_171_13208", new WriteWithParameterIdCommand("ExecCommand171", 13208, true)},
                {"CmdWrite_170_4215", new WriteWithParameterIdCommand("ExecCommand170", 4215, true)},
                {"CmdWrite_182_4216", new WriteWithParameterIdCommand("ExecCommand182", 4216, true)},
                {"CmdWrite_170_4214", new WriteWithParameterIdCommand("ExecCommand170", 4214, true)},
                {"CmdWrite_170_2204", new WriteWithParameterIdCommand("ExecCommand170", 2204, true)},
                {"CmdWrite_224_33111", new WriteWithParameterIdCommand("ExecCommand224", 3111, true)},
                {"CmdWrite_224_33110", new WriteWithParameterIdCommand("ExecCommand224", 3110, true)},
                {"CmdWrite_215_31411", new WriteWithParameterIdCommand("ExecCommand215", 1411, true)},
                {"CmdWrite_216_31412", new WriteWithParameterIdCommand("ExecCommand216", 1412, true)},
                {"CmdWrite_215_31410", new WriteWithParameterIdCommand("ExecCommand215", 1410, true)},
                {"CmdWrite_250_15101", new WritePackedASCIICommand("ExecCommand250", 6)},
                {"CmdWrite_251_15102", new WritePackedASCIICommand("ExecCommand251", 6)}
            };

            // The read and write tables are independent, and the same key text may appear in both.
            // A parameter id is often reached through different commands on each side. For
            // example, 13100 is read through ExecCommand128 under CmdRead_128_13100 and written
            // through ExecCommand170 under CmdWrite_170_13100. A caller that writes a value and
            // then reads it back must therefore look up each table with its own key.
            return commandsDictionary;
        }
    }
}
