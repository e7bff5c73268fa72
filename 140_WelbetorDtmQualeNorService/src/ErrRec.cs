/*
 * Plain holder of error-record state in public fields: two current UInt64 values, two eight-slot
 * UInt64 arrays, an eight-slot int array, and counters and indexes that all start at zero.
 */
using System;

namespace Welbetor.Dtm.QualeNor.Service
{
    public class ErrRec
    {
        public int reqRec = 0;

        public UInt64 currentErrorA = 0;
        public UInt64 currentErrorB = 0;

        public UInt64 runtimeErr = 0;

        public UInt64[] errRecA = new UInt64[8];
        public UInt64[] errRecB = new UInt64[8];

        public UInt64 runtime = 0;
        public Int64 runtimeCount = 0;
        public int[] interval = new int[8];

        public int errRecPoint = 0;
        public int errRecCount = 0;
        public int errRecUserPoint = 0;
        public int maxMinCount = 0;
    }
}
