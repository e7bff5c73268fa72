/*
 * Turns the fields of an ErrRec into readable text: alarm messages from error bit masks, the
 * elapsed interval for a logged record, and runtime values. decodeData is the entry point. Its
 * func argument selects the output, and the record's ReqRec picks the log slot. decodeRec and
 * decodeIntvl use ErrRecPoint and recPointTable to turn that slot number into an array index.
 * calcTime splits a count of seconds into days, hours, minutes and seconds for every time output.
 * Results go out through a ref string: decodeRec clears it first, while the other paths append to
 * whatever the caller passed in. The decode methods read only the ErrRec passed to them, never the
 * errRecord field.
 */
using System;
using System.Collections.Generic;

namespace QualeNor.Service.EJX910.Model
{
    /// <summary>
    /// Class to decode log record and log interval.
    /// </summary>
    public class ErrorRecordDecoder
    {
        /// <summary>
        /// The maximum length of the message buffer string.
        /// </summary>
        private const int MAX_STR_BUFFER_SIZE = 2560;

        /// <summary>
        /// Structure of log record.
        /// </summary>		
        public ErrRec errRecord;


        /// <summary>
        /// Constructor of ErrorRecordDecoder
        /// </summary>
        public ErrorRecordDecoder()
        {
            // The constructor always creates a record, so ErrorRecord is not null unless a caller
            // sets it to null.
            errRecord = new ErrRec();
        }

        /// <summary>
        /// Gets or sets the log record.
        /// </summary>
        /// <value>The error information.</value>
        public ErrRec ErrorRecord
        {
            get { return errRecord; }
            // The setter replaces the reference, so later reads through ErrorRecord see the
            // caller's object.
            set { errRecord = value; }
        }

        /// <summary>
        /// Decodes the rec.
        /// </summary>
        /// <param name="recNo">The record no.</param>
        /// <param name="rec">The log record.</param>
        /// <param name="buf">The buffer.</param>
        public void decodeRec(int recNo, ErrRec rec, ref string buf)
        {                              
            //変数初期化
            buf = string.Empty;

            // These hold the two 32-bit halves of the error code, kept as ulong so the shift by 32
            // below does not lose the upper half.
            ulong uiErrCodeA;
            ulong uiErrCodeB;
            int rp;
            int tp;

            // Record number -1 means the live error state rather than a logged entry; decodeData
            // lets -1 through only for this method.
            if (recNo == -1) /* current error */
            {
                uiErrCodeA = rec.CurrentErrorA;
                uiErrCodeB = rec.CurrentErrorB;
            }
            else
            {
                // ErrRecPoint must be 0..7 and recNo must be 0..7, or the table lookup throws
                // IndexOutOfRangeException.
                rp = rec.ErrRecPoint;	   // Get latest point write to the log record              
                // recPointTable has one row per requested record and one column per ErrRecPoint
                // value. For a pointer of 1 or more, the slot is (pointer - recNo) mod 8, stepping
                // back through a ring of 8. For example, recNo 2 with pointer 5 gives slot 3, and
                // recNo 3 with pointer 1 gives slot 6. When the pointer is 0, the slot equals
                // recNo.
                tp = recPointTable[recNo, rp];

                uiErrCodeA = rec.ErrRecA[tp];
                uiErrCodeB = rec.ErrRecB[tp];
            }

            // An empty record yields only the "No Error" line and skips the bit scan.
            if (uiErrCodeA == 0 && uiErrCodeB == 0)
            {
                buf = "  No Error\r\n";
                return;
            }

            // A becomes the high 32 bits and B the low 32 bits. For example, A=0x80000000 and
            // B=0x100 give 0x8000000000000100, which matches the AL.01 fc message and the AL.79
            // message.
            ulong ui = (uiErrCodeA << 32) + uiErrCodeB;

            // Lines come out in the dictionary's enumeration order, not in bit order. Bits with no
            // key add nothing, so a nonzero code with only unknown bits leaves buf empty.
            foreach (KeyValuePair<ulong, string> kv in recordMessageDictionary)
            {
                if ((ui & kv.Key) != 0)  // check bit on
                {
                    buf = buf + kv.Value;
                    // Each message ends with CRLF, so buf holds one alarm per line.
                    buf = buf + "\r\n";
                }
            }           
        }

