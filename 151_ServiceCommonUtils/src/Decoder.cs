/*
 * Turns the raw words of an ErrRec into display text for runtime, alarm and interval readouts.
 * decodeData picks the readout from its func code and hands the record to calcTime, decodeRec or
 * decodeIntvl. A stored record is addressed by a number 0..7, which recPointTable turns into an
 * array slot relative to the record's errRecPoint. As the pointer moves, the same number therefore
 * reaches a different slot. Alarm words are read bit by bit, most significant bit first, against
 * two fixed 32-entry message tables. All text goes to a ref string: decodeRec replaces it and the
 * other methods append to it.
 */
using System;
using System.Text;

namespace ServiceCommonUtils
{
    /// <summary>
    /// Decoder for ErrRec
    /// </summary>
    public class Decoder
    {
        #region Private Members
        private const int MAX_STR_BUFFER_SIZE = 2560;

        // Error Interval, Sampling Interval
        private static int[, ] recPointTable = 
        {/*  recPoint*/
            {0,1,2,3,4,5,6,7},/*  0     */
            {1,0,1,2,3,4,5,6},/*  1     */
            {2,7,0,1,2,3,4,5},/*  2     */
            {3,6,7,0,1,2,3,4},/*  3     */
            {4,5,6,7,0,1,2,3},/*  4     */
            {5,4,5,6,7,0,1,2},/*  5     */
            {6,3,4,5,6,7,0,1},/*  6     */
            {7,2,3,4,5,6,7,0} /*  7     */
        };

        // message string list A
        private static string[] messageA = 
        {
            // AL.01/02
            "  AL.01 C sensor frequency(fc) is out of range",/*  0 DIAG_AL01_FC_RANGE  */
            "  AL.01 R sensor frequency(fr) is out of range",/*  1 DIAG_AL01_FR_RANGE  */
            "  AL.01 CAP.temperature sensor failure",/*  2 DIAG_AL01_CAP_TC  */
            "  AL.01 CAP.EEPROM is not writable or SUM failure",/*  3 DIAG_AL01_CAP_EE_ACC  */
            "  AL.01 CAP.EEPROM Version no. is not regal",/*  4 DIAG_AL01_CAP_EE_VER  */
            "  AL.02 AMP.tempeature sensor failure",/*  5 DIAG_AL01_AMP_TC  */
            "  AL.02 AMP.EEPROM is not writable or SUM failure",/*  6 DIAG_AL01_AMP_EE_ACC  */
            "  AL.02 AMP.EEPROM Version no. is not regal",/*  7 DIAG_AL01_AMP_EE_VER  */
            "  AL.02 F1 circuit failure",/*  8 DIAG_AL01_F1_OSC  */
            "  AL.02 G/A communication failure",/*  9 DIAG_AL01_GA_COMM  */
            "  AL.01 C sensor cannot oscillate",/*  10 DIAG_AL01_NO_CSENE  */
            "  AL.02 deltaT circuit failure (C sensor)",/*  11 DIAG_AL01_DT_CFAIL  */
            "  AL.02 deltaT circuit failure (R sensor)",/*  12 DIAG_AL01_DT_RFAIL  */
            "",/*  13  */
            "  AL.01 R sensor cannot oscillate",/*  14 DIAG_AL01_NO_RSENE  */
            "  AL.02 reverse calculation failure",/*  15 DIAG_AL01_RVCALC_ERR  */
            // AL.10/11/12/13
            "  AL.10 Input pressure is out of limit",/*  16 DIAG_AL10_P_RANGE  */
            "  AL.11 Static pressure is out of limit",/*  17 DIAG_AL11_SP_RANGE  */
            "  AL.12 Capsule temperature is out of range",/*  18 DIAG_AL12_CAPTMP_RANGE  */
            "  AL.13 Amp temperature is out of range",/*  19 DIAG_AL13_AMPTMP_RANGE  */ 
            "",/*  20  */
            "",/*  21  */
            "",/*  22  */
            "",/*  23  */
            "",/*  24  */
            "",/*  25  */
            "",/*  26  */
            "",/*  27  */
            "",/*  28  */
            // AL.87/88/89 Advanced Diag
            "  AL.87,88 or 89 Advanced Diag Fail.",/*  29 DIAG_AL_ADVANCD_DIAG  */
            "",/*  30  */
            ""/*  31  */
        }; 


        // message string list B

