/*
 * Builds, on first request, a lookup table from read-command keys to the named parameters taken
 * from each response, and returns that same table on every later call. Each key maps to a list of
 * ParameterParser entries. Each entry pairs a parameter name with a parser object: a
 * ReadResponseParser given two numbers and a flag, or a SymbolReadParser with no arguments. Most
 * keys have one entry. Keys ending in 213, 214, 215, 216, 217, 218 and 219 carry several entries.
 * Their numbers follow set patterns, traced in the comments on those keys.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands.ResponseParser;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Parameters
{
    /// <summary>
    /// Holds one lazily built dictionary. Nothing is static, so each instance builds and keeps its
    /// own table.
    /// </summary>
    public class ReadCmdParametersDictionary
    {
        /// <summary>
        /// Stays null until the first call to GetReadCmdParameters. After that it always refers to
        /// the same dictionary object.
        /// </summary>
        Dictionary<string, List<ParameterParser>> readCmdParameters;

        /// <summary>
        /// Returns the field itself, not a copy. Anything a caller adds to, removes from or changes
        /// in the returned dictionary or its lists is seen by every later caller of this instance.
        /// </summary>
        public Dictionary<string, List<ParameterParser>> GetReadCmdParameters()
        {
            // The null test makes the construction run once per instance. Every call after the
            // first skips straight to the return.
            if (readCmdParameters == null)
            {
                // Keys must be unique because Dictionary.Add throws ArgumentException on a
                // duplicate. The default string comparer is ordinal and case-sensitive, so
                // "CmdRead_13" and "cmdread_13" would be separate keys. A new entry needs its own
                // key and a matching lookup string elsewhere.
                readCmdParameters = new Dictionary<string, List<ParameterParser>>();
                #region CmdRead_140_22511
                // Every key in the form CmdRead_140_n in this table uses the same
                // ReadResponseParser arguments (2, 1, true). These are the first of many such
                // keys, and the table holds them in no particular order.
                readCmdParameters.Add("CmdRead_140_22511", new List<ParameterParser>()
                {
                    new ParameterParser("Option built-in verification", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_22504
                readCmdParameters.Add("CmdRead_140_22504", new List<ParameterParser>()
                {
                    new ParameterParser("Option display", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_22500
                readCmdParameters.Add("CmdRead_140_22500", new List<ParameterParser>()
                {
                    new ParameterParser("Communication type", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_17200
                readCmdParameters.Add("CmdRead_140_17200", new List<ParameterParser>()
                {
                    new ParameterParser("Pulse/Status output mode", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_22501
                readCmdParameters.Add("CmdRead_140_22501", new List<ParameterParser>()
                {
                    new ParameterParser("Option analog input", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_21003
                readCmdParameters.Add("CmdRead_140_21003", new List<ParameterParser>()
                {
                    new ParameterParser("Model type", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_142_8001
                // The two CmdRead_142_n keys, 8001 here and 5000 next, use the same (2, 1, true)
                // arguments as the CmdRead_140_n keys.
                readCmdParameters.Add("CmdRead_142_8001", new List<ParameterParser>()
                {
                    new ParameterParser("Built-in verification target", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_142_5000
                // The name string here differs from the key's region label only in form. Lookups
                // use the key, and the name travels with the parser inside the list.
                readCmdParameters.Add("CmdRead_142_5000", new List<ParameterParser>()
                {
                    new ParameterParser("Test exe", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_5040
                readCmdParameters.Add("CmdRead_140_5040", new List<ParameterParser>()
                {
                    new ParameterParser("Display test", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_8000
                readCmdParameters.Add("CmdRead_140_8000", new List<ParameterParser>()
                {
                    new ParameterParser("Built-in verification exe", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_8002
                readCmdParameters.Add("CmdRead_140_8002", new List<ParameterParser>()
                {
                    new ParameterParser("Built-in verification status", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_8022
                readCmdParameters.Add("CmdRead_140_8022", new List<ParameterParser>()
                {
                    new ParameterParser("Built-in verification result", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_8023
                readCmdParameters.Add("CmdRead_140_8023", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor circuit result", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_8024
                readCmdParameters.Add("CmdRead_140_8024", new List<ParameterParser>()
                {
                    new ParameterParser("Signal processing circuit result", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_8025
                readCmdParameters.Add("CmdRead_140_8025", new List<ParameterParser>()
                {
                    new ParameterParser("Calculation circuit result", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_8026
                readCmdParameters.Add("CmdRead_140_8026", new List<ParameterParser>()
                {
                    new ParameterParser("Alarm check result", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_140_8027
                readCmdParameters.Add("CmdRead_140_8027", new List<ParameterParser>()
                {
                    new ParameterParser("Alarm history check result", new ReadResponseParser(2, 1, true))
                });
                #endregion
                #region CmdRead_150_22100
                // Every CmdRead_150_n key in the table uses (2, 16, false). That differs from the
                // 140 keys in both the second number and the flag. The six sensor entries use keys
                // 22100 to 22140 in steps of 8.
                readCmdParameters.Add("CmdRead_150_22100", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor MS code 1", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22108
                readCmdParameters.Add("CmdRead_150_22108", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor MS code 2", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22116
                readCmdParameters.Add("CmdRead_150_22116", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor MS code 3", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22124
                readCmdParameters.Add("CmdRead_150_22124", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor MS code 4", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22132
                readCmdParameters.Add("CmdRead_150_22132", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor MS code 5", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22140
                readCmdParameters.Add("CmdRead_150_22140", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor MS code 6", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22200
                // The six transmitter entries repeat the sensor layout at keys 22200 to 22240,
                // also in steps of 8. Each key is exactly 100 above its sensor counterpart, so
                // 22216 pairs with 22116.
                readCmdParameters.Add("CmdRead_150_22200", new List<ParameterParser>()
                {
                    new ParameterParser("Transmitter MS code 1", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22208
                readCmdParameters.Add("CmdRead_150_22208", new List<ParameterParser>()
                {
                    new ParameterParser("Transmitter MS code 2", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22216
                readCmdParameters.Add("CmdRead_150_22216", new List<ParameterParser>()
                {
                    new ParameterParser("Transmitter MS code 3", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22224
                readCmdParameters.Add("CmdRead_150_22224", new List<ParameterParser>()
                {
                    new ParameterParser("Transmitter MS code 4", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22232
                readCmdParameters.Add("CmdRead_150_22232", new List<ParameterParser>()
                {
                    new ParameterParser("Transmitter MS code 5", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22240
                readCmdParameters.Add("CmdRead_150_22240", new List<ParameterParser>()
                {
                    new ParameterParser("Transmitter MS code 6", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_13
                // Unlike the numbered sub-keys above, the two-number keys near here start their
                // only entry at first number 0. This one uses 6 with flag false.
                readCmdParameters.Add("CmdRead_13", new List<ParameterParser>()
                {
                    new ParameterParser("Tag", new ReadResponseParser(0, 6, false))
                });
                #endregion
                #region CmdRead_20
                // This key also starts at 0, with second number 32 and flag false. It is the
                // largest second number in the table.
                readCmdParameters.Add("CmdRead_20", new List<ParameterParser>()
                {
                    new ParameterParser("Long tag", new ReadResponseParser(0, 32, false))
                });
                #endregion
                #region CmdRead_150_22164
                // These style-code entries sit 24 above the sixth MS code key of their group:
                // 22164 against 22140, and 22264 against 22240. They keep the (2, 16, false)
                // arguments.
                readCmdParameters.Add("CmdRead_150_22164", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor style code", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_22264
                readCmdParameters.Add("CmdRead_150_22264", new List<ParameterParser>()
                {
                    new ParameterParser("Transmitter style code", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_23050
                // The serial-number keys 23050 and 23058 are 8 apart, like the MS code keys, and
                // use the same 150 arguments.
                readCmdParameters.Add("CmdRead_150_23050", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor serial no.", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_23058
                readCmdParameters.Add("CmdRead_150_23058", new List<ParameterParser>()
                {
                    new ParameterParser("Transmitter serial no.", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_23216
                // The name string ends with a space. The space is stored as part of the parameter
                // name, so any exact comparison against this name must include it.
                readCmdParameters.Add("CmdRead_150_23216", new List<ParameterParser>()
                {
                    new ParameterParser("Main assy part no. ", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_23224
                readCmdParameters.Add("CmdRead_150_23224", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor assy part no.", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_23240
                readCmdParameters.Add("CmdRead_150_23240", new List<ParameterParser>()
                {
                    new ParameterParser("HMI assy part no.", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_150_23232
                // The part-number keys are listed out of numeric order, with 23240 before 23232.
                // Lookup is by key, so the order of the Add calls does not matter unless a key
                // repeats.
                readCmdParameters.Add("CmdRead_150_23232", new List<ParameterParser>()
                {
                    new ParameterParser("Detector assy part no.", new ReadResponseParser(2, 16, false))
                });
                #endregion
                #region CmdRead_140_21000
                // The blank line inside this initializer has no effect. The list still holds one
                // entry, with the usual 140 arguments.
                readCmdParameters.Add("CmdRead_140_21000", new List<ParameterParser>()
                {
                    new ParameterParser("Nominal size", new ReadResponseParser(2,1, true))

                });
                #endregion
                #region CmdRead_140_21001
                readCmdParameters.Add("CmdRead_140_21001", new List<ParameterParser>()
                {
                    new ParameterParser("Body type", new ReadResponseParser(2,1, true))
                });
                #endregion
                #region CmdRead_140_21002
                readCmdParameters.Add("CmdRead_140_21002", new List<ParameterParser>()
                {
                    new ParameterParser("Sensor type", new ReadResponseParser(2,1, true))
                });
                #endregion
                #region CmdRead_154_21012
                // Every CmdRead_154_n key in the table uses (2, 4, true): second number 4 and flag
                // true. The others are 1108, 5001, 24014, 24011, 24017 and 24019.
                readCmdParameters.Add("CmdRead_154_21012", new List<ParameterParser>()
                {
                    new ParameterParser("K factor", new ReadResponseParser(2,4, true))
                });
                #endregion
                #region CmdRead_140_21010
                readCmdParameters.Add("CmdRead_140_21010", new List<ParameterParser>()
                {
                    new ParameterParser("K factor unit", new ReadResponseParser(2,1, true))
                });
                #endregion
                #region CmdRead_156_23116
                // The only CmdRead_156_n key. It uses (2, 3, true), a second number found nowhere
                // else among the single-entry keys.
                readCmdParameters.Add("CmdRead_156_23116", new List<ParameterParser>()
                {
                    new ParameterParser("Release date", new ReadResponseParser(2,3, true))
                });
                #endregion
                #region CmdRead_150_19000
                // Placed among other groups, but it still follows the 150 pattern (2, 16, false).
                // So do the two revision keys 23100 and 23108 just after it.
                readCmdParameters.Add("CmdRead_150_19000", new List<ParameterParser>()
                {
                    new ParameterParser("Operation time", new ReadResponseParser(2,16, false))
                });
                #endregion
                #region CmdRead_150_23100
                readCmdParameters.Add("CmdRead_150_23100", new List<ParameterParser>()
                {
                    new ParameterParser("Software revision", new ReadResponseParser(2,16, false))
                });
                #endregion
                #region CmdRead_150_23108
                readCmdParameters.Add("CmdRead_150_23108", new List<ParameterParser>()
                {
                    new ParameterParser("Hardware revision", new ReadResponseParser(2,16, false))
                });
                #endregion
                #region CmdRead_154_1108
                readCmdParameters.Add("CmdRead_154_1108", new List<ParameterParser>()
                {
                    new ParameterParser("Aux input (mA)", new ReadResponseParser(2,4, true))
                });
                #endregion
                #region CmdRead_140_20100
                readCmdParameters.Add("CmdRead_140_20100", new List<ParameterParser>()
                {
                    new ParameterParser("Write protect", new ReadResponseParser(2,1, true))
                });
                #endregion
                #region CmdRead_154_5001
                readCmdParameters.Add("CmdRead_154_5001", new List<ParameterParser>()
                {
                    new ParameterParser("Analog output test", new ReadResponseParser(2,4, true))
                });
                #endregion
                #region DeviceType
                // This and the next two keys do not follow the CmdRead_ form. Each key equals its
                // parameter name, and each uses a SymbolReadParser built with no arguments instead
                // of a ReadResponseParser.
                readCmdParameters.Add("DeviceType", new List<ParameterParser>()
                {
                    new ParameterParser("DeviceType", new SymbolReadParser())
                });
                #endregion
                #region DeviceID
                readCmdParameters.Add("DeviceID", new List<ParameterParser>()
                {
                    new ParameterParser("DeviceID", new SymbolReadParser())
                });
                #endregion
                #region DevRev
                // The last of the three SymbolReadParser keys. Any new key of this kind needs the
                // key and the name kept equal if callers rely on that match.
                readCmdParameters.Add("DevRev", new List<ParameterParser>()
                {
                    new ParameterParser("DevRev", new SymbolReadParser())
                });
                #endregion
                #region CmdRead_154_24014
                // The 24014 and 24011 keys use the 154 arguments (2, 4, true), while 24016 just
                // below is a 140 key with (2, 1, true).
                readCmdParameters.Add("CmdRead_154_24014", new List<ParameterParser>()
                {
                    new ParameterParser("TLA", new ReadResponseParser(2,4, true))
                });
                #endregion
                #region CmdRead_154_24011
                readCmdParameters.Add("CmdRead_154_24011", new List<ParameterParser>()
                {
                    new ParameterParser("Signal level", new ReadResponseParser(2,4, true))
                });
                #endregion
                #region CmdRead_140_24016
                readCmdParameters.Add("CmdRead_140_24016", new List<ParameterParser>()
                {
                    new ParameterParser("Noise balance mode", new ReadResponseParser(2,1, true))
                });
                #endregion
                #region CmdRead_154_24017
                readCmdParameters.Add("CmdRead_154_24017", new List<ParameterParser>()
                {
                    new ParameterParser("Noise ratio (auto)", new ReadResponseParser(2,4, true))
                });
                #endregion
                #region CmdRead_154_24019
                readCmdParameters.Add("CmdRead_154_24019", new List<ParameterParser>()
                {
                    new ParameterParser("Noise ratio (manual)", new ReadResponseParser(2,4, true))
                });
                #endregion
                #region CmdRead_215
                // A six-entry list whose pairs tile without gaps: each first number is the
                // previous first plus the previous second. With (0,1), (1,1), (2,1), then (3,3), 3
                // + 3 = 6 gives (6,4), and 6 + 4 = 10 gives (10,16). Adding or resizing an entry
                // means shifting every later first number by hand.
                readCmdParameters.Add("CmdRead_215", new List<ParameterParser>()
                {
                    new ParameterParser("Latch exe", new ReadResponseParser(0,1, true)),
                    new ParameterParser("Latch switch", new ReadResponseParser(1,1, true)),
                    new ParameterParser("Latch alarm", new ReadResponseParser(2,1, true)),
                    new ParameterParser("Latch date", new ReadResponseParser(3,3, true)),
                    new ParameterParser("Latch time", new ReadResponseParser(6,4, true)),
                    new ParameterParser("Latch operation time", new ReadResponseParser(10,16, true)),
                });
                #endregion
                #region CmdRead_216
                // The first numbers run 0, 4, 8 and 12 for the four entries with second number 4.
                // They then run 20, 21, 22 and 23 for the four entries with second number 1. Every
                // flag is true.
                readCmdParameters.Add("CmdRead_216", new List<ParameterParser>()
                {
                    new ParameterParser("Latch vortex frequency", new ReadResponseParser(0,4, true)),
                    new ParameterParser("Latch velocity", new ReadResponseParser(4,4, true)),
                    new ParameterParser("Latch sampling frequency", new ReadResponseParser(8,4, true)),
                    new ParameterParser("Latch noise ratio", new ReadResponseParser(12,4, true)),
                    new ParameterParser("Latch basic band", new ReadResponseParser(20,1, true)),
                    new ParameterParser("Latch max band", new ReadResponseParser(21,1, true)),
                    new ParameterParser("Latch noise band 1", new ReadResponseParser(22,1, true)),
                    new ParameterParser("Latch noise band 2", new ReadResponseParser(23,1, true)),
                });
                #endregion
                #region CmdRead_217_0
                // Keys CmdRead_217_0 to CmdRead_217_4 share one layout, (1, 16, false) then (17,
                // 16, false), with 1 + 16 = 17. Suffix n holds TP2 data 2n+1 and 2n+2.
                readCmdParameters.Add("CmdRead_217_0", new List<ParameterParser>()
                {
                    new ParameterParser("Latch TP2 data 1", new ReadResponseParser(1,16, false)),
                    new ParameterParser("Latch TP2 data 2", new ReadResponseParser(17,16, false))
                });
                #endregion
                #region CmdRead_217_1
                readCmdParameters.Add("CmdRead_217_1", new List<ParameterParser>()
                {
                    new ParameterParser("Latch TP2 data 3", new ReadResponseParser(1,16, false)),
                    new ParameterParser("Latch TP2 data 4", new ReadResponseParser(17,16, false))
                });
                #endregion
                #region CmdRead_217_2
                readCmdParameters.Add("CmdRead_217_2", new List<ParameterParser>()
                {
                    new ParameterParser("Latch TP2 data 5", new ReadResponseParser(1,16, false)),
                    new ParameterParser("Latch TP2 data 6", new ReadResponseParser(17,16, false))
                });
                #endregion
                #region CmdRead_217_3
                // Worked case of the suffix rule: n = 3 gives 2·3+1 = 7 and 2·3+2 = 8, matching
                // the two names below.
                readCmdParameters.Add("CmdRead_217_3", new List<ParameterParser>()
                {
                    new ParameterParser("Latch TP2 data 7", new ReadResponseParser(1,16, false)),
                    new ParameterParser("Latch TP2 data 8", new ReadResponseParser(17,16, false))
                });
                #endregion 
                #region CmdRead_217_4
                // The last 217 key. n = 4 gives data 9 and 10, so the five suffixes together cover
                // data 1 to 10.
                readCmdParameters.Add("CmdRead_217_4", new List<ParameterParser>()
                {
                    new ParameterParser("Latch TP2 data 9", new ReadResponseParser(1,16, false)),
                    new ParameterParser("Latch TP2 data 10", new ReadResponseParser(17,16, false))
                });
                #endregion
                #region CmdRead_218
                // Ten entries, all with second number 2 and flag true. The first numbers are 0, 2,
                // …, 18, so entry k, counted from 1, starts at 2(k−1). For example, data 10 starts
                // at 18.
                readCmdParameters.Add("CmdRead_218", new List<ParameterParser>()
                {
                    new ParameterParser("Latch P data 1", new ReadResponseParser(0,2, true)),
                    new ParameterParser("Latch P data 2", new ReadResponseParser(2,2, true)),
                    new ParameterParser("Latch P data 3", new ReadResponseParser(4,2, true)),
                    new ParameterParser("Latch P data 4", new ReadResponseParser(6,2, true)),
                    new ParameterParser("Latch P data 5", new ReadResponseParser(8,2, true)),
                    new ParameterParser("Latch P data 6", new ReadResponseParser(10,2, true)),
                    new ParameterParser("Latch P data 7", new ReadResponseParser(12,2, true)),
                    new ParameterParser("Latch P data 8", new ReadResponseParser(14,2, true)),
                    new ParameterParser("Latch P data 9", new ReadResponseParser(16,2, true)),
                    new ParameterParser("Latch P data 10", new ReadResponseParser(18,2, true))
                });
                #endregion
                #region CmdRead_140_24022
                // Placed between the 218 and 219 keys but unrelated to them. It is an ordinary
                // CmdRead_140_n key with (2, 1, true).
                readCmdParameters.Add("CmdRead_140_24022", new List<ParameterParser>()
                {
                    new ParameterParser("Tuning at zero status", new ReadResponseParser(2,1, true))
                });
                #endregion
                #region CmdRead_219_0
                // Keys CmdRead_219_0 to CmdRead_219_2 each hold twelve entries with second number
                // 2. The first numbers start at 1 and step by 2 up to 23. The entries form three
                // bands of four names (a, b, c, njls), and suffix n covers basic+3n through
                // basic+3n+2.
                readCmdParameters.Add("CmdRead_219_0", new List<ParameterParser>()
                {
                    new ParameterParser("Latch basic+0 band amp a", new ReadResponseParser(1,2, true)),
                    new ParameterParser("Latch basic+0 band amp b", new ReadResponseParser(3,2, true)),
                    new ParameterParser("Latch basic+0 band amp c", new ReadResponseParser(5,2, true)),
                    new ParameterParser("Latch basic+0 band amp njls", new ReadResponseParser(7,2, true)),
                    new ParameterParser("Latch basic+1 band amp a", new ReadResponseParser(9,2, true)),
                    new ParameterParser("Latch basic+1 band amp b", new ReadResponseParser(11,2, true)),
                    new ParameterParser("Latch basic+1 band amp c", new ReadResponseParser(13,2, true)),
                    new ParameterParser("Latch basic+1 band amp njls", new ReadResponseParser(15,2, true)),
                    new ParameterParser("Latch basic+2 band amp a", new ReadResponseParser(17,2, true)),
                    new ParameterParser("Latch basic+2 band amp b", new ReadResponseParser(19,2, true)),
                    new ParameterParser("Latch basic+2 band amp c", new ReadResponseParser(21,2, true)),
                    new ParameterParser("Latch basic+2 band amp njls", new ReadResponseParser(23,2, true)),
                });
                #endregion
                #region CmdRead_219_1
                // Suffix 1 of the rule above: 3·1 = 3, so this list covers basic+3, basic+4 and
                // basic+5.
                readCmdParameters.Add("CmdRead_219_1", new List<ParameterParser>()
                {
                    new ParameterParser("Latch basic+3 band amp a", new ReadResponseParser(1,2, true)),
                    new ParameterParser("Latch basic+3 band amp b", new ReadResponseParser(3,2, true)),
                    new ParameterParser("Latch basic+3 band amp c", new ReadResponseParser(5,2, true)),
                    new ParameterParser("Latch basic+3 band amp njls", new ReadResponseParser(7,2, true)),
                    new ParameterParser("Latch basic+4 band amp a", new ReadResponseParser(9,2, true)),
                    new ParameterParser("Latch basic+4 band amp b", new ReadResponseParser(11,2, true)),
                    new ParameterParser("Latch basic+4 band amp c", new ReadResponseParser(13,2, true)),
                    new ParameterParser("Latch basic+4 band amp njls", new ReadResponseParser(15,2, true)),
                    new ParameterParser("Latch basic+5 band amp a", new ReadResponseParser(17,2, true)),
                    new ParameterParser("Latch basic+5 band amp b", new ReadResponseParser(19,2, true)),
                    new ParameterParser("Latch basic+5 band amp c", new ReadResponseParser(21,2, true)),
                    new ParameterParser("Latch basic+5 band amp njls", new ReadResponseParser(23,2, true)),
                });
                #endregion
                #region CmdRead_219_2
                // Suffix 2: 3·2 = 6, so this list covers basic+6 to basic+8. Across the three 219
                // keys, bands 0 through 8 each appear once.
                readCmdParameters.Add("CmdRead_219_2", new List<ParameterParser>()
                {
                    new ParameterParser("Latch basic+6 band amp a", new ReadResponseParser(1,2, true)),
                    new ParameterParser("Latch basic+6 band amp b", new ReadResponseParser(3,2, true)),
                    new ParameterParser("Latch basic+6 band amp c", new ReadResponseParser(5,2, true)),
                    new ParameterParser("Latch basic+6 band amp njls", new ReadResponseParser(7,2, true)),
                    new ParameterParser("Latch basic+7 band amp a", new ReadResponseParser(9,2, true)),
                    new ParameterParser("Latch basic+7 band amp b", new ReadResponseParser(11,2, true)),
                    new ParameterParser("Latch basic+7 band amp c", new ReadResponseParser(13,2, true)),
                    new ParameterParser("Latch basic+7 band amp njls", new ReadResponseParser(15,2, true)),
                    new ParameterParser("Latch basic+8 band amp a", new ReadResponseParser(17,2, true)),
                    new ParameterParser("Latch basic+8 band amp b", new ReadResponseParser(19,2, true)),
                    new ParameterParser("Latch basic+8 band amp c", new ReadResponseParser(21,2, true)),
                    new ParameterParser("Latch basic+8 band amp njls", new ReadResponseParser(23,2, true)),
                });
                #endregion
                #region CmdRead_213
                // Twelve entries that tile contiguously, with first numbers 0, 1, 2, 4, 7, 10, 14,
                // 16, 18, 19, 20, 24. Each first number is the previous first plus the previous
                // second. For example, 4 + 3 = 7 and 10 + 4 = 14. All flags are true.
                readCmdParameters.Add("CmdRead_213", new List<ParameterParser>()
                {
                    new ParameterParser("Prognosis execution", new ReadResponseParser(0,1, true)),
                    new ParameterParser("Prognosis select", new ReadResponseParser(1,1, true)),
                    new ParameterParser("Prognosis period", new ReadResponseParser(2,2, true)),
                    new ParameterParser("Prognosis start time", new ReadResponseParser(4,3, true)),
                    new ParameterParser("Prognosis stop time", new ReadResponseParser(7,3, true)),
                    new ParameterParser("Prognosis level", new ReadResponseParser(10,4, true)),
                    new ParameterParser("Prognosis alarm time", new ReadResponseParser(14,2, true)),
                    new ParameterParser("Prognosis estimate time", new ReadResponseParser(16,2, true)),
                    new ParameterParser("Prognosis result", new ReadResponseParser(18,1, true)),
                    new ParameterParser("Prognosis type", new ReadResponseParser(19,1, true)),
                    new ParameterParser("Logging data coef", new ReadResponseParser(20,4, true)),
                    new ParameterParser("Prognosis data coef", new ReadResponseParser(24,4, true)),
                });
                #endregion
                #region CmdRead_214_0
                // Same first and second numbers as the 217 lists, (1, 16) and (17, 16), but with
                // flag true where 217 uses false. Copying one group to make the other needs the
                // flag changed as well.
                readCmdParameters.Add("CmdRead_214_0", new List<ParameterParser>()
                {
                   new ParameterParser("Logging data 1", new ReadResponseParser(1,16, true)),
                   new ParameterParser("Logging data 2", new ReadResponseParser(17,16, true)), 
                });
                #endregion
                #region CmdRead_214_1
                // Suffixes 0 to 4 carry logging data 2n+1 and 2n+2. Here n = 1 gives data 3 and 4.
                readCmdParameters.Add("CmdRead_214_1", new List<ParameterParser>()
                {
                   new ParameterParser("Logging data 3", new ReadResponseParser(1,16, true)),
                   new ParameterParser("Logging data 4", new ReadResponseParser(17,16, true)), 
                });
                #endregion
                #region CmdRead_214_2
                readCmdParameters.Add("CmdRead_214_2", new List<ParameterParser>()
                {
                   new ParameterParser("Logging data 5", new ReadResponseParser(1,16, true)),
                   new ParameterParser("Logging data 6", new ReadResponseParser(17,16, true)), 
                });
                #endregion
                #region CmdRead_214_3
                readCmdParameters.Add("CmdRead_214_3", new List<ParameterParser>()
                {
                   new ParameterParser("Logging data 7", new ReadResponseParser(1,16, true)),
                   new ParameterParser("Logging data 8", new ReadResponseParser(17,16, true)), 
                });
                #endregion
                #region CmdRead_214_4
                readCmdParameters.Add("CmdRead_214_4", new List<ParameterParser>()
                {
                   new ParameterParser("Logging data 9", new ReadResponseParser(1,16, true)),
                   new ParameterParser("Logging data 10", new ReadResponseParser(17,16, true)), 
                });
                #endregion
                #region CmdRead_214_5
                // From suffix 5 onward the names switch to prognosis data, numbered 2(n−5)+1 and
                // 2(n−5)+2. So n = 5 restarts at data 1 and 2.
                readCmdParameters.Add("CmdRead_214_5", new List<ParameterParser>()
                {
                   new ParameterParser("Prognosis data 1", new ReadResponseParser(1,16, true)),
                   new ParameterParser("Prognosis data 2", new ReadResponseParser(17,16, true)), 
                });
                #endregion
                #region CmdRead_214_6
                readCmdParameters.Add("CmdRead_214_6", new List<ParameterParser>()
                {
                   new ParameterParser("Prognosis data 3", new ReadResponseParser(1,16, true)),
                   new ParameterParser("Prognosis data 4", new ReadResponseParser(17,16, true)), 
                });
                #endregion
                #region CmdRead_214_7
                // Worked case: n = 7 gives 7 − 5 = 2, so the names are prognosis data 5 and 6.
                readCmdParameters.Add("CmdRead_214_7", new List<ParameterParser>()
                {
                   new ParameterParser("Prognosis data 5", new ReadResponseParser(1,16, true)),
                   new ParameterParser("Prognosis data 6", new ReadResponseParser(17,16, true)), 
                });
                #endregion
                #region CmdRead_214_8
                readCmdParameters.Add("CmdRead_214_8", new List<ParameterParser>()
                {
                   new ParameterParser("Prognosis data 7", new ReadResponseParser(1,16, true)),
                   new ParameterParser("Prognosis data 8", new ReadResponseParser(17,16, true)), 
                });
                #endregion
                #region CmdRead_214_9
                // The last 214 key. n = 9 gives prognosis data 9 and 10, so the ten suffixes cover
                // logging and prognosis data 1 to 10.
                readCmdParameters.Add("CmdRead_214_9", new List<ParameterParser>()
                {
                   new ParameterParser("Prognosis data 9", new ReadResponseParser(1,16, true)),
                   new ParameterParser("Prognosis data 10", new ReadResponseParser(17,16, true)), 
                });
                #endregion

                #region CmdRead_140_20210
                // Another CmdRead_140_n key with the usual (2, 1, true) arguments, placed after
                // the multi-entry groups.
                readCmdParameters.Add("CmdRead_140_20210", new List<ParameterParser>()
                {
                    new ParameterParser("Current role", new ReadResponseParser(2,1, true))
                });
                #endregion
                #region CmdRead_7
                // A one-number key whose single entry starts at first number 1 rather than 0, with
                // second number 1 and flag true.
                readCmdParameters.Add("CmdRead_7", new List<ParameterParser>()
                {
                    new ParameterParser("Loop Current Mode", new ReadResponseParser(1,1, true))
                });
                #endregion
                #region CmdRead_2
                // A one-number key with (0, 4, true). It matches the second number and flag of the
                // 154 keys but starts at 0 instead of 2.
                readCmdParameters.Add("CmdRead_2", new List<ParameterParser>()
                {
                   new ParameterParser("PV Fixed Current Level", new ReadResponseParser(0,4, true))
                });
                #endregion
                #region CmdRead_140_12000
                // The last entry added. It follows the (2, 1, true) pattern of the other
                // CmdRead_140_n keys.
                readCmdParameters.Add("CmdRead_140_12000", new List<ParameterParser>()
                {
                    new ParameterParser("Fluid type", new ReadResponseParser(2,1, true))
                });
                #endregion
            }

            // On the first call this returns the newly built table. On every later call it returns
            // the same instance without rebuilding it.
            return this.readCmdParameters;
        }
    }
}