        /// <summary>
        /// Calc the specific time.
        /// </summary>
        /// <param name="tme">The Real Time.</param>
        /// <param name="days">The day.</param>
        /// <param name="hours">The hour</param>
        /// <param name="mins">The min.</param>
        /// <param name="secs">The sec.</param>
        public void calcTime(ulong tme, ref int days, ref int hours, ref int mins, ref int secs)
        {
            ulong time = tme;

            // The input is a count of seconds. For example, 90061 gives 1 day with 3661 seconds
            // left over.
            ulong day = time / 86400;
            ulong nonDay = time - (day * 86400);
            ulong hour = nonDay / 3600;
            // Continuing the example, 3661 gives 1 hour and 61 seconds remaining, which gives 1
            // min and 1 sec.
            ulong nonHour = nonDay % 3600;
            ulong min = nonHour / 60;
            ulong sec = nonHour % 60;

            // The ulong results are cast to int for the ref outputs. Hours, minutes and seconds
            // are always below 24, 60 and 60.
            days = (int)day;
            hours = (int)hour;
            mins = (int)min;
            secs = (int)sec;
        }

        /// <summary>
        /// Decodes the interval.
        /// </summary>
        /// <param name="recNo">The Log No.</param>
        /// <param name="rec">The record.</param>
        /// <param name="buf">The buffer.</param>
        public void decodeIntvl(int recNo, ErrRec rec, ref string buf)
        {
            ulong tme;
            int tt;
            int rp;
            int tp;
            // These start at zero because calcTime fills them through ref.
            int di = 0, ho = 0, mi = 0, se = 0;
            // These two flags come from the interval word. They stay zero for record 0, which has
            // no interval word.
            int hour_sampling = 0;
            int log_interval_type = 0;

            // Record 0 has no stored interval. Its time is the runtime elapsed since the latest
            // error, Runtime minus RuntimeErr.
            if (recNo == 0)
            {
                tme = rec.Runtime;      // Get Runtime          
                tme -= rec.RuntimeErr;  // Subtract runtime when error occurred.
            }
            else
            {
                rp = rec.ErrRecPoint;  // Get latest point write to the error record
                tp = recPointTable[recNo, rp];

                // The interval word packs a 14-bit count in bits 0-13, an 8-hour sampling flag in
                // bit 14 and a type flag in bit 15.
                tt = rec.Interval[tp];

                // The count is in seconds unless bit 14 rescales it below.
                tme = (ulong)(tt & 0x3fff);

                // When bit 15 is set, the "(with Turn-off)" suffix is suppressed.
                if (recNo != 0 && ((tt & 0x8000) != 0))
                {
                    log_interval_type = 1;
                }

                if ((tt & 0x4000) != 0)
                {
                    hour_sampling = 1;
                    // With 8-hour sampling, each unit is 28800 seconds. For example, tt=0xC003
                    // gives 3*28800=86400, printed as "1day 0hour 0min 0sec (sample: 8 hours)"
                    // without a Turn-off note because bit 15 is set.
                    tme = tme * 8 * 3600;
                }
            }

            calcTime(tme, ref di, ref ho, ref mi, ref se);

            // Only leading zero units are dropped. For example, 3725 seconds prints "1hour 2min
            // 5sec", and 60 seconds prints "1min 0sec".
            if (di != 0)
            {
                buf = buf + string.Format("{0:D}day {1:D}hour {2:D}min {3:D}sec", di, ho, mi, se);
            }
            else if (ho != 0)
            {
                buf = buf + string.Format("{0:D}hour {1:D}min {2:D}sec", ho, mi, se);
            }
            else if (mi != 0)
            {
                buf = buf + string.Format("{0:D}min {1:D}sec", mi, se);
            }
            else
            {
                // Zero time, including a Runtime equal to RuntimeErr for record 0, prints "0sec".
                buf = buf + string.Format("{0:D}sec", se);
            }

            // The recNo checks keep the suffixes off record 0. Without them, its zero
            // log_interval_type would add "(with Turn-off)".
            if ((hour_sampling == 1) && (recNo != 0))
            {
                buf = buf + " (sample: 8 hours)";
            }
            // A plain count with bit 15 clear, such as tt=0x0005, prints "5sec (with Turn-off)".
            if ((log_interval_type == 0) && (recNo != 0))
            {
                buf = buf + " (with Turn-off)";
            }
        }
        // End of decodeIntvl()