        private static string[] messageB = 
        {
            /*  0  */
            "",
            /*  1  */
            "",
            /*  2  */
            "",
            /*  3  */
            "",
            /*  4  */
            "",
            /*  5  */
            "",
            /*  6  */
            "",
            /*  7  */
            "",
            /*  8  */
            "",
            /*  9  */
            "",
            /*  10  */
            "",
            /*  11  */
            "  AL.50 P.SPAN trim value is out of range",
            /*  12  */
            "  AL.50 P.ZERO trim value is out of range",
            /*  13  */
            "",
            /*  14  */
            "",
            /*  15  */
            "",
            /*  16  */
            "  AL.51 SP.SPAN trim value is out of range",
            /*  17  */
            "  AL.51 SP.ZERO trim value is out of range",
            /*  18  */
            "",
            /*  19  */
            "",
            /*  20  */
            "",
            /*  21  */
            "",
            /*  22  */
            "",
            /*  23  */
            "  AL.79 Displayed value is out of range", 
            /*  24  */
            "",
            /*  25  */
            "",
            /*  26  */
            "",
            /*  27  */
            "",
            /*  28  */
            "",
            /*  29  */
            "",
            /*  30  */
            "",
            /*  31  */
            ""
        };
        #endregion

        /// <summary>
        /// Holds the record exposed by ErrorRecord. The decode methods read only the ErrRec passed
        /// to them, never this field.
        /// </summary>
        public ErrRec errRecord;

        /// <summary>
        /// constructor
        /// </summary>
        public Decoder()
        {
            errRecord = new ErrRec();
        }
        /// <summary>
        /// return instance of  ErrRec instance
        /// </summary>
        public ErrRec ErrorRecord
        {
            get
            {
                return errRecord;
            }
            set
            {
                errRecord = value;
            }
        }

        /// <summary>
        /// reaquest Error Record
        /// </summary>
        /// <param name="recNo">record No: -1 for current error, 0..7</param>
        /// <param name="rec">error record</param>
        /// <param name="buf">object string buffer</param>
        public void decodeRec(int recNo, ErrRec rec, ref string buf)
        {
            ulong value_1;
            ulong value_2;

            // clear the display buffer
            buf = string.Empty;

            int errRecPoint;
            int tableVal;
            // -1 selects the live alarm words. Any other recNo must be 0..7, and rec.errRecPoint
            // must also be 0..7, or the table lookup throws IndexOutOfRangeException.
            if (recNo == -1)
            {
                value_1 = rec.currentErrorA;
                value_2 = rec.currentErrorB;
            }
            else
            {
                errRecPoint = rec.errRecPoint;
                // Row recNo and column errRecPoint give the slot. For errRecPoint 1..7 the slot
                // equals (errRecPoint - recNo) mod 8, e.g. recNo 2 with errRecPoint 1 gives 7;
                // column 0 gives recNo itself. Record 0 therefore always reads the slot that
                // errRecPoint names.
                tableVal = recPointTable[recNo, errRecPoint];
                value_1 = rec.errRecA[tableVal];
                value_2 = rec.errRecB[tableVal];
            }

            // The no-error line is written only when both words are zero; any set bit in either
            // word skips it.
            if (value_1 == 0 && value_2 == 0)
            {
                buf = "  No Error\r\n";
                return;
            }

            // convert the hex value to message text
            ulong bitVal = 0x80000000 ;

            // for A error
            for (int i = 0; i < 32; i++)
            {
                // Bit 31 maps to index 0 and bit 0 to index 31, e.g. value_1 = 0x8000 (bit 15)
                // matches at i = 16 and adds the AL.10 input pressure line. Only the low 32 bits
                // of the ulong are tested.
                if ((bitVal & value_1) != 0)
                {
                    buf = buf + (messageA[i]) ;
                    // The line break is added even when the table entry is empty, so a set bit
                    // with no message yields a blank line.
                    buf = buf + ("\r\n");
                }
                bitVal /= 2;
            }
            // for Beta error
            bitVal = 0x80000000;
            // The B word is scanned the same way against messageB after all A lines, so A alarms
            // always come first in buf.
            for (int i = 0; i < 32; i++)
            {
                if ((bitVal & value_2) != 0)
                {
                    buf = buf + (messageB[i]);
                    buf = buf + ("\r\n");
                }
                bitVal /= 2;
            }
        }

        /// <summary>
        /// calculate time
        /// </summary>
        /// <param name="tme">time</param>
        /// <param name="days">days</param>
        /// <param name="hours">hours</param>
        /// <param name="mins">minites</param>
        /// <param name="secs">seconds</param>
        public void calcTime(ulong tme, ref int days, ref int hours, ref int mins, ref int secs)
        {
            // Splits a count of seconds into whole days and a remainder, e.g. 90061 gives 1 day
            // and 3661 seconds, which become 1 hour, 1 minute and 1 second. Hours stay below 24.
            ulong time = tme;
            ulong day = time / 86400;
            ulong sec = time - day * 86400;

            ulong hour = sec / 3600;
            ulong min = ((sec % (60 * 60)) / 60);
            ulong sec01 = (sec % 60);

            days = (int)day;
            hours = (int)hour;
            mins = (int)min;
            secs = (int)sec01;
        }

