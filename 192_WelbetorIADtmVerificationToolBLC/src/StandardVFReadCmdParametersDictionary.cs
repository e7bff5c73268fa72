/*
 * Builds, once per instance, a table that maps read-command keys to the ordered list of named
 * parsers used to pull values out of each command's response. GetReadCmdParameters fills a
 * Dictionary on its first call and returns that same instance on every later call. Seven of its
 * entries come from private properties that build their own list on first access and cache it in a
 * field. Each list pairs a display name with a parser object configured by constructor arguments,
 * and one key can carry up to nineteen parsers. Nothing here sends commands or parses bytes; it
 * only supplies this configuration.
 */
namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands.ResponseParser;
    using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
    using Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Commands.ResponseParser;

    /// <summary>
    /// List of Read Command to be sent to Standard VF Device and the Commands Response to be parsed.
    /// </summary>
    public class StandardVFReadCmdParametersDictionary
    {
        /// <summary>
        /// Stores Dictionary<ReadCmdName, List<ParameterParsers>>
        /// </summary>
        private Dictionary<string, List<ParameterParser>> readCmdParameters;

        /// <summary>
        /// Contains the Esential Command parameters for reading
        /// </summary>
        private List<ParameterParser> cmdRead154;

        /// <summary>
        /// Contains the Esential Command parameters for reading
        /// </summary>
        private List<ParameterParser> cmdRead156;

        /// <summary>
        /// Contains the Esential Command parameters for reading
        /// </summary>
        private List<ParameterParser> cmdRead212;

        /// <summary>
        /// Contains the Esential Command parameters for reading
        /// </summary>
        private List<ParameterParser> cmdRead211_1;

        /// <summary>
        /// Contains the Esential Command parameters for reading
        /// </summary>
        private List<ParameterParser> cmdRead211_2;

        /// <summary>
        /// Contains the Esential Command parameters for reading
        /// </summary>
        private List<ParameterParser> cmdRead211_3;

        /// <summary>
        /// Contains the Esential Command parameters for reading
        /// </summary>
        private List<ParameterParser> cmdRead155;

        /// <summary>
        /// Gets the Read Cmd Parameters
        /// </summary>
        /// <returns> List of ParameterParsers</returns>
        public Dictionary<string, List<ParameterParser>> GetReadCmdParameters()
        {
            ////Add Esential Read Commands
            if (this.readCmdParameters == null)
            {
                // The field is assigned before any Add call, so if an Add throws, the field stays
                // non-null and later calls return the partly filled table without retrying.
                // Dictionary.Add throws ArgumentException on a repeated key, so every key must
                // differ. Callers look keys up with the default ordinal, case-sensitive string
                // comparison.
                this.readCmdParameters = new Dictionary<string, List<ParameterParser>>();
                // The first three keys carry no command number and use a SymbolReadParser built
                // without arguments. The numbered entries that follow set up their parser through
                // constructor arguments instead.
                this.readCmdParameters.Add("DeviceType", new List<ParameterParser>() { new ParameterParser("DeviceType", new SymbolReadParser()) });
                this.readCmdParameters.Add("DeviceID", new List<ParameterParser>() { new ParameterParser("DeviceID", new SymbolReadParser()) });
                this.readCmdParameters.Add("DevRev", new List<ParameterParser>() { new ParameterParser("DevRev", new SymbolReadParser()) });
                // Most single-value entries use a ReadResponseParser with first argument 2, a
                // second argument of 0x01, 0x02, 0x04 or 0x08, and usually true as the third. The
                // key and the display name are independent strings, so changing one does not
                // change the other.
                this.readCmdParameters.Add("CmdRead_128_11501", new List<ParameterParser>() { new ParameterParser("Verification Execution", new ReadResponseParser(2, 0x01, true)) });
                // The keys 11500 to 11502 are added out of numeric order, with 11501 first. Lookup
                // by key does not depend on the order in which keys are added.
                this.readCmdParameters.Add("CmdRead_128_11500", new List<ParameterParser>() { new ParameterParser("Verification mode", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_128_11502", new List<ParameterParser>() { new ParameterParser("Verification No", new ReadResponseParser(2, 0x01, true)) });
                // The multi-value lists come from cached private properties, so the dictionary
                // holds the same list objects as the backing fields. A change a caller makes to
                // one of these lists shows through both references for the life of this instance.
                this.readCmdParameters.Add("CmdRead_154", this.CmdRead154);
                this.readCmdParameters.Add("CmdRead_156", this.CmdRead156);
                this.readCmdParameters.Add("CmdRead_140_11337", new List<ParameterParser>() { new ParameterParser("Coil insulation threshold", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_140_11338", new List<ParameterParser>() { new ParameterParser("IEX Compare", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_212", this.CmdRead212);
                this.readCmdParameters.Add("CmdRead_211_1", this.CmdRead211_1);
                this.readCmdParameters.Add("CmdRead_211_2", this.CmdRead211_2);
                this.readCmdParameters.Add("CmdRead_211_3", this.CmdRead211_3);
                this.readCmdParameters.Add("CmdRead_202_34311", new List<ParameterParser>() { new ParameterParser("Electrode  check AB", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_202_34321", new List<ParameterParser>() { new ParameterParser("Electrode  check A", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_202_34331", new List<ParameterParser>() { new ParameterParser("Electrode  check B", new ReadResponseParser(2, 0x04, true)) });
                // This entry and CmdRead_136_13103 pass false as the third argument while keeping
                // 2 as the first. The board revision entries and every
                // ASCIIArrayReadResponseParser also pass false, so the flag does not follow the
                // size of the second argument.
                this.readCmdParameters.Add("CmdRead_204_34341", new List<ParameterParser>() { new ParameterParser("VF Module Status", new ReadResponseParser(2, 0x02, false)) });
                this.readCmdParameters.Add("CmdRead_128_9530", new List<ParameterParser>() { new ParameterParser("Disp install", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_205_33700", new List<ParameterParser>() { new ParameterParser("Indicator status", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_128_9500", new List<ParameterParser>() { new ParameterParser("LCD test", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_128_10670", new List<ParameterParser>() { new ParameterParser("VF order flag", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_155", this.CmdRead155);
                this.readCmdParameters.Add("CmdRead_128_6210", new List<ParameterParser>() { new ParameterParser("AO2 select", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_140_2309", new List<ParameterParser>() { new ParameterParser("Calorie Span", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_128_10110", new List<ParameterParser>() { new ParameterParser("Transmitter type", new ReadResponseParser(2, 0x01, true)) });
                // CmdRead_7 is the only single-parser ReadResponseParser entry whose first
                // argument is 1 rather than 2.
                this.readCmdParameters.Add("CmdRead_7", new List<ParameterParser>() { new ParameterParser("Loop Current Mode", new ReadResponseParser(1, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_128_13100", new List<ParameterParser>() { new ParameterParser("Test release time", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_136_13103", new List<ParameterParser>() { new ParameterParser("Test mode", new ReadResponseParser(2, 0x04, false)) });
                this.readCmdParameters.Add("CmdRead_140_13204", new List<ParameterParser>() { new ParameterParser("AO1 test value", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_140_13207", new List<ParameterParser>() { new ParameterParser("AO2 test value", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_128_4110", new List<ParameterParser>() { new ParameterParser("Pulse status output 1 mod", new ReadResponseParser(2, 0x01, true)) });
                // The P1 and P2 test values pair first argument 2 with second argument 0x02, as do
                // CmdRead_201_31412 and CmdRead_204_34341. Those last two differ from each other
                // only in the third argument.
                this.readCmdParameters.Add("CmdRead_129_13205", new List<ParameterParser>() { new ParameterParser("P1 test value", new ReadResponseParser(2, 0x02, true)) });
                this.readCmdParameters.Add("CmdRead_128_4211", new List<ParameterParser>() { new ParameterParser("Pulse status output 2 mod", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_129_13208", new List<ParameterParser>() { new ParameterParser("P2 test value", new ReadResponseParser(2, 0x02, true)) });
                this.readCmdParameters.Add("CmdRead_128_4210", new List<ParameterParser>() { new ParameterParser("Pulse status out 2 active pulse mode", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_128_4212", new List<ParameterParser>() { new ParameterParser("Pulse output 2 select", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_128_4215", new List<ParameterParser>() { new ParameterParser("Pulse output 2 rate unit", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_140_4216", new List<ParameterParser>() { new ParameterParser("Pulse output 2 rate value", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_128_4214", new List<ParameterParser>() { new ParameterParser("Pulse output 2 width", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_128_6300", new List<ParameterParser>() { new ParameterParser("AI function", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_140_6320", new List<ParameterParser>() { new ParameterParser("AI value", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_140_2350", new List<ParameterParser>() { new ParameterParser("Velocity Check", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_191_33550", new List<ParameterParser>() { new ParameterParser("Velocity check AO2", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_128_2204", new List<ParameterParser>() { new ParameterParser("Select flow sensor", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_209_33111", new List<ParameterParser>() { new ParameterParser("Calib low MF", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_209_33110", new List<ParameterParser>() { new ParameterParser("Calib high MF", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_200_31411", new List<ParameterParser>() { new ParameterParser("Adj Inp", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_201_31412", new List<ParameterParser>() { new ParameterParser("Adj timer", new ReadResponseParser(2, 0x02, true)) });
                this.readCmdParameters.Add("CmdRead_200_31410", new List<ParameterParser>() { new ParameterParser("Adj Exe", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_209_31422", new List<ParameterParser>() { new ParameterParser("L avg", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_209_31423", new List<ParameterParser>() { new ParameterParser("H avg", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_128_11540", new List<ParameterParser>() { new ParameterParser("iex_output", new ReadResponseParser(2, 0x01, true)) });
                // Every CmdRead_138_* entry uses ASCIIArrayReadResponseParser with arguments (2,
                // 16, false). Here 16 is an argument to a different parser type, not one of the
                // 0x01 to 0x08 values given to ReadResponseParser.
                this.readCmdParameters.Add("CmdRead_138_10200", new List<ParameterParser>() { new ParameterParser("Basic model code", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_128_15100", new List<ParameterParser>() { new ParameterParser("Write protect", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_138_10201", new List<ParameterParser>() { new ParameterParser("Suffix Config 1", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10202", new List<ParameterParser>() { new ParameterParser("Suffix Config 2", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10203", new List<ParameterParser>() { new ParameterParser("Option 1", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10204", new List<ParameterParser>() { new ParameterParser("Option 2", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10205", new List<ParameterParser>() { new ParameterParser("Option 3", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10206", new List<ParameterParser>() { new ParameterParser("Option 4", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10207", new List<ParameterParser>() { new ParameterParser("Remote sensor basic model code", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10208", new List<ParameterParser>() { new ParameterParser("Remote sensor suffix Config 1", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10209", new List<ParameterParser>() { new ParameterParser("Remote sensor suffix Config 2", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10210", new List<ParameterParser>() { new ParameterParser("Remote sensor option 1", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10211", new List<ParameterParser>() { new ParameterParser("Remote sensor option 2", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10212", new List<ParameterParser>() { new ParameterParser("Remote sensor option 3", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10213", new List<ParameterParser>() { new ParameterParser("Remote sensor option 4", new ASCIIArrayReadResponseParser(2, 16, false)) });
                // This key yields four values from one response. The first arguments 0, 0x04, 0x08
                // and 0x0C each grow by exactly the shared second argument, 4. A fifth value
                // following the same pattern would take 0x10, which is 16.
                this.readCmdParameters.Add("CmdRead_149", new List<ParameterParser>() { new ParameterParser("Low MF", new ReadResponseParser(0, 0x04, true)), new ParameterParser("STD MF", new ReadResponseParser(0x04, 0x04, true)), new ParameterParser("Low MF(EDF)", new ReadResponseParser(0x08, 0x04, true)), new ParameterParser("FNR MF", new ReadResponseParser(0x0C, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_128_2205", new List<ParameterParser>() { new ParameterParser("Measure mode", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_128_2206", new List<ParameterParser>() { new ParameterParser("Nominal size unit", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_140_2207", new List<ParameterParser>() { new ParameterParser("Nominal size", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_140_2501", new List<ParameterParser>() { new ParameterParser("Zero", new ReadResponseParser(2, 0x04, true)) });
                // The three board revisions are the only entries that pass 0x08 as the second
                // argument, and all three pass false as the third.
                this.readCmdParameters.Add("CmdRead_137_10400", new List<ParameterParser>() { new ParameterParser("Main board revision", new ReadResponseParser(2, 0x08, false)) });
                this.readCmdParameters.Add("CmdRead_137_10401", new List<ParameterParser>() { new ParameterParser("Sensor board revision", new ReadResponseParser(2, 0x08, false)) });
                this.readCmdParameters.Add("CmdRead_137_10402", new List<ParameterParser>() { new ParameterParser("Indicator board revision", new ReadResponseParser(2, 0x08, false)) });
                // This entry differs from the CmdRead_138_* text entries in two ways: it passes
                // first argument 0 instead of 2, and second argument 6 instead of 16.
                this.readCmdParameters.Add("CmdRead_13", new List<ParameterParser>() { new ParameterParser("Tag number", new ASCIIArrayReadResponseParser(0, 6, false)) });
                this.readCmdParameters.Add("CmdRead_138_10220", new List<ParameterParser>() { new ParameterParser("Transmitter serial NO", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_138_10221", new List<ParameterParser>() { new ParameterParser("Flow sensor serial NO", new ASCIIArrayReadResponseParser(2, 16, false)) });
                // Operation time is read with the same text-parser arguments as the serial numbers
                // around it, not with a ReadResponseParser.
                this.readCmdParameters.Add("CmdRead_138_10101", new List<ParameterParser>() { new ParameterParser("Operation time", new ASCIIArrayReadResponseParser(2, 16, false)) });
                this.readCmdParameters.Add("CmdRead_128_2300", new List<ParameterParser>() { new ParameterParser("PV flow select", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_140_2306", new List<ParameterParser>() { new ParameterParser("Velocity flow span", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_128_2301", new List<ParameterParser>() { new ParameterParser("Velocity flow unit", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_140_2100", new List<ParameterParser>() { new ParameterParser("Velocity flow damping AO/frequency", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_140_2307", new List<ParameterParser>() { new ParameterParser("Volume flow span", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_128_2302", new List<ParameterParser>() { new ParameterParser("Volume flow unit", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_128_2305", new List<ParameterParser>() { new ParameterParser("Time unit", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_140_2102", new List<ParameterParser>() { new ParameterParser("Volume flow damping AO/frequency", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_140_2308", new List<ParameterParser>() { new ParameterParser("Mass flow span", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_128_2303", new List<ParameterParser>() { new ParameterParser("Mass flow unit", new ReadResponseParser(2, 0x01, true)) });
                this.readCmdParameters.Add("CmdRead_140_2104", new List<ParameterParser>() { new ParameterParser("Mass flow damping AO/frequency", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_140_11320", new List<ParameterParser>() { new ParameterParser("Flow noise damping", new ReadResponseParser(2, 0x04, true)) });
                this.readCmdParameters.Add("CmdRead_140_11321", new List<ParameterParser>() { new ParameterParser("Flow noise span", new ReadResponseParser(2, 0x04, true)) });
                // A new entry can go anywhere in this block as long as its key is new. Because the
                // block runs only while the field is null, an entry added here reaches only
                // instances that have not yet built their table.
                this.readCmdParameters.Add("CmdRead_200_33551", new List<ParameterParser>() { new ParameterParser("Sensor type", new ReadResponseParser(2, 0x01, true)) });
            }

            // Every call after the first returns this same instance without rebuilding it, so the
            // table reflects any changes callers have made to it or to its lists.
            return this.readCmdParameters;
        }

        /// <summary>
        /// Gets the CmdRead154 Cmd Parameters
        /// </summary>
        /// <returns> List of ParameterParsers</returns>
        private List<ParameterParser> CmdRead154
        {
            // Within this class, only GetReadCmdParameters reads this property. It reads it once,
            // while building the table, so the cached list and the dictionary entry are one
            // object.
            get
            {
                // The list is created and filled only while the field is null.
                if (this.cmdRead154 == null)
                {
                    // The empty list is assigned to the field before the Add calls. If a parser
                    // constructor threw, an empty or partial list would stay cached and be
                    // returned on every later read.
                    cmdRead154 = new List<ParameterParser>();

                    // The list keeps its insertion order (first arguments 1, 5, then 0), not the
                    // order of the first arguments. Anything that walks the list sees the values
                    // in this order.
                    cmdRead154.Add(new ParameterParser("VF execution max time", new ReadResponseParser(1, 0x04, true)));
                    cmdRead154.Add(new ParameterParser("VF execution progress", new ReadResponseParser(5, 0x04, true)));
                    cmdRead154.Add(new ParameterParser("VF execution status", new ReadResponseParser(0, 0x01, true)));
                }

                return cmdRead154;
            }
        }

        /// <summary>
        /// Gets the CmdRead156 Cmd Parameters
        /// </summary>
        /// <returns> List of ParameterParsers</returns>
        private List<ParameterParser> CmdRead156
        {
            get
            {
                // Nothing in this class sets the field back to null. After the first read fills
                // it, the same list is returned every time.
                if (this.cmdRead156 == null)
                {
                    cmdRead156 = new List<ParameterParser>();

                    // This response supplies eleven values. The first six take first arguments 4,
                    // 5, 0, 1, 2 and 3. The text parser at 5 takes 16 as its second argument, and
                    // 5 plus 16 gives 21, where the five result entries begin; they then step by 1
                    // up to 25.
                    cmdRead156.Add(new ParameterParser("VF check result", new ReadResponseParser(4, 0x01, true)));
                    cmdRead156.Add(new ParameterParser("VF Operation time", new ASCIIArrayReadResponseParser(5, 16, false)));
                    cmdRead156.Add(new ParameterParser("Diagnostic output", new ReadResponseParser(0, 0x01, true)));
                    // Verification mode, Verification Execution and Verification No also appear as
                    // the standalone CmdRead_128_11500, 11501 and 11502 entries with first
                    // argument 2. Here they take 1, 2 and 3, so a display name is not unique
                    // across the table.
                    cmdRead156.Add(new ParameterParser("Verification mode", new ReadResponseParser(1, 0x01, true)));
                    cmdRead156.Add(new ParameterParser("Verification Execution", new ReadResponseParser(2, 0x01, true)));
                    cmdRead156.Add(new ParameterParser("Verification No", new ReadResponseParser(3, 0x01, true)));
                    cmdRead156.Add(new ParameterParser("Magnetic circuit result", new ReadResponseParser(21, 0x01, true)));
                    cmdRead156.Add(new ParameterParser("Exciting circuit result", new ReadResponseParser(22, 0x01, true)));
                    cmdRead156.Add(new ParameterParser("Calculation circuit result", new ReadResponseParser(23, 0x01, true)));
                    cmdRead156.Add(new ParameterParser("Device status result", new ReadResponseParser(24, 0x01, true)));
                    cmdRead156.Add(new ParameterParser("Connection status result", new ReadResponseParser(25, 0x01, true)));
                }

                return cmdRead156;
            }
        }

        /// <summary>
        /// Gets the CmdRead212 Cmd Parameters
        /// </summary>
        /// <returns> List of ParameterParsers</returns>
        private List<ParameterParser> CmdRead212
        {
            get
            {
                // As with the other lists, this one is built at most once per instance while its
                // field is null, and the dictionary stores this same object.
                if (this.cmdRead212 == null)
                {
                    cmdRead212 = new List<ParameterParser>();

                    // Alarm entries 0 to 6 take first arguments 17 to 29 in steps of 2, a step
                    // equal to their shared second argument, 2.
                    cmdRead212.Add(new ParameterParser("VF alarm 0", new ReadResponseParser(17, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 1", new ReadResponseParser(19, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 2", new ReadResponseParser(21, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 3", new ReadResponseParser(23, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 4", new ReadResponseParser(25, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 5", new ReadResponseParser(27, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 6", new ReadResponseParser(29, 0x02, true)));
                    // The history entries take first arguments 5 to 15 in steps of 2, ending 2
                    // below alarm 0 at 17. A seventh history entry in this pattern would collide
                    // with 17.
                    cmdRead212.Add(new ParameterParser("VF alarm history 0", new ReadResponseParser(5, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm history 1", new ReadResponseParser(7, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm history 2", new ReadResponseParser(9, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm history 3", new ReadResponseParser(11, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm history 4", new ReadResponseParser(13, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm history 5", new ReadResponseParser(15, 0x02, true)));
                    // The five status entries added near the end take first arguments 0 to 4, in
                    // the order 2, 1, 4, 3, 0, each with second argument 0x01. They precede the
                    // history range that starts at 5.
                    cmdRead212.Add(new ParameterParser("Cable connect status", new ReadResponseParser(2, 0x01, true)));
                    cmdRead212.Add(new ParameterParser("Reverse calc result", new ReadResponseParser(1, 0x01, true)));
                    // VF Timer is added among the status entries but continues the alarm run: 29
                    // plus 2 gives 31.
                    cmdRead212.Add(new ParameterParser("VF Timer", new ReadResponseParser(31, 0x02, true)));
                    cmdRead212.Add(new ParameterParser("Electrode insulation status", new ReadResponseParser(4, 0x01, true)));
                    cmdRead212.Add(new ParameterParser("Coil insulation status", new ReadResponseParser(3, 0x01, true)));
                    cmdRead212.Add(new ParameterParser("DC noise cut", new ReadResponseParser(0, 0x01, true)));
                }

                return cmdRead212;
            }
        }

        /// <summary>
        /// Gets the CmdRead211_1 Cmd Parameters
        /// </summary>
        /// <returns> List of ParameterParsers</returns>
        private List<ParameterParser> CmdRead211_1
        {
            get
            {
                if (this.cmdRead211_1 == null)
                {
                    // The three CmdRead211 lists are built the same way and cached separately,
                    // even though they share argument patterns.
                    cmdRead211_1 = new List<ParameterParser>();

                    // First arguments 2, 8, 14, 20 and 26 step by 6, while each second argument is
                    // 4, so the step is 2 larger than the second argument. Literals such as 02 and
                    // 08 are plain decimal in C#, which has no octal notation, so 08 means eight.
                    cmdRead211_1.Add(new ParameterParser("Zero(L) check result", new ReadResponseParser(02, 0x04, true)));
                    cmdRead211_1.Add(new ParameterParser("Zero(H) check result", new ReadResponseParser(08, 0x04, true)));
                    cmdRead211_1.Add(new ParameterParser("Elec(A) DCV result", new ReadResponseParser(14, 0x04, true)));
                    cmdRead211_1.Add(new ParameterParser("Elec(B) DCV result", new ReadResponseParser(20, 0x04, true)));
                    cmdRead211_1.Add(new ParameterParser("Adhesive R result", new ReadResponseParser(26, 0x04, true)));
                }

                return cmdRead211_1;
            }
        }

        /// <summary>
        /// Gets the CmdRead211_2 Cmd Parameters
        /// </summary>
        /// <returns> List of ParameterParsers</returns>
        private List<ParameterParser> CmdRead211_2
        {
            get
            {
                if (this.cmdRead211_2 == null)
                {
                    cmdRead211_2 = new List<ParameterParser>();

                    // This list uses the same five argument sets as CmdRead211_1, so the two lists
                    // differ only in their display names.
                    cmdRead211_2.Add(new ParameterParser("DF(L) flow", new ReadResponseParser(02, 0x04, true)));
                    cmdRead211_2.Add(new ParameterParser("DF(H) flow", new ReadResponseParser(08, 0x04, true)));
                    cmdRead211_2.Add(new ParameterParser("Iex check result", new ReadResponseParser(14, 0x04, true)));
                    cmdRead211_2.Add(new ParameterParser("Vex check result", new ReadResponseParser(20, 0x04, true)));
                    cmdRead211_2.Add(new ParameterParser("Adhesive ratio", new ReadResponseParser(26, 0x04, true)));
                }

                return cmdRead211_2;
            }
        }

        /// <summary>
        /// Gets the CmdRead211_3 Cmd Parameters
        /// </summary>
        /// <returns> List of ParameterParsers</returns>
        private List<ParameterParser> CmdRead211_3
        {
            get
            {
                if (this.cmdRead211_3 == null)
                {
                    cmdRead211_3 = new List<ParameterParser>();

                    // This list repeats the first four argument sets of the other CmdRead211 lists
                    // and has no entry at 26, so it holds four parsers rather than five.
                    cmdRead211_3.Add(new ParameterParser("Iex average 1", new ReadResponseParser(02, 0x04, true)));
                    cmdRead211_3.Add(new ParameterParser("Iex average 2", new ReadResponseParser(08, 0x04, true)));
                    cmdRead211_3.Add(new ParameterParser("Vpeak excitation on", new ReadResponseParser(14, 0x04, true)));
                    cmdRead211_3.Add(new ParameterParser("Vpeak excitation off", new ReadResponseParser(20, 0x04, true)));
                }

                return cmdRead211_3;
            }
        }

        /// <summary>
        /// Gets the CmdRead155 Cmd Parameters
        /// </summary>
        /// <returns> List of ParameterParsers</returns>
        private List<ParameterParser> CmdRead155
        {
            get
            {
                // This list is cached like the others and reaches the dictionary under the key
                // CmdRead_155.
                if (this.cmdRead155 == null)
                {
                    cmdRead155 = new List<ParameterParser>();

                    // This response supplies eight values, each with second argument 0x01. The
                    // first arguments run 0, 8, 9, then 1 to 5, so no entry reads 6 or 7, and the
                    // list order differs from the argument order.
                    cmdRead155.Add(new ParameterParser("IO Type", new ReadResponseParser(0, 0x01, true)));
                    cmdRead155.Add(new ParameterParser("IO8 Switch", new ReadResponseParser(8, 0x01, true)));
                    cmdRead155.Add(new ParameterParser("SP Order", new ReadResponseParser(9, 0x01, true)));
                    // IO Type AO1, AO2, PLS1, PLS2 and AI take consecutive first arguments 1 to 5,
                    // which sit between IO Type at 0 and the two entries at 8 and 9.
                    cmdRead155.Add(new ParameterParser("IO Type AO1", new ReadResponseParser(1, 0x01, true)));
                    cmdRead155.Add(new ParameterParser("IO Type AO2", new ReadResponseParser(2, 0x01, true)));
                    cmdRead155.Add(new ParameterParser("IO Type PLS1", new ReadResponseParser(3, 0x01, true)));
                    cmdRead155.Add(new ParameterParser("IO Type PLS2", new ReadResponseParser(4, 0x01, true)));
                    cmdRead155.Add(new ParameterParser("IO Type AI", new ReadResponseParser(5, 0x01, true)));
                }

                return cmdRead155;
            }
        }
    }
}
