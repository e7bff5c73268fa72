/*
 * Supplies a fixed table of alarm messages to the base Decoder by overriding GetRecordMessage.
 * Each message is keyed by a 64-bit mask with exactly one bit set. The table is built once as a
 * static field, and the override returns that same instance on every call, so all DecoderEx
 * objects share it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Welbetor.Dtm.QualeNor.Service
{
    /// <summary>
    /// Derives from Decoder and changes only which message table it supplies.
    /// </summary>
    public class DecoderEx : Decoder
    {
        /// <summary>
        /// Takes no input and does no work beyond handing back the shared table. The static
        /// initializer runs before first use, so this never returns null.
        /// </summary>
        protected override Dictionary<ulong, string> GetRecordMessage()
        {
            // The reference itself is returned rather than a copy, so an entry added or removed by
            // any caller changes the table for every DecoderEx instance.
            return recordMessageEx;
        }

        /// <summary>
        /// Not every bit has an entry: 0x0004000000000000 and every bit below 0x100 are absent, so
        /// those bits map to no message here. One alarm code can span several bits. For example,
        /// AL.54 covers 0x40000, 0x20000 and 0x10000 for SP.LRV, SP.URV and SP.SPAN. Each message
        /// starts with two spaces before its AL code.
        /// </summary>
        private static Dictionary<ulong, string> recordMessageEx = new Dictionary<ulong, string>()
            {
                {0x8000000000000000, "  AL.01 C sensor frequency(fc) is outside range"},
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
                {0x0000008000000000, "  AL.30 Input pressure is ouside specified range"},
                {0x0000004000000000, "  AL.31 Static pressure is outside specified range"},
                {0x0000000080000000, "  AL.35 Input pressure high alarm"},
                {0x0000000040000000, "  AL.36 Input pressure low alarm"},
                {0x0000000020000000, "  AL.37 Static pressure high alarm"},
                {0x0000000010000000, "  AL.38 Static pressure low alarm"},
                {0x0000000008000000, "  AL.39 Capsule temperature high alram"},
                {0x0000000004000000, "  AL.40 Capsule temperature low alarm"},
                {0x0000000000800000, "  AL.50 P.LRV is outside range"},
                {0x0000000000400000, "  AL.51 P.URV is outside range"},
                {0x0000000000200000, "  AL.52 P.SPANis outside range"},
                {0x0000000000100000, "  AL.53 P.SPAN trim value is outside range"},
                {0x0000000000080000, "  AL.53 P.ZERO trim value is outside range"},
                {0x0000000000040000, "  AL.54 SP.LRV is outside range"},
                {0x0000000000020000, "  AL.54 SP.URV is outside range"},
                {0x0000000000010000, "  AL.54 SP.SPAN is outside range"},
                {0x0000000000008000, "  AL.55 SP.SPAN trim value is outside range"},
                {0x0000000000004000, "  AL.55 SP.ZERO trim value is outside range"},
                {0x0000000000000800, "  AL.60 Signal Characterizer configuration error"},
                {0x0000000000000100, "  AL.79 Displayed value is outside range"},
                {0x0000000400000000, "  AL.87,88 or 89 Advanced Diag Fail."},
                {0x0000000002000000, "  AL.91 Device variable simulation mode"},
                {0x0000000001000000, "  AL.92 Status simulated"}
            };
    }
}