        /// <summary>
        /// Decodes the data.
        /// </summary>
        /// <param name="func">The function.</param>
        /// <param name="rec">The record.</param>
        /// <param name="buf">The buffer.</param>
        /// <returns></returns>
        public int decodeData(int func, ErrRec rec, ref string buf)
        {
            int day, hour, min, sec;
            int recno;
            // The result is 0 on success and -1 when ReqRec is out of range. An unknown func still
            // returns 0.
            int rst = 0;

            day = hour = min = sec = 0;

            // func selects the output: 0 for total runtime, 1 for runtime at the latest error, 2
            // for alarm messages and 3 for the interval of a logged record.
            switch (func)
            {
                case 0:  // Get Runtime
                    calcTime(rec.Runtime, ref day, ref hour, ref min, ref sec);
                    // This appends to buf, so a caller can build a multi-line report across
                    // several calls.
                    buf = buf + string.Format("Runtime \t\t\t: {0:D}day {1:D}hour {2:D}min {3:D}sec", day, hour, min, sec);
                    rst = 0;
                    break;

                case 1:  // Get RuntimeErr
                    calcTime(rec.RuntimeErr, ref day, ref hour, ref min, ref sec);
                    buf = buf + string.Format("Runtime@Error(latest) \t: {0:D}day {1:D}hour {2:D}min {3:D}sec", day, hour, min, sec);
                    rst = 0;
                    break;

                case 2:   // Get Log message
                    // The range check guards the recPointTable row. It admits -1 for the current
                    // error plus logged records 0..7.
                    recno = rec.ReqRec;
                    if ((recno >= -1) && (recno < 8))
                    {
                        // decodeRec clears buf, so any text the caller had in buf is lost on this
                        // path.
                        decodeRec(recno, rec, ref buf);
                        rst = 0;
                    }
                    else
                    {
                        // On a bad record number, buf is left as the caller passed it.
                        rst = -1;
                    }
                    break;

                case 3:
                    recno = rec.ReqRec;
                    // Intervals exist only for logged records, so -1 is rejected here, unlike case
                    // 2.
                    if ((recno >= 0) && (recno < 8))
                    {
                        decodeIntvl(recno, rec, ref buf);
                        rst = 0;
                    }
                    else
                    {
                        // On the failure path, buf is replaced with a bare line break instead of
                        // being appended to.
                        buf = "\r\n";
                        rst = -1;
                    }
                    break;

                default:
                    // An unknown func also replaces buf with a bare line break, but leaves the
                    // result at 0.
                    buf = "\r\n";
                    break;
            }

            return rst;
        }

        /// <summary>
        /// Message operation pattern table.
        /// </summary>
        private static int[,] recPointTable = new int[8, 8]
                                                  {
                                                      {0, 1, 2, 3, 4, 5, 6, 7},
                                                      {1, 0, 1, 2, 3, 4, 5, 6},
                                                      {2, 7, 0, 1, 2, 3, 4, 5},
                                                      {3, 6, 7, 0, 1, 2, 3, 4},
                                                      {4, 5, 6, 7, 0, 1, 2, 3},
                                                      {5, 4, 5, 6, 7, 0, 1, 2},
                                                      {6, 3, 4, 5, 6, 7, 0, 1},
                                                      {7, 2, 3, 4, 5, 6, 7, 0}
                                                  };
        /// <summary>
        /// Table of detail about message A.
        /// </summary>
        private static string[] messageA = new string[]
                        {
	                        "  AL.01 C sensor frequency(fc) is out of range",
		                    "  AL.01 R sensor frequency(fr) is out of range",
		                    "  AL.01 CAP.temperature sensor failure",
		                    "  AL.01 CAP.EEPROM is not writable or SUM failure",
		                    "  AL.01 CAP.EEPROM Version no. is not regal",
		                    "  AL.02 AMP.tempeature sensor failure",
		                    "  AL.02 AMP.EEPROM is not writable or SUM failure",
		                    "  AL.02 AMP.EEPROM Version no. is not regal",
		                    "  AL.02 F1 circuit failure",
		                    "  AL.02 G/A communication failure",
		                    "  AL.01 C sensor cannot oscillate",
		                    "  AL.02 deltaT circuit failure (C sensor)",
		                    "  AL.02 deltaT circuit failure (R sensor)",
		                    "",
		                    "  AL.01 R sensor cannot oscillate",
		                    "  AL.02 reverse calculation failure",
		                    "  AL.10 Input pressure is out of limit",
		                    "  AL.11 Static pressure is out of limit",
		                    "  AL.12 Capsule temperature is out of range",
		                    "  AL.13 Amp temperature is out of range",
		                    "",
		                    "",
		                    "",
		                    "  AL.14 Ext Temp. outside range limit",
		                    "",
		                    "",
		                    "",
		                    "",
		                    "",
                            "  AL.87,88 or 89 Advanced Diag Fail.",
                            "  AL.03 External Temp. Sensor Failure",
                            ""
                        };
        /// <summary>
        /// Table of detail about message B
        /// </summary>
        private static string[] messageB = new string[]
			                {                               
				                "",
                                "",
                                "",
                                "",
                                "",
                                "",
                                "",
                                "  AL.80 Simulation mode (STB)",
                                "",
                                "",
                                "",
                                "  AL.50 P.SPAN trim value is out of range",
                                "  AL.50 P.ZERO trim value is out of range",
                                "",
                                "",
                                "",
                                "  AL.51 SP.SPAN trim value is out of range",
                                "  AL.51 SP.ZERO trim value is out of range",
                                "  AL.52 Ext Temp. Span Calibration Error",
                                "  AL.52 Ext Temp. Zero Calibration Error",
                                "",
                                "  Ext Temp.Fixed Mode",
                                "",
                                "  AL.79 Displayed value is out of range",
                                "",
                                "",
                                "",
                                "",
                                "",
                                "",
                                "",
                                ""
			                };

