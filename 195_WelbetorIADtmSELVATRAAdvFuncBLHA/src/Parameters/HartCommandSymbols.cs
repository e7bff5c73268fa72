/*
 * Defines a set of string constants that other code can use as symbolic names for device identity
 * items and for numbered read and write commands, so the same text is not typed in several places.
 * Each constant's value repeats its own field name, with one exception noted below, so the string
 * seen at run time is the name seen in code. The class holds no state and no methods, and it is
 * only read. Because the members are const, their text is copied into any compiled caller, so
 * changing a value needs those callers rebuilt.
 */
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Parameters
{
    /// <summary>
    /// Instances carry nothing, so reference the constants through the class name, as in
    /// HartCommandSymbols.CmdRead_13.
    /// </summary>
    public class HartCommandSymbols
    {
        /// <summary>
        /// These three name device identity values rather than commands and have no numeric part.
        /// </summary>
        public const string DeviceType = "DeviceType";
        public const string DeviceID = "DeviceID";
        public const string DevRev = "DevRev";

        /// <summary>
        /// The read symbols here carry a single number after CmdRead_. Later ones add a second
        /// number after another underscore, as in CmdRead_140_22511.
        /// </summary>
        public const string CmdRead_13 = "CmdRead_13";
        public const string CmdRead_20 = "CmdRead_20";
        public const string CmdRead_7 = "CmdRead_7";
        public const string CmdRead_2     = "CmdRead_2";

        // CMD 140
        public const string CmdRead_140_22511 = "CmdRead_140_22511";
        public const string CmdRead_140_22504 = "CmdRead_140_22504";
        public const string CmdRead_140_22500 = "CmdRead_140_22500";
        public const string CmdRead_140_17200 = "CmdRead_140_17200";
        public const string CmdRead_140_22501 = "CmdRead_140_22501";
        public const string CmdRead_140_21003 = "CmdRead_140_21003";
        /// <summary>
        /// CmdRead_140_5040 and CmdWrite_141_5040 share their trailing number. The same pairing,
        /// with the write's first number one higher than the read's, recurs elsewhere: 142/143 with
        /// 8001 and 5000, 154/155 with 5001, and 130/131 with 20401.
        /// </summary>
        public const string CmdRead_140_5040 = "CmdRead_140_5040";
        public const string CmdRead_140_8000 = "CmdRead_140_8000";
        public const string CmdRead_140_8002 = "CmdRead_140_8002";
        public const string CmdRead_140_8022 = "CmdRead_140_8022";
        public const string CmdRead_140_8023 = "CmdRead_140_8023";
        public const string CmdRead_140_8024 = "CmdRead_140_8024";
        public const string CmdRead_140_8025 = "CmdRead_140_8025";
        public const string CmdRead_140_8026 = "CmdRead_140_8026";
        public const string CmdRead_140_8027 = "CmdRead_140_8027";

        // CMD 142
        public const string CmdRead_142_8001 = "CmdRead_142_8001";
        public const string CmdRead_142_5000 = "CmdRead_142_5000";

        // CMD 150
        public const string CmdRead_150_22100 = "CmdRead_150_22100";
        public const string CmdRead_150_22108 = "CmdRead_150_22108";
        public const string CmdRead_150_22116 = "CmdRead_150_22116";
        public const string CmdRead_150_22124 = "CmdRead_150_22124";
        public const string CmdRead_150_22132 = "CmdRead_150_22132";
        public const string CmdRead_150_22140 = "CmdRead_150_22140";
        public const string CmdRead_150_22148 = "CmdRead_150_22148";
        public const string CmdRead_150_22156 = "CmdRead_150_22156";
        public const string CmdRead_150_22200 = "CmdRead_150_22200";
        public const string CmdRead_150_22208 = "CmdRead_150_22208";
        public const string CmdRead_150_22216 = "CmdRead_150_22216";
        public const string CmdRead_150_22224 = "CmdRead_150_22224";
        public const string CmdRead_150_22164 = "CmdRead_150_22164";
        public const string CmdRead_150_22264 = "CmdRead_150_22264";
        public const string CmdRead_150_22232 = "CmdRead_150_22232";
        public const string CmdRead_150_22240 = "CmdRead_150_22240";

        // CMD 154
        public const string CmdRead_154_5001 = "CmdRead_154_5001";
        /// <summary>
        /// The heading above names 154, but the entries from here down mix leading numbers 150,
        /// 140, 154 and 156, so find an entry by its full name rather than by its group.
        /// </summary>
        public const string CmdRead_150_23050 = "CmdRead_150_23050";
        public const string CmdRead_150_23058 = "CmdRead_150_23058";
        public const string CmdRead_150_23216 = "CmdRead_150_23216";
        public const string CmdRead_150_23224 = "CmdRead_150_23224";
        public const string CmdRead_150_23240 = "CmdRead_150_23240";
        public const string CmdRead_150_23232 = "CmdRead_150_23232";
        public const string CmdRead_140_21000 = "CmdRead_140_21000";
        public const string CmdRead_140_21001 = "CmdRead_140_21001";
        public const string CmdRead_140_21002 = "CmdRead_140_21002";
        public const string CmdRead_154_21012 = "CmdRead_154_21012";
        public const string CmdRead_140_21010 = "CmdRead_140_21010";
        public const string CmdRead_156_23116 = "CmdRead_156_23116";
        public const string CmdRead_150_19000 = "CmdRead_150_19000";
        public const string CmdRead_150_23100 = "CmdRead_150_23100";
        public const string CmdRead_150_23108 = "CmdRead_150_23108";
        public const string CmdRead_154_1108 = "CmdRead_154_1108";

        public const string CmdRead_140_20100 = "CmdRead_140_20100";
        public const string CmdRead_140_20300 = "CmdRead_140_20300";
        public const string CmdRead_130_20301 = "CmdRead_130_20301";

        /// <summary>
        /// Write symbols use the same layout as the read symbols, with a CmdWrite_ prefix followed
        /// by one or two numbers.
        /// </summary>
        public const string CmdWrite_141_8003 = "CmdWrite_141_8003";
        public const string CmdWrite_141_8000 = "CmdWrite_141_8000";
        public const string CmdWrite_143_8001 = "CmdWrite_143_8001";
        public const string CmdWrite_141_5040 = "CmdWrite_141_5040";
        public const string CmdWrite_143_5000 = "CmdWrite_143_5000";
        public const string CmdWrite_155_5001 = "CmdWrite_155_5001";
        public const string CmdWrite_155_5003 = "CmdWrite_155_5003";
        public const string CmdWrite_141_5005 = "CmdWrite_141_5005";
        /// <summary>
        /// Here the value is not the field name. Code that compares strings will see
        /// CmdWrite_250_20120, so a lookup by the text CmdWrite_250 does not match this entry.
        /// </summary>
        public const string CmdWrite_250 = "CmdWrite_250_20120";
        public const string CmdWrite_141_20210 = "CmdWrite_141_20210";
        public const string CmdWrite_180_20220 = "CmdWrite_180_20220";

        /// <summary>
        /// These two writes have no second number, like the read symbols near the top.
        /// </summary>
        public const string CmdWrite_186 = "CmdWrite_186";
        public const string CmdWrite_40 = "CmdWrite_40";

        public const string CmdRead_154_24014 = "CmdRead_154_24014";
        public const string CmdRead_154_24011 = "CmdRead_154_24011";
        public const string CmdRead_140_24016 = "CmdRead_140_24016";
        public const string CmdRead_154_24017 = "CmdRead_154_24017";
        public const string CmdRead_154_24019 = "CmdRead_154_24019";
        /// <summary>
        /// CmdRead_215, CmdRead_216 and CmdRead_218 stand without a second number. CmdRead_216 also
        /// appears below with second numbers, and those are separate constants with separate text.
        /// </summary>
        public const string CmdRead_215 = "CmdRead_215";
        public const string CmdRead_216 = "CmdRead_216";
        /// <summary>
        /// The 217 entries form a run numbered 0 through 4. The 219 run below goes 0 through 2, and
        /// the 214 run goes 0 through 9.
        /// </summary>
        public const string CmdRead_217_0 = "CmdRead_217_0";
        public const string CmdRead_217_1 = "CmdRead_217_1";
        public const string CmdRead_217_2 = "CmdRead_217_2";
        public const string CmdRead_217_3 = "CmdRead_217_3";
        public const string CmdRead_217_4 = "CmdRead_217_4";
        public const string CmdRead_218 = "CmdRead_218";
        public const string CmdRead_140_24022 = "CmdRead_140_24022";

        public const string CmdRead_216_11100 = "CmdRead_216_11100";
        public const string CmdRead_216_11026 = "CmdRead_216_11026";
        public const string CmdRead_216_11030 = "CmdRead_216_11030";
        public const string CmdRead_216_11032 = "CmdRead_216_11032";
        public const string CmdRead_219_0 = "CmdRead_219_0";
        public const string CmdRead_219_1 = "CmdRead_219_1";
        public const string CmdRead_219_2 = "CmdRead_219_2";
        public const string CmdRead_214_0 = "CmdRead_214_0";
        public const string CmdRead_214_1 = "CmdRead_214_1";
        public const string CmdRead_214_2 = "CmdRead_214_2";
        public const string CmdRead_214_3 = "CmdRead_214_3";
        public const string CmdRead_214_4 = "CmdRead_214_4";
        public const string CmdRead_214_5 = "CmdRead_214_5";
        public const string CmdRead_214_6 = "CmdRead_214_6";
        public const string CmdRead_214_7 = "CmdRead_214_7";
        public const string CmdRead_214_8 = "CmdRead_214_8";
        public const string CmdRead_214_9 = "CmdRead_214_9";
        /// <summary>
        /// CmdRead_2142_2 sits after the 214 run, but its value is its own distinct text and not
        /// one of the CmdRead_214_ entries.
        /// </summary>
        public const string CmdRead_2142_2 = "CmdRead_2142_2";
        public const string CmdRead_213 = "CmdRead_213";

        public const string CmdRead_21_9 = "CmdRead_21_9";
        public const string CmdRead_140_20210 = "CmdRead_140_20210";
        public const string CmdRead_130_20401 = "CmdRead_130_20401";
        public const string CmdRead_140_12000 = "CmdRead_140_12000";


        /// <summary>
        /// These writes pair with reads defined above by trailing number: 24014, 24011 and 24019
        /// with the 154 reads, and 24016 with CmdRead_140_24016.
        /// </summary>
        public const string CmdWrite_155_24014 = "CmdWrite_155_24014";
        public const string CmdWrite_155_24011 = "CmdWrite_155_24011";
        public const string CmdWrite_141_24016 = "CmdWrite_141_24016";
        public const string CmdWrite_155_24019 = "CmdWrite_155_24019";
        public const string CmdWrite_141_11000 = "CmdWrite_141_11000";
        public const string CmdWrite_141_11001 = "CmdWrite_141_11001";
        public const string CmdWrite_141_24021 = "CmdWrite_141_24021";
        public const string CmdWrite_141_9000 = "CmdWrite_141_9000";
        public const string CmdWrite_131_9002 = "CmdWrite_131_9002";
        public const string CmdWrite_141_9001 = "CmdWrite_141_9001";
        public const string CmdWrite_155_9007 = "CmdWrite_155_9007";
        public const string CmdWrite_131_9009 = "CmdWrite_131_9009";
        public const string CmdWrite_141_9012 = "CmdWrite_141_9012";

        /// <summary>
        /// Pairs with CmdRead_130_20401 by the same one-higher pattern.
        /// </summary>
        public const string CmdWrite_131_20401 = "CmdWrite_131_20401";
    }
}