        /// <summary>
        /// OdecodeIntvl ---
        /// </summary>
        /// <param name="recNo">record No 0..7</param>
        /// <param name="rec">error record</param>
        /// <param name="buf">object string</param>
        public void decodeIntvl(int recNo, ErrRec rec, ref string buf)
        {
            ulong time;
            int errRecPoint;
            int tableVal;
            int value;
            int days = 0;
            int hours = 0;
            int mins = 0;
            int secs = 0;
            int hour8 = 0;
            int turnedOff = 0;

            // There is no -1 case here: recNo must be 0..7, as must errRecPoint, because both
            // index recPointTable directly.
            errRecPoint = rec.errRecPoint;
            tableVal = recPointTable[recNo, errRecPoint];
            value = rec.interval[tableVal];
            // The low 14 bits hold the count, so it is at most 16383 units.
            time = (ulong)(value & 0x3fff);
            // Bit 15 counts only for stored records; for record 0, turnedOff stays 0.
            if ((recNo != 0) && ((value & 0x8000) != 0))
            {
                turnedOff = 1;
            }
            // Bit 14 switches the unit from seconds to 8-hour blocks of 28800 seconds, e.g. 0x4003
            // gives 86400 seconds, shown as 1day 0hour 0min 0sec.
            if ((value & 0x4000) != 0)
            {
                hour8 = 1;
                time *= (8 * 60 * 60);
            }
            calcTime(time, ref days, ref hours, ref mins, ref secs);


            // The text starts at the largest non-zero unit, and every smaller unit is shown even
            // when zero; e.g. 0x0096 with bit 14 clear is 150 seconds and prints 2min 30sec. The
            // text is appended to buf, not written over it.
            if (days != 0)
            {
                buf += string.Format("{0:D}day {1:D}hour {2:D}min {3:D}sec", days, hours, mins, secs);
            }
            else if (hours != 0)
            {
                buf += string.Format("{0:D}hour {1:D}min {2:D}sec", hours, mins, secs);
            }
            else if (mins != 0)
            {
                buf += string.Format("{0:D}min {1:D}sec", mins, secs);
            }
            else
            {
                buf += string.Format("{0:D}sec", secs);
            }

            if ((hour8 == 1) && (recNo != 0))
            {
                buf += (" (sample 8 hours)");
            }
            // This suffix is added when bit 15 of the interval word is clear and recNo is not 0.
            if ((turnedOff == 0) && (recNo != 0))
            {
                buf += (" (with Turn-off)");
            }
        }

        /// <summary>
        /// decode Data
        /// </summary>
        /// <param name="func">0: run time, 1: run time at error, 2: error record, 3: error interval</param>
        /// <param name="rec">error record</param>
        /// <param name="buf">ojbect string</param>
        /// <returns>0 on success, -1 on invalid record number</returns>
        public int decodeData(int func, ErrRec rec, ref string buf)
        {
            int days;
            int hours;
            int mins;
            int secs;
            int outLength = 0;

            days = 0;
            hours = 0;
            mins = 0;
            secs = 0;

            // Cases 0, 1 and 3 append to buf. Case 2 goes through decodeRec, which first empties
            // buf. The default case replaces buf with a line break and still returns 0.
            switch (func)
            {
                   // Product runtime
                case 0:
                    // calcTime treats rec.runtime as seconds; case 1 does the same with
                    // runtimeErr.
                    calcTime(rec.runtime, ref days, ref hours, ref mins, ref secs);
                    buf += (string.Format("Runtime \t\t\t: {0:D}day {1:D}hour {2:D}min {3:D}sec", days, hours, mins, secs));
                    outLength = 0;
                    break;
                // Runtime at first Error occured
                case 1:
                    calcTime(rec.runtimeErr, ref days, ref hours, ref mins, ref secs);
                    buf += (string.Format("Runtime@Error(latest) \t: {0:D}day {1:D}hour {2:D}min {3:D}sec", days, hours, mins, secs));
                    outLength = 0;
                    break;
                // Error Record
                case 2:
                    int reqRec1 = rec.reqRec;
                    // An out-of-range reqRec leaves buf unchanged and returns -1.
                    if (reqRec1 >= -1 && reqRec1 < 8)
                    {
                        decodeRec(reqRec1, rec, ref buf);
                        outLength = 0;
                    }
                    else
                    {
                        //should not go here because View confirm. reqRec must >=-1 and <8
                        outLength = -1;
                    }
                    break;
                // Error Interval Record
                case 3:
                    int reqRec2 = rec.reqRec;
                    // Unlike case 2, -1 is rejected here, and a rejected number replaces buf with
                    // a bare line break.
                    if (reqRec2 >= 0 && reqRec2 < 8)
                    {
                        decodeIntvl(reqRec2, rec, ref buf);
                        outLength = 0;
                    }
                    else
                    {
                        //should not go here because View confirm. reqRec must >=0 and <8
                        buf = ("\r\n");
                        outLength = -1;
                    }
                    break;
                default:
                    buf = ("\r\n");
                    break;
            }
            return outLength;
        }
    }
}
