/*
 * Builds a lookup table that maps string keys to ordered lists of ParameterParser objects. Each
 * ParameterParser pairs a name string with a parser created from constant arguments.
 * GetReadCmdParameters is the only public member. Its first call fills a dictionary and caches it
 * in a field, and later calls return that same instance. Keys that hold several parsers get their
 * list from private lazy properties, each of which fills its own backing field. Every other key
 * gets a one-element list built inline. Each instance of the class builds its own separate table.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART
{
    /// <summary>
    /// Creates the list of read commands with its parameters
    /// </summary>
    public class StandardVFReadCmdParametersDictionary
    {
        /// <summary>
        /// Cache for the table. It is null until the first GetReadCmdParameters call and then holds
        /// the dictionary that every later call returns. Callers therefore share one mutable
        /// instance, and a change made by one caller is seen by all the others.
        /// </summary>
        private Dictionary<string, List<ParameterParser>> readCmdParameters;
        /// <summary>
        /// Backing fields for the multi-entry lists. Each stays null until its property is first
        /// read. It then holds the very list object stored in the dictionary, so editing the list
        /// through the field or through the dictionary changes the same data.
        /// </summary>
        private List<ParameterParser> cmdRead154;
        private List<ParameterParser> cmdRead156;
        private List<ParameterParser> cmdRead212;
        private List<ParameterParser> cmdRead211_1;
        private List<ParameterParser> cmdRead211_2;
        private List<ParameterParser> cmdRead211_3;
        private List<ParameterParser> cmdRead155;

        /// <summary>
        /// Returns the full key-to-parsers table and builds it only on the first call. Keys are
        /// case-sensitive because the dictionary uses the default string comparer. For example,
        /// "cmdread_7" misses "CmdRead_7", and the indexer then throws KeyNotFoundException where
        /// TryGetValue would return false. Each value list keeps insertion order, which is the
        /// order a caller iterating the list sees.
        /// </summary>
        public Dictionary<string, List<ParameterParser>> GetReadCmdParameters()
        {
            // The null test is the only guard, so the block below runs once per instance. A second
            // instance of this class builds its own separate dictionary and parser objects.
            if (readCmdParameters == null)
            {
                // The field is assigned before any entry is added. If an Add threw, the partly
                // filled dictionary would stay cached and later calls would return it without the
                // remaining entries. Dictionary.Add throws ArgumentException on a repeated key, so
                // every key added below must be new.
                readCmdParameters = new Dictionary<string, List<ParameterParser>>();

                // These three keys lack the CmdRead_ prefix and use HartSymbolReadParser, which
                // takes no constructor arguments. All other keys use the response parsers that
                // take three arguments.
                readCmdParameters.Add("DeviceType", new List<ParameterParser>() { new ParameterParser("DeviceType", new HartSymbolReadParser()) });
                readCmdParameters.Add("DeviceID", new List<ParameterParser>() { new ParameterParser("DeviceID", new HartSymbolReadParser()) });
                readCmdParameters.Add("DevRev", new List<ParameterParser>() { new ParameterParser("DevRev", new HartSymbolReadParser()) });

                // Inline single-value entries map a key to a one-element list. Most CmdRead_ keys
                // below pass 2 as the first argument. The exceptions are CmdRead_7 (1), CmdRead_13
                // (0) and the four entries of CmdRead_149 (0, 4, 8, 12).
                readCmdParameters.Add("CmdRead_128_11501", new List<ParameterParser>() { new ParameterParser("Verification Execution", new HartReadResponseParser(2, 1, true))});
                readCmdParameters.Add("CmdRead_128_11500", new List<ParameterParser>() { new ParameterParser("Verification mode", new HartReadResponseParser(2, 1, true))});
                readCmdParameters.Add("CmdRead_128_11502", new List<ParameterParser>() { new ParameterParser("Verification No", new HartReadResponseParser(2, 1, true)) });
                // CmdRead_154 and CmdRead_156 take their lists from the lazy properties. Reading
                // the property here is what creates the list and fills its backing field, since
                // nothing else in this class reads these properties.
                readCmdParameters.Add("CmdRead_154", this.CmdRead154);
                // The names "Verification mode", "Verification Execution" and "Verification No"
                // occur twice. They appear in the single entries just above, all with first
                // argument 2, and inside the CmdRead_156 list, with first arguments 1, 2 and 3. A
                // search by name across the whole table therefore finds two parsers for each.
                readCmdParameters.Add("CmdRead_156", this.CmdRead156);

                // The second argument varies between entries. With first argument 2, the table
                // uses second arguments 1, 2, 4, 8 and 16, while the CmdRead_13 entry uses 6.
                readCmdParameters.Add("CmdRead_140_11337", new List<ParameterParser>() { new ParameterParser("Coil insulation threshold", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_140_11338", new List<ParameterParser>() { new ParameterParser("IEX Compare", new HartReadResponseParser(2, 4, true)) });

                // The three CmdRead_211 keys each get their own list, and their first arguments
                // repeat the same sequence 2, 8, 14, 20. CmdRead_211_1 and CmdRead_211_2 also add
                // 26. Only the key suffix tells the lists apart.
                readCmdParameters.Add("CmdRead_212", this.CmdRead212);
                readCmdParameters.Add("CmdRead_211_1", this.CmdRead211_1);
                readCmdParameters.Add("CmdRead_211_2", this.CmdRead211_2);
                readCmdParameters.Add("CmdRead_211_3", this.CmdRead211_3);

                // The names of these three entries contain two spaces after "Electrode", so a
                // caller matching on the name string must use that exact text.
                readCmdParameters.Add("CmdRead_202_34311", new List<ParameterParser>() { new ParameterParser("Electrode  check AB", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_202_34321", new List<ParameterParser>() { new ParameterParser("Electrode  check A", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_202_34331", new List<ParameterParser>() { new ParameterParser("Electrode  check B", new HartReadResponseParser(2, 4, true)) });
                // The third argument is false here. It is also false for "Test mode", the three
                // board-revision entries and every HartASCIIArrayReadResponseParser in the table.
                // All other HartReadResponseParser entries pass true.
                readCmdParameters.Add("CmdRead_204_34341", new List<ParameterParser>() { new ParameterParser("VF Module Status", new HartReadResponseParser(2, 2, false)) });

                readCmdParameters.Add("CmdRead_128_9530", new List<ParameterParser>() { new ParameterParser("Disp install", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_205_33700", new List<ParameterParser>() { new ParameterParser("Indicator status", new HartReadResponseParser(2, 4, true)) });

                readCmdParameters.Add("CmdRead_128_9500", new List<ParameterParser>() { new ParameterParser("LCD test", new HartReadResponseParser(2, 1, true)) });
                // CmdRead_155 is filled lazily like the other multi-entry lists. Its place in this
                // sequence has no effect on lookups, because the dictionary is read by key.
                readCmdParameters.Add("CmdRead_155", this.CmdRead155);


                readCmdParameters.Add("CmdRead_128_6210", new List<ParameterParser>() { new ParameterParser("AO2 select", new HartReadResponseParser(2, 1, true)) });

                //Outputs
                readCmdParameters.Add("CmdRead_140_2309", new List<ParameterParser>() { new ParameterParser("Calorie Span", new HartReadResponseParser(2, 4, true)) });

                //Device information
                readCmdParameters.Add("CmdRead_128_10110", new List<ParameterParser>() { new ParameterParser("Transmitter type", new HartReadResponseParser(2, 1, true)) });

                //Commond (not device specific)
                readCmdParameters.Add("CmdRead_7", new List<ParameterParser>() { new ParameterParser("Loop Current Mode", new HartReadResponseParser(1, 1, true)) });

                readCmdParameters.Add("CmdRead_128_13100", new List<ParameterParser>() { new ParameterParser("Test release time", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_136_13103", new List<ParameterParser>() { new ParameterParser("Test mode", new HartReadResponseParser(2, 4, false)) });
                readCmdParameters.Add("CmdRead_140_13204", new List<ParameterParser>() { new ParameterParser("AO1 test value", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_140_13207", new List<ParameterParser>() { new ParameterParser("AO2 test value", new HartReadResponseParser(2, 4, true)) });

                readCmdParameters.Add("CmdRead_128_4110", new List<ParameterParser>() { new ParameterParser("Pulse status output 1 mod", new HartReadResponseParser(2, 1, true)) });
                // Both CmdRead_129 entries, P1 and P2 test value, pass 2 as the second argument.
                // So do CmdRead_201_31412 and CmdRead_204_34341, while the CmdRead_140 entries
                // pass 4.
                readCmdParameters.Add("CmdRead_129_13205", new List<ParameterParser>() { new ParameterParser("P1 test value", new HartReadResponseParser(2, 2, true)) });
                readCmdParameters.Add("CmdRead_128_4211", new List<ParameterParser>() { new ParameterParser("Pulse status output 2 mod", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_129_13208", new List<ParameterParser>() { new ParameterParser("P2 test value", new HartReadResponseParser(2, 2, true)) });
                readCmdParameters.Add("CmdRead_128_4210", new List<ParameterParser>() { new ParameterParser("Pulse status out 2 active pulse mode", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_128_4212", new List<ParameterParser>() { new ParameterParser("Pulse output 2 select", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_128_4215", new List<ParameterParser>() { new ParameterParser("Pulse output 2 rate unit", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_140_4216", new List<ParameterParser>() { new ParameterParser("Pulse output 2 rate value", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_128_4214", new List<ParameterParser>() { new ParameterParser("Pulse output 2 width", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_128_6300", new List<ParameterParser>() { new ParameterParser("AI function", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_140_6320", new List<ParameterParser>() { new ParameterParser("AI value", new HartReadResponseParser(2, 4, true)) });

                readCmdParameters.Add("CmdRead_140_2350", new List<ParameterParser>() { new ParameterParser("Velocity Check", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_191_33550", new List<ParameterParser>() { new ParameterParser("Velocity check AO2", new HartReadResponseParser(2, 4, true)) });

                //IO and signal setting
                readCmdParameters.Add("CmdRead_128_2204", new List<ParameterParser>() { new ParameterParser("Select flow sensor", new HartReadResponseParser(2, 1, true)) });

                //Device information      
                readCmdParameters.Add("CmdRead_209_33111", new List<ParameterParser>() { new ParameterParser("Calib low MF", new HartReadResponseParser(2, 4, true)) });
                // The two CmdRead_209_3311x keys here and the two CmdRead_209_3142x keys further
                // down all pass 4 as the second argument.
                readCmdParameters.Add("CmdRead_209_33110", new List<ParameterParser>() { new ParameterParser("Calib high MF", new HartReadResponseParser(2, 4, true)) });

                //Calibration of analog input
                readCmdParameters.Add("CmdRead_200_31411", new List<ParameterParser>() { new ParameterParser("Adj Inp", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_201_31412", new List<ParameterParser>() { new ParameterParser("Adj timer", new HartReadResponseParser(2, 2, true)) });
                readCmdParameters.Add("CmdRead_200_31410", new List<ParameterParser>() { new ParameterParser("Adj Exe", new HartReadResponseParser(2, 4, true)) }); 

                //Other
                readCmdParameters.Add("CmdRead_209_31422", new List<ParameterParser>() { new ParameterParser("L avg", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_209_31423", new List<ParameterParser>() { new ParameterParser("H avg", new HartReadResponseParser(2, 4, true)) });
                // CmdRead_128_11540 is the only CmdRead_128 key whose parser takes 4 as the second
                // argument; every other CmdRead_128 entry passes 1. Copying a neighbouring
                // CmdRead_128 line as a template would therefore carry 1 instead of 4 for this
                // one.
                readCmdParameters.Add("CmdRead_128_11540", new List<ParameterParser>() { new ParameterParser("iex_output", new HartReadResponseParser(2, 4, true)) });
                

                //Device information
                readCmdParameters.Add("CmdRead_138_10200", new List<ParameterParser>() { new ParameterParser("Basic model code", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                // Write protect sits among the CmdRead_138 entries but uses HartReadResponseParser
                // with second argument 1. The CmdRead_138 keys themselves all use the ASCII-array
                // parser.
                readCmdParameters.Add("CmdRead_128_15100", new List<ParameterParser>() { new ParameterParser("Write protect", new HartReadResponseParser(2, 1, true)) });
                // All CmdRead_138 entries use HartASCIIArrayReadResponseParser(2, 16, false) and
                // differ only in key and name. Their key suffixes run 10200 to 10213 here, with
                // 10220, 10221 and 10101 added further down.
                readCmdParameters.Add("CmdRead_138_10201", new List<ParameterParser>() { new ParameterParser("Suffix Config 1", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10202", new List<ParameterParser>() { new ParameterParser("Suffix Config 2", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10203", new List<ParameterParser>() { new ParameterParser("Option 1", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10204", new List<ParameterParser>() { new ParameterParser("Option 2", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10205", new List<ParameterParser>() { new ParameterParser("Option 3", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10206", new List<ParameterParser>() { new ParameterParser("Option 4", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10207", new List<ParameterParser>() { new ParameterParser("Remote sensor basic model code", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10208", new List<ParameterParser>() { new ParameterParser("Remote sensor suffix Config 1", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10209", new List<ParameterParser>() { new ParameterParser("Remote sensor suffix Config 2", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10210", new List<ParameterParser>() { new ParameterParser("Remote sensor option 1", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10211", new List<ParameterParser>() { new ParameterParser("Remote sensor option 2", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10212", new List<ParameterParser>() { new ParameterParser("Remote sensor option 3", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10213", new List<ParameterParser>() { new ParameterParser("Remote sensor option 4", new HartASCIIArrayReadResponseParser(2, 16, false)) });

                // CmdRead_149 is the only inline entry with more than one parser. Its four parsers
                // have first arguments 0, 4, 8 and 12 and second argument 4 each. Each first
                // argument therefore equals the previous one plus that second argument, and none
                // uses the 2 that most inline keys pass.
                readCmdParameters.Add("CmdRead_149", new List<ParameterParser>() { 
                                                                                    new ParameterParser("Low MF", new HartReadResponseParser(0, 4, true)),
                                                                                    new ParameterParser("High MF", new HartReadResponseParser(4, 4, true)),
                                                                                    new ParameterParser("Low MF(EDF)", new HartReadResponseParser(8, 4, true)),
                                                                                    new ParameterParser("High MF(EDF)", new HartReadResponseParser(12, 4, true))
                                                                                 });

                //Mesurment mode and flow units
                readCmdParameters.Add("CmdRead_128_2205", new List<ParameterParser>() { new ParameterParser("Measure mode", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_128_2206", new List<ParameterParser>() { new ParameterParser("Nominal size unit", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_140_2207", new List<ParameterParser>() { new ParameterParser("Nominal size", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_140_2501", new List<ParameterParser>() { new ParameterParser("Zero", new HartReadResponseParser(2, 4, true)) });

                //Device information
                readCmdParameters.Add("CmdRead_137_10400", new List<ParameterParser>() { new ParameterParser("Main board revision", new HartReadResponseParser(2, 8, false)) });
                readCmdParameters.Add("CmdRead_137_10401", new List<ParameterParser>() { new ParameterParser("Sensor board revision", new HartReadResponseParser(2, 8, false)) });
                readCmdParameters.Add("CmdRead_137_10402", new List<ParameterParser>() { new ParameterParser("Indicator board revision", new HartReadResponseParser(2, 8, false)) });
                // CmdRead_13 is the only entry whose second argument is 6. It and CmdRead_149 are
                // the only inline keys whose first argument is 0.
                readCmdParameters.Add("CmdRead_13", new List<ParameterParser>() { new ParameterParser("Tag number", new HartASCIIArrayReadResponseParser(0, 6, false)) });

                readCmdParameters.Add("CmdRead_138_10220", new List<ParameterParser>() { new ParameterParser("Transmitter serial NO", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                readCmdParameters.Add("CmdRead_138_10221", new List<ParameterParser>() { new ParameterParser("Flow sensor serial NO", new HartASCIIArrayReadResponseParser(2, 16, false)) });
                // Operation time uses the ASCII-array parser with first argument 2. The "VF
                // Operation time" entry in the CmdRead_156 list uses the same parser type but
                // passes 5.
                readCmdParameters.Add("CmdRead_138_10101", new List<ParameterParser>() { new ParameterParser("Operation time", new HartASCIIArrayReadResponseParser(2, 16, false)) });

                //Volume flow
                readCmdParameters.Add("CmdRead_128_2300", new List<ParameterParser>() { new ParameterParser("PV flow select", new HartReadResponseParser(2, 1, true)) });

                //Velocity flow
                readCmdParameters.Add("CmdRead_140_2306", new List<ParameterParser>() { new ParameterParser("Velocity flow span", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_128_2301", new List<ParameterParser>() { new ParameterParser("Velocity flow unit", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_140_2100", new List<ParameterParser>() { new ParameterParser("Velocity flow damping AO/frequency", new HartReadResponseParser(2, 4, true)) });

                //Volume flow
                readCmdParameters.Add("CmdRead_140_2307", new List<ParameterParser>() { new ParameterParser("Volume flow span", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_128_2302", new List<ParameterParser>() { new ParameterParser("Volume flow unit", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_128_2305", new List<ParameterParser>() { new ParameterParser("Time unit", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_140_2102", new List<ParameterParser>() { new ParameterParser("Volume flow damping AO/frequency", new HartReadResponseParser(2, 4, true)) });

                //mass flow
                readCmdParameters.Add("CmdRead_140_2308", new List<ParameterParser>() { new ParameterParser("Mass flow span", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_128_2303", new List<ParameterParser>() { new ParameterParser("Mass flow unit", new HartReadResponseParser(2, 1, true)) });
                readCmdParameters.Add("CmdRead_140_2104", new List<ParameterParser>() { new ParameterParser("Mass flow damping AO/frequency", new HartReadResponseParser(2, 4, true)) });

                //Flow noise threshold
                readCmdParameters.Add("CmdRead_140_11320", new List<ParameterParser>() { new ParameterParser("Flow noise damping", new HartReadResponseParser(2, 4, true)) });
                readCmdParameters.Add("CmdRead_140_11321", new List<ParameterParser>() { new ParameterParser("Flow noise span", new HartReadResponseParser(2, 4, true)) });
                // Sensor type passes 1 as the second argument, while the other two CmdRead_200
                // entries pass 4.
                readCmdParameters.Add("CmdRead_200_33551", new List<ParameterParser>() { new ParameterParser("Sensor type", new HartReadResponseParser(2, 1, true)) });

            }

            // Returns the cached field itself, not a copy. Every call after the first allocates
            // nothing, and the caller receives the same dictionary and list objects as before.
            return readCmdParameters;
        }

        /// <summary>
        /// Lazily builds the CmdRead_154 list, and the null check makes the getter return the same
        /// list on every read. List order is insertion order, so the entry with first argument 0
        /// comes last even though its first argument is the smallest.
        /// </summary>
        private List<ParameterParser> CmdRead154
        {
            get
            {
                if (cmdRead154 == null)
                {
                    cmdRead154 = new List<ParameterParser>();
                    // First arguments here run 1, 5, then 0, with second arguments 4, 4 and 1.
                    // Sorted as 0, 1, 5, each first argument is the previous entry's first
                    // argument plus its second.
                    cmdRead154.Add(new ParameterParser("VF execution max time", new HartReadResponseParser(1, 4, true)));
                    cmdRead154.Add(new ParameterParser("VF execution progress", new HartReadResponseParser(5, 4, true)));
                    cmdRead154.Add(new ParameterParser("VF execution status", new HartReadResponseParser(0, 1, true)));
                }
                return cmdRead154;
            }
        }
        /// <summary>
        /// Lazily builds the CmdRead_156 list, which mixes HartReadResponseParser entries with one
        /// HartASCIIArrayReadResponseParser. It uses the same null-check caching as the other list
        /// properties.
        /// </summary>
        private List<ParameterParser> CmdRead156
        {
            get
            {
                if (cmdRead156 == null)
                {
                    cmdRead156 = new List<ParameterParser>();
                    cmdRead156.Add(new ParameterParser("VF check result", new HartReadResponseParser(4, 1, true)));
                    // Sorted by first argument, the entries run 0, 1, 2, 3, 4 with second argument
                    // 1, then 5 with 16, then 21 to 25 with 1. The sum 5 plus 16 gives 21, the
                    // first argument of the last group.
                    cmdRead156.Add(new ParameterParser("VF Operation time", new HartASCIIArrayReadResponseParser(5, 16, false)));
                    cmdRead156.Add(new ParameterParser("Diagnostic output", new HartReadResponseParser(0, 1, true)));
                    cmdRead156.Add(new ParameterParser("Verification mode", new HartReadResponseParser(1, 1, true)));
                    cmdRead156.Add(new ParameterParser("Verification Execution", new HartReadResponseParser(2, 1, true)));
                    cmdRead156.Add(new ParameterParser("Verification No", new HartReadResponseParser(3, 1, true)));
                    cmdRead156.Add(new ParameterParser("Magnetic circuit result", new HartReadResponseParser(21, 1, true)));
                    cmdRead156.Add(new ParameterParser("Exciting circuit result", new HartReadResponseParser(22, 1, true)));
                    cmdRead156.Add(new ParameterParser("Calculation circuit result", new HartReadResponseParser(23, 1, true)));
                    cmdRead156.Add(new ParameterParser("Device status result", new HartReadResponseParser(24, 1, true)));
                    cmdRead156.Add(new ParameterParser("Connection status result", new HartReadResponseParser(25, 1, true)));


                }
                return cmdRead156;
            }
        }

        /// <summary>
        /// Lazily builds the CmdRead_212 list, the longest in the class with nineteen parsers, all
        /// created with third argument true.
        /// </summary>
        private List<ParameterParser> CmdRead212
        {
            get
            {
                if (cmdRead212 == null)
                {
                    cmdRead212 = new List<ParameterParser>();
                    // The alarm entries take first arguments 17 to 29 in steps of 2 with second
                    // argument 2. The history entries below take 5 to 15 in the same steps, and VF
                    // Timer takes 31.
                    cmdRead212.Add(new ParameterParser("VF alarm 0", new HartReadResponseParser(17, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 1", new HartReadResponseParser(19, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 2", new HartReadResponseParser(21, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 3", new HartReadResponseParser(23, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 4", new HartReadResponseParser(25, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 5", new HartReadResponseParser(27, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm 6", new HartReadResponseParser(29, 2, true)));

                    cmdRead212.Add(new ParameterParser("VF alarm history 0", new HartReadResponseParser(5, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm history 1", new HartReadResponseParser(7, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm history 2", new HartReadResponseParser(9, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm history 3", new HartReadResponseParser(11, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm history 4", new HartReadResponseParser(13, 2, true)));
                    cmdRead212.Add(new ParameterParser("VF alarm history 5", new HartReadResponseParser(15, 2, true)));
                    // The remaining entries use second argument 1 with first arguments 2, 1, 4, 3
                    // and 0. Sorted, 0 to 4 lead straight into the history run at 5. The whole
                    // list then covers first arguments 0 to 31, with each equal to the previous
                    // plus its second argument.
                    cmdRead212.Add(new ParameterParser("Cable connect status", new HartReadResponseParser(2, 1, true)));
                    cmdRead212.Add(new ParameterParser("Reverse calc result", new HartReadResponseParser(1, 1, true)));
                    cmdRead212.Add(new ParameterParser("VF Timer", new HartReadResponseParser(31, 2, true)));
                    cmdRead212.Add(new ParameterParser("Electrode insulation status", new HartReadResponseParser(4, 1, true)));
                    cmdRead212.Add(new ParameterParser("Coil insulation status", new HartReadResponseParser(3, 1, true)));
                    cmdRead212.Add(new ParameterParser("DC noise cut", new HartReadResponseParser(0, 1, true)));

                }
                return cmdRead212;
            }

        }

        /// <summary>
        /// Lazily builds the CmdRead_211_1 list. All five entries use second argument 4, and their
        /// first arguments are spaced 6 apart (2, 8, 14, 20, 26), so consecutive first arguments
        /// differ by 2 more than the second argument.
        /// </summary>
        private List<ParameterParser> CmdRead211_1
        {
            get
            {
                if (cmdRead211_1 == null)
                {
                    cmdRead211_1 = new List<ParameterParser>();
                    cmdRead211_1.Add(new ParameterParser("Zero(L) check result", new HartReadResponseParser(2, 4, true)));
                    cmdRead211_1.Add(new ParameterParser("Zero(H) check result", new HartReadResponseParser(8, 4, true)));
                    cmdRead211_1.Add(new ParameterParser("Elec(A) DCV result", new HartReadResponseParser(14, 4, true)));
                    cmdRead211_1.Add(new ParameterParser("Elec(B) DCV result", new HartReadResponseParser(20, 4, true)));
                    cmdRead211_1.Add(new ParameterParser("Adhesive R result", new HartReadResponseParser(26, 4, true)));
                }
                return cmdRead211_1;
            }
        }

        /// <summary>
        /// Lazily builds the CmdRead_211_2 list with the same first-argument spacing as
        /// CmdRead_211_1. Only the names differ, so a caller has to select the list by key to know
        /// which names it gets.
        /// </summary>
        private List<ParameterParser> CmdRead211_2
        {
            get
            {
                if (cmdRead211_2 == null)
                {
                    cmdRead211_2 = new List<ParameterParser>();
                    cmdRead211_2.Add(new ParameterParser("DF(L) flow", new HartReadResponseParser(2, 4, true)));
                    cmdRead211_2.Add(new ParameterParser("DF(H) flow", new HartReadResponseParser(8, 4, true)));
                    cmdRead211_2.Add(new ParameterParser("Iex check result", new HartReadResponseParser(14, 4, true)));
                    cmdRead211_2.Add(new ParameterParser("Vex check result", new HartReadResponseParser(20, 4, true)));
                    cmdRead211_2.Add(new ParameterParser("Adhesive ratio", new HartReadResponseParser(26, 4, true)));

                }
                return cmdRead211_2;
            }

        }

        /// <summary>
        /// Lazily builds the CmdRead_211_3 list, which has four entries instead of five: it stops
        /// at first argument 20 and has no entry at 26.
        /// </summary>
        private List<ParameterParser> CmdRead211_3
        {
            get
            {
                if (cmdRead211_3 == null)
                {
                    cmdRead211_3 = new List<ParameterParser>();
                    cmdRead211_3.Add(new ParameterParser("Iex average 1", new HartReadResponseParser(2, 4, true)));
                    cmdRead211_3.Add(new ParameterParser("Iex average 2", new HartReadResponseParser(8, 4, true)));
                    cmdRead211_3.Add(new ParameterParser("Vpeak excitation on", new HartReadResponseParser(14, 4, true)));
                    cmdRead211_3.Add(new ParameterParser("Vpeak excitation off", new HartReadResponseParser(20, 4, true)));

                }
                return cmdRead211_3;
            }
        }

        /// <summary>
        /// Lazily builds the CmdRead_155 list. Its getter is read once, from GetReadCmdParameters,
        /// when the table is first built.
        /// </summary>
        private List<ParameterParser> CmdRead155
        {
            get
            {
                if (cmdRead155 == null)
                {
                    cmdRead155 = new List<ParameterParser>();
                    // Insertion order puts first arguments 0, 8 and 9 ahead of 1 to 5, so
                    // iterating this list does not follow ascending first argument.
                    cmdRead155.Add(new ParameterParser("IO Type", new HartReadResponseParser(0, 1, true)));
                    cmdRead155.Add(new ParameterParser("IO8 Switch", new HartReadResponseParser(8, 1, true)));
                    cmdRead155.Add(new ParameterParser("SP Order", new HartReadResponseParser(9, 1, true)));
                    

                    // First arguments 1 to 5, each with second argument 1, fill the run after 0,
                    // so the list uses 0 to 5, then 8 and 9, and no entry uses 6 or 7.
                    cmdRead155.Add(new ParameterParser("IO Type AO1", new HartReadResponseParser(1, 1, true)));
                    cmdRead155.Add(new ParameterParser("IO Type AO2", new HartReadResponseParser(2, 1, true)));
                    cmdRead155.Add(new ParameterParser("IO Type PLS1", new HartReadResponseParser(3, 1, true)));
                    cmdRead155.Add(new ParameterParser("IO Type PLS2", new HartReadResponseParser(4, 1, true)));
                    cmdRead155.Add(new ParameterParser("IO Type AI", new HartReadResponseParser(5, 1, true)));
                    
                }
                return cmdRead155;
            }

        }
    }
}
