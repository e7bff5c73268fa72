/*
 * Turns the fields of an ErrRec into readable text. decodeData dispatches on a function number to
 * runtime, runtime at last error, an error record or an interval, using rec.reqRec to pick the
 * record. Error and interval histories are eight-slot ring buffers, indexed through recPointTable
 * and intervalPointTable relative to rec.errRecPoint. Error words are matched bit by bit against a
 * mask-to-message table that derived classes can replace.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor.Service
{
	public class Decoder
	{
		/// <summary>
		/// Maps a history age and the ring pointer to a slot: row recNo, column errRecPoint gives
		/// (errRecPoint − recNo) mod 8. So age 0 is the slot at the pointer, and age 2 with pointer
		/// 1 is slot 7.
		/// </summary>
		static int[,] recPointTable = new int[8,8] 
		{{0, 1, 2, 3, 4, 5, 6, 7}, 
		 {7, 0, 1, 2, 3, 4, 5, 6}, 
		 {6, 7, 0, 1, 2, 3, 4, 5}, 
		 {5, 6, 7, 0, 1, 2, 3, 4}, 
		 {4, 5, 6, 7, 0, 1, 2, 3}, 
		 {3, 4, 5, 6, 7, 0, 1, 2}, 
		 {2, 3, 4, 5, 6, 7, 0, 1}, 
		 {1, 2, 3, 4, 5, 6, 7, 0}};
		
		const int MAX_STR_BUFFER_SIZE = 2560;

		/// <summary>
		/// Uses the same rotation shifted down one row for intervals: row r gives (errRecPoint − r
		/// + 1) mod 8, e.g. r = 3 with pointer 0 gives slot 6. Row 0 holds −1 and is not read,
		/// because decodeIntvl handles age 0 without the table.
		/// </summary>
		static int[,] intervalPointTable = new int[8,8] 
		{{-1, -1, -1, -1, -1, -1, -1, -1}, 		
		 {0, 1, 2, 3, 4, 5, 6, 7}, 
		 {7, 0, 1, 2, 3, 4, 5, 6}, 
		 {6, 7, 0, 1, 2, 3, 4, 5}, 
		 {5, 6, 7, 0, 1, 2, 3, 4}, 
		 {4, 5, 6, 7, 0, 1, 2, 3}, 
		 {3, 4, 5, 6, 7, 0, 1, 2}, 
		 {2, 3, 4, 5, 6, 7, 0, 1}};

		/// <summary>
		/// Keys are single-bit masks over the 64-bit word decodeRec forms. Masks of 2^32 and above
		/// test rec_A, and smaller ones test rec_B.
		/// </summary>
		static Dictionary<ulong, String> recordMessage = new Dictionary<ulong, string>() 
		{ {0x8000000000000000, "  AL.01 C sensor frequency(fc) is outside range"}, 
		  {0x4000000000000000, "  AL.01 R sensor frequency(fr) is outside range"}, 
		  {0x2000000000000000, "  AL.01 CAP.temperature sensor failure"}, 
		  {0x1000000000000000, "  AL.01 CAP.EERPROM is not writable or SUM failure"}, 
		  {0x0800000000000000, "  AL.01 CAP.EERPROM Version no. is not regal"}, 
		  {0x0400000000000000, "  AL.02 AMP.temperature sensor failure"}, 
		  {0x0200000000000000, "  AL.02 AMP.EERPROM is not writable or SUM failure"}, 
		  {0x0100000000000000, "  AL.02 AMP.EERPROM Version no. is not regal"}, 
		  {0x0080000000000000, "  AL.02 F1 circuit failure"}, 
		  {0x0040000000000000, "  AL.02 G/A communication failure"}, 
		  {0x0020000000000000, "  AL.01 C sensor can not oscillate"}, 
		  {0x0010000000000000, "  AL.02 deltaT circuit failure (C sensor)"}, 
		  {0x0008000000000000, "  AL.02 deltaT circuit failure (R sensor)"}, 
		  {0x0002000000000000, "  AL.01 R sensor can not oscillate"}, 
		  {0x0001000000000000, "  AL.02 reverse calculation failure"}, 
		  {0x0000800000000000, "  AL.10 Input pressure is outside limit"}, 
		  {0x0000400000000000, "  AL.11 Static pressure is outside limit"}, 
		  {0x0000200000000000, "  AL.12 Capsule temperature is outside range"}, 
		  {0x0000100000000000, "  AL.13 Amp temperature is outside range"}, 
		  {0x8000000000, "  AL.30 Input pressure is ouside specified range"}, 
		  {0x4000000000, "  AL.31 Static pressure is outside specified range"}, 
		  {0x80000000, "  AL.35 Input pressure high alarm"}, 
		  {0x40000000, "  AL.36 Input pressure low alarm"}, 
		  {0x20000000, "  AL.37 Static pressure high alarm"}, 
		  {0x10000000, "  AL.38 Static pressure low alarm"}, 
		  {0x08000000, "  AL.39 Capsule temperature high alram"}, 
		  {0x04000000, "  AL.40 Capsule temperature low alarm"}, 
		  {0x00800000, "  AL.50 P.LRV is outside range"}, 
		  {0x00400000, "  AL.51 P.URV is outside range"}, 
		  {0x00200000, "  AL.52 P.SPANis outside range"}, 
		  {0x00100000, "  AL.53 P.SPAN trim value is outside range"}, 
		  {0x00080000, "  AL.53 P.ZERO trim value is outside range"}, 
		  {0x00040000, "  AL.54 SP.LRV is outside range"}, 
		  {0x00020000, "  AL.54 SP.URV is outside range"}, 
		  {0x00010000, "  AL.54 SP.SPAN is outside range"}, 
		  {0x00008000, "  AL.55 SP.SPAN trim value is outside range"}, 
		  {0x00004000, "  AL.55 SP.ZERO trim value is outside range"}, 
		  {0x0800, "  AL.60 Signal Characterizer configuration error"}, 
		  {0x00100, "  AL.79 Displayed value is outside range"}, 
		  {0x400000000, "  AL.87,88 or 89 Advanced Diag Fail."}, 
		  {0x2000000, "  AL.91 Device variable simulation mode"} };
		
		/// <summary>
		/// The bit-to-message table decodeRec uses; a derived decoder can supply its own.
		/// </summary>
		protected virtual Dictionary<ulong, string> GetRecordMessage()
		{
			return recordMessage;
		}
		
		/// <summary>
		/// Created empty by the constructor and exposed through ErrorRecord. The decode methods
		/// read the ErrRec passed to them, not this field.
		/// </summary>
		public ErrRec errRecord;
		
		public Decoder()
		{
			this.errRecord = new ErrRec();
		}
		
		public ErrRec ErrorRecord
		{
			set
			{
				this.errRecord = value;
			}
			
			get
			{
				return this.errRecord;
			}
		}
		
		/// <summary>
		/// recNo −1 decodes the current error words, and 0–7 decodes a history slot by age;
		/// decodeData keeps recNo within −1 to 7. buf is cleared first, so any earlier text is
		/// lost.
		/// </summary>
		public void decodeRec(int recNo, ErrRec rec, ref string buf)
		{
			// get error record
			buf = String.Empty;
			ulong rec_A, rec_B;
			if (recNo == -1)
			{
				rec_A = rec.currentErrorA;
				rec_B = rec.currentErrorB;
			}
			else
			{
				int p = rec.errRecPoint;
				int n = recPointTable[recNo, p];
				rec_A = rec.errRecA[n];
				rec_B = rec.errRecB[n];
			}
			
			if (rec_A == 0 && rec_B == 0)
			{
				buf += "  No Error\r\n";
				return;
			}
			
			// Create 64bits data
			ulong recAB = (rec_A << 32) + rec_B;

			// Check each bit
			foreach (KeyValuePair<ulong, string> kvPair in GetRecordMessage())
			{
				// Every message whose bit is set is appended on its own CRLF-terminated line.
				if ((recAB & kvPair.Key) != 0)
				{
					buf = buf + kvPair.Value;
					buf = buf + "\r\n";
				}
			}
		}
		
		/// <summary>
		/// Splits a second count into days, hours, minutes and seconds, e.g. 90061 gives 1 day, 1
		/// hour, 1 minute, 1 second.
		/// </summary>
		public void calcTime(ulong tme, ref int days, ref int hours, ref int mins, ref int secs)
		{
			ulong tmp, day;

			tmp = tme;
			day = tmp / ((ulong)24 * 3600);	// days
			tmp -= day * ((ulong)24 * 3600);	// time
			ulong h = tmp / 3600;					// hour
			ulong nonHour = tmp % 3600;
			ulong m = nonHour / 60;					// min
			ulong s = nonHour % 60;							// sec

			days = (int)day;
			hours = (int)h;
			mins = (int)m;
			secs = (int)s;
		}

		/// <summary>
		/// Appends to buf rather than clearing it. Age 0 is the time since the latest error,
		/// runtime − runtimeErr. Other ages read an interval word: bits 0–13 hold a count, bit 14
		/// scales it by 8 hours (28800 s), and bit 15 suppresses the " (with Turn-off)" note. For
		/// example, 0xC003 gives 86400 s and "1day 0hour 0min 0sec (sample 8 hours)".
		/// </summary>
		public void decodeIntvl(int recNo, ErrRec rec, ref string buf)
		{
			ulong tme;
			int intvl, p, i, days, hours, mins, secs, isec, is8hour;
			days = 0;
			hours = 0;
			mins = 0;
			secs = 0;
			isec = 0;
			is8hour = 0;
			
			if (recNo == 0)
			{
				tme = rec.runtime - rec.runtimeErr;
			}
			else
			{
				p = rec.errRecPoint;
				i = intervalPointTable[recNo, p];
				intvl = rec.interval[i];
				tme = (ulong)(intvl & 0x3FFF);
                if ((intvl & 0x8000) != 0) isec = 1;
                if ((intvl & 0x4000) != 0)
                {
                    is8hour = 1;
                    tme = tme * 8 * 3600;
                }
			}
			
			calcTime(tme, ref days, ref hours, ref mins, ref secs);
			
			// Starts at the largest non-zero unit and always lists the smaller ones, so 61 s
			// prints "1min 1sec".
			if (days != 0)
			{
				buf = buf + String.Format("{0:D}day {1:D}hour {2:D}min {3:D}sec", days, hours, mins, secs);
			}
			else if (hours != 0)
			{
				buf = buf + String.Format("{0:D}hour {1:D}min {2:D}sec", hours, mins, secs);
			}
			else if (mins != 0)
			{
				buf = buf + String.Format("{0:D}min {1:D}sec", mins, secs);
			}
			else
			{
				buf = buf + String.Format("{0:D}sec", secs);
			}
			
			if (is8hour == 1 && recNo != 0)
			{
				buf = buf + " (sample 8 hours)";
			}
			
			if (isec == 0 && recNo != 0)
			{
				buf = buf + " (with Turn-off)";
			}
		}
		
		/// <summary>
		/// Returns 0 on success and −1 when reqRec is out of range. Functions 0 and 1 append a
		/// labelled runtime, and 2 replaces buf through decodeRec. An unknown func sets buf to CRLF
		/// yet returns 0.
		/// </summary>
		public int decodeData(int func, ErrRec rec, ref string buf)
		{
			int res;
			int days, hours, mins, secs;
			days = 0;
			hours = 0;
			mins = 0;
			secs = 0;
			int recNo;
			
			res = 0;
			
			switch (func)
			{
			case 0:		// Run time
				calcTime(rec.runtime, ref days, ref hours, ref mins, ref secs);				
				buf = buf + String.Format("Runtime \t\t\t: {0:D}day {1:D}hour {2:D}min {3:D}sec", days, hours, mins, secs);
				res = 0;
				break;
				
			case 1:		// Run time at error
				calcTime(rec.runtimeErr, ref days, ref hours, ref mins, ref secs);
				buf = buf + String.Format("Runtime@Error(latest) \t: {0:D}day {1:D}hour {2:D}min {3:D}sec", days, hours, mins, secs);
				res = 0;
				break;
			
			case 2:		// Error record
				recNo = rec.reqRec;
				if (recNo >= -1 && recNo < 8)
				{
					decodeRec(recNo, rec, ref buf);
					res = 0;
				}
				else
				{
					// An out-of-range record leaves buf unchanged, unlike function 3, which resets
					// it to CRLF.
					res = -1;
				}
				break;
				
			case 3:		// Interval
				recNo = rec.reqRec;
				if (recNo >= 0 && recNo < 8)
				{
					decodeIntvl(recNo, rec, ref buf);
					res = 0;
				}
				else
				{
					buf = "\r\n";
					res = -1;
				}
				break;
				
			default:
				buf = "\r\n";
				break;
			}
			return res;
		}

		
	}
}