        /// <summary>
        /// Each key is a single-bit mask over the combined 64-bit code, with the upper half from
        /// ErrRecA and the lower half from ErrRecB. For example, 0x0000000400000000 tests bit 2 of
        /// A, and 0x0000000001000000 tests bit 24 of B. decodeRec lists every message whose bit is
        /// set.
        /// </summary>
        private static Dictionary<ulong, String> recordMessageDictionary = new Dictionary<ulong, string>()
                        {
                            { 0x8000000000000000UL, "  AL.01 C sensor frequency(fc) is out of range" },
                            { 0x4000000000000000UL, "  AL.01 R sensor frequency(fr) is out of range" },
                            { 0x2000000000000000UL, "  AL.01 CAP.temperature sensor failure" },
                            { 0x1000000000000000UL, "  AL.01 CAP.EERPROM is not writable or SUM failure" },
                            { 0x0800000000000000UL, "  AL.01 CAP.EERPROM Version no. is not regal" },
                            { 0x0400000000000000UL, "  AL.02 AMP.temperature sensor failure" },
                            { 0x0200000000000000UL, "  AL.02 AMP.EERPROM is not writable or SUM failure" },
                            { 0x0100000000000000UL, "  AL.02 AMP.EERPROM Version no. is not regal" },
                            { 0x0080000000000000UL, "  AL.02 F1 circuit failure" },
                            { 0x0040000000000000UL, "  AL.02 G/A communication failure" },
                            { 0x0020000000000000UL, "  AL.01 C sensor cannot oscillate" },
                            { 0x0010000000000000UL, "  AL.02 deltaT circuit failure (C sensor)" },
                            { 0x0008000000000000UL, "  AL.02 deltaT circuit failure (R sensor)" },
                            { 0x0002000000000000UL, "  AL.01 R sensor cannot oscillate" },
                            { 0x0001000000000000UL, "  AL.02 reverse calculation failure" },
                            { 0x0000800000000000UL, "  AL.10 Input pressure is out of limit" },
                            { 0x0000400000000000UL, "  AL.11 Static pressure is out of limit" },
                            { 0x0000200000000000UL, "  AL.12 Capsule temperature is out of range" },
                            { 0x0000100000000000UL, "  AL.13 Amp temperature is out of range" },
                            { 0x0000000400000000UL, "  AL.87,88 or 89 Advanced Diag Fail."},
                            { 0x0000000000100000UL, "  AL.50 P.SPAN trim value is out of range"  },
                            { 0x0000000000080000UL, "  AL.50 P.ZERO trim value is out of range"  },
                            { 0x0000000000008000UL, "  AL.51 SP.SPAN trim value is out of range" },
                            { 0x0000000000004000UL, "  AL.51 SP.ZERO trim value is out of range" },
                            { 0x0000000000000100UL, "  AL.79 Displayed value is out of range" },
                            { 0x0000000200000000UL, "  AL.03 External Temp. Sensor Failure" },
                            { 0x0000010000000000UL, "  AL.14 Ext Temp. outside range limit" },
                            { 0x0000000000002000UL, "  AL.52 Ext Temp. Span Calibration Error" },
                            { 0x0000000000001000UL, "  AL.52 Ext Temp. Zero Calibration Error" },
                            { 0x0000000000000400UL, "  Ext Temp.Fixed Mode"},
                            { 0x0000000001000000UL, "  AL.80 Simulation mode (STB)"}
                        };
    }
}
