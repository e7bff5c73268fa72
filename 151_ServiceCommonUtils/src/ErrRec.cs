namespace ServiceCommonUtils {
    /// <summary>
    /// Plain mutable fields with no checks; the three arrays always start with 8 zeroed slots, so
    /// any index used against them must stay in 0..7.
    /// </summary>
    public class ErrRec {
        public int reqRec; /* xx% index */
        public ulong currentErrorA;		/* Bit leveled current error */
        public ulong currentErrorB;		/* Bit leveled current error */
        public ulong runtime;	/* Runtime count */
        public long runtimeCount; /* xx% runtime count */
        public int errRecPoint;			/* Error save point */
        public int errRecCount;			/* Error save count */
        public int errRecUserPoint;
        public int maxMinCount;
        public ulong runtimeErr;	/* ULONG level runtime of current error */
        public ulong[] errRecA = new ulong[8];	/* ulong level error record */
        public ulong[] errRecB = new ulong[8];	/* ulong level error record */
        public int[] interval = new int[8];
    }
}
